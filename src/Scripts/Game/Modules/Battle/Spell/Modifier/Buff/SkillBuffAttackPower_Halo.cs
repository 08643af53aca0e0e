/*
 * Applies a change to magic or physical attack power on every character whose union matches the
 * skill's affect union, and keeps it for as long as the skill lives. On spawn, the base
 * OnHaloSpawned passes current and later-spawned characters to Affect. Affect starts a manual buff
 * and records its handle in alreadyAffectBuff. On despawn, the listener is removed and each
 * recorded handle is stopped on the stat that isMagicPower chose.
 */
using UnityEngine;
using XLua;

namespace Game
{
    public class SkillBuffAttackPower_Halo : SkillBuffHaloBase
    {
        public bool add;
        public SkillArg pct;
        public SkillArg value;
        public bool isMagicPower;
        [CheckResourceAttr]
        public string buffEffect;
        void Awake()
        {
            skillBase.doSkillSpawned += skillBase_doSkillSpawned;
            skillBase.doSkillDespawn += OnSkillDespawn;
        }

        void skillBase_doSkillSpawned()
        {
            OnHaloSpawned();
        }

        void OnSkillDespawn()
        {
            OnHaloDespawn();
            if (isMagicPower)
            {
                // This path reads alreadyAffectBuff, which OnHaloSpawned creates, so it assumes
                // the spawn event came first.
                foreach (var pair in alreadyAffectBuff)
                    pair.Key.buffMaigcPower.StopManual(pair.Value);
            }
            else
            {
                foreach (var pair in alreadyAffectBuff)
                    pair.Key.buffPhysicsPower.StopManual(pair.Value);
            }
        }

        public override void Affect(CharacterCom c)
        {
            // A repeat is only logged; execution still continues to the Add at the end.
            if (alreadyAffectBuff.ContainsKey(c.characterBuff))
                gameObject.LogError("已经影响过" + c.name);
            float originValue = isMagicPower ? c.characterAttack.originMagicPower : c.characterAttack.originPhysicsPower;
            // With pct 20, an origin of 150 and value 5: 20/100*150 = 30, plus 5 gives 35, or -35
            // when add is false.
            float deltav = pct.Value(skillBase) / 100 * originValue;
            deltav += value.Value(skillBase);
            //计算修正
            if (!add) deltav = -deltav;

            BuffOverlayInfo buffInfo = null;
            if (isMagicPower)
            {
                buffInfo = c.characterBuff.buffMaigcPower.StartManual(deltav, buffEffect);
            }
            else
            {
                buffInfo = c.characterBuff.buffPhysicsPower.StartManual(deltav, buffEffect);
            }
            //保存该角色影响过
            alreadyAffectBuff.Add(c.characterBuff, buffInfo);
        }
    }
}
