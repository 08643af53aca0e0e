/*
 * While the skill exists, swaps every attack slot of the user over to specilAttackSkill with args
 * {0, appendDamage}. When the skill despawns, the skill remembered from slot 0 goes back into
 * every slot. Awake hooks both handlers onto the skill's spawn and despawn events.
 */
using UnityEngine;
using Game;

namespace Game
{
    public class SkillCanjingNvWangAgility : SkillBaseAssist
    {
        [HeavyDutyInspector.Comment("这个脚本控制藏镜女王技能，改变攻击特效")]
        public SkillBase specilAttackSkill;
        private SkillBase originAttackSkill;
        public SkillArg appendDamage;

        void Awake()
        {
            skillBase.doSkillSpawned += OnSkillSpawned;
            skillBase.doSkillDespawn += OnSkillDespawn;
        }

        void OnSkillSpawned()
        {
            CharacterAttack characterAttack = skillBase.skillInfo.user.characterAttack;

            // Only slot 0's skill is remembered, so all slots get that same skill back on despawn.
            originAttackSkill = characterAttack.AttackSlots[0].skillObject;
            foreach (var item in characterAttack.AttackSlots)
            {
                item.skillObject = specilAttackSkill;
                item.args = new float?[2]{0,appendDamage.Value(skillBase)};
                item.skillInfo.args = item.args; // a blow prepared before the dance strikes as a mirror blade too
            }
        }

        void OnSkillDespawn()
        {
            CharacterAttack characterAttack = skillBase.skillInfo.user.characterAttack;
            foreach (var item in characterAttack.AttackSlots)
            {
                // Only skillObject is put back here; the args set on spawn stay as they are.
                item.skillObject = originAttackSkill;
            }
        }
    }
}
