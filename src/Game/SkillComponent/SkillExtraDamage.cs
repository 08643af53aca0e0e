/*
 * Adds a second hit on top of a skill's own effect. For each character reported on one affect
 * event, it computes damage with the game formula from the user's magic or physics earning and
 * damagePower, splits and scales it, and applies it with an "extra" flag.
 */
using UnityEngine;

namespace Game
{
    public class SkillExtraDamage : SkillBaseAssist
    {
        //在技能基础上追加的伤害效果

        public SkillAffectIndex affectIndex;

        public int damageSeparate = 1;

        public SkillArg damagePower;

        public SkillArg percent;

        private void Awake()
        {
            // The handler is attached once in Awake and never removed, so it stays active across
            // every spawn of this object.
            skillBase.doSkillAffectDic[affectIndex] += HandledoSkillAffect;
        }

        void HandledoSkillAffect(CharacterCom character)
        {
            DamageObjectOnce(character);
        }

        public virtual void DamageObjectOnce(CharacterCom character)
        {
            float damage = 0;

            if (skillBase.skillInfo.isMagicDamage)
            {
                damage = GameFormula.CalcDamage(skillBase.skillInfo.user, skillBase.skillInfo.magicEarning, damagePower.Value(skillBase), character, true);
            }
            else
            {
                damage = GameFormula.CalcDamage(skillBase.skillInfo.user, skillBase.skillInfo.physicsEarning, damagePower.Value(skillBase), character);
            }

            // Example: a formula result of 300 with damageSeparate 3 and percent 50 gives 300 / 3
            // = 100, then 100 * 50 * 0.01 = 50.
            damage /= damageSeparate;

            damage *= percent.Value(skillBase) * 0.01f;

            //最后一个参数argments 传一个 key 为 extra 的 bool变量 ，用来检测连续打出来的数字
            character.characterHealth.Damage(damage, skillBase.skillInfo.isMagicDamage, false, skillBase.skillInfo.user.characterHealth, false, new System.Collections.Generic.Dictionary<string, object>() { { "extra", true } });
        }
    }
}
