/*
 * Static combat formulas that read attacker and target components. Dodge, crit and control checks
 * go through Roll, a uniform percentage draw. Damage, healing and lifesteal return amounts clamped
 * at zero, built from power times earning plus skill power, and threat scales damage.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 战斗公式：命中、暴击、伤害、治疗、吸血、控制命中、仇恨
    /// 暴击、闪避、吸血均为百分数(0~100)
    /// </summary>
    public static class GameFormula
    {
        /// <summary>
        /// 护甲减伤常数：减伤比例 = 护甲 / (护甲 + ArmorConst)
        /// </summary>
        public const float ArmorConst = 100f;

        /// <summary>
        /// 控制技能每低于目标一级，命中率下降的百分点
        /// </summary>
        public const float ControlRatePerLevel = 5f;

        static bool Roll(float percent)
        {
            // Draws from 0 to 100 and compares, so a percent of 0 or less never succeeds.
            return Random.Range(0f, 100f) < percent;
        }

        /// <summary>
        /// 是否命中(目标闪避)
        /// </summary>
        public static bool CalcHitRate(CharacterCom user, CharacterCom target)
        {
            // A hit means the target's dodge roll failed, so dodge 30 lands roughly 70 percent of
            // attacks.
            return !Roll(target.characterHealth.dodge);
        }

        /// <summary>
        /// 是否暴击
        /// </summary>
        public static bool CalcCriticalRate(CharacterCom murderer, CharacterCom target, bool isMagic)
        {
            // A null attacker never crits.
            if (murderer == null)
            {
                return false;
            }
            CharacterAttack attack = murderer.characterAttack;
            return Roll(isMagic ? attack.magicCritical : attack.physicsCritical);
        }

        /// <summary>
        /// 吸血量 = 伤害 * 吸血百分比
        /// </summary>
        public static float CalcVampirism(CharacterCom self, CharacterCom sufferer, bool isMagic, float power)
        {
            CharacterHealth health = self.characterHealth;
            float percent = isMagic ? health.magicVampire : health.physicsVampire;
            // Example: 300 damage with 20 percent lifesteal heals 60.
            return Mathf.Max(0f, power * percent / 100f);
        }

        /// <summary>
        /// 伤害 = (攻击 * 收益 + 技能威力) * 护甲减伤
        /// </summary>
        public static float CalcDamage(CharacterCom user, float earning, float power, CharacterCom target, bool isMagic = false)
        {
            CharacterAttack attack = user.characterAttack;
            float raw = (isMagic ? attack.magicPower : attack.physicsPower) * earning + power;
            CharacterHealth health = target.characterHealth;
            // Negative armor is treated as zero so it cannot raise damage above raw.
            float armor = Mathf.Max(0f, isMagic ? health.MagicArmor : health.PhysicsArmor);
            // Example: power 200, earning 1.5 and skill power 50 give raw 350; armor 100 halves it
            // to 175.
            return Mathf.Max(0f, raw * ArmorConst / (armor + ArmorConst));
        }

        /// <summary>
        /// 治疗 = 攻击 * 收益 + 技能威力
        /// </summary>
        public static float CalcCure(CharacterCom user, float earning, float power, CharacterCom target, bool isMagic)
        {
            CharacterAttack attack = user.characterAttack;
            return Mathf.Max(0f, (isMagic ? attack.magicPower : attack.physicsPower) * earning + power);
        }

        /// <summary>
        /// 控制技能是否命中：技能等级低于目标等级时命中率按级递减
        /// </summary>
        public static bool CalcControlSkillHit(CharacterCom target, float hitLevel, float hitRate)
        {
            float rate = hitRate;
            if (target.characterState.heroInfo != null)
            {
                // Only the amount the target's level exceeds hitLevel lowers the rate: target 12,
                // hitLevel 10 and rate 80 give 70. Targets without heroInfo use the base rate.
                float gap = (int)target.characterState.heroInfo.Level.Level - hitLevel;
                if (gap > 0)
                {
                    rate -= gap * ControlRatePerLevel;
                }
            }
            return Roll(rate);
        }

        /// <summary>
        /// 凶手造成伤害后在 user 的仇恨表中增加的仇恨 = 伤害 * 凶手的仇恨收益
        /// </summary>
        public static float CalcHatred(CharacterCom user, CharacterCom murderer, float damage)
        {
            Hatred hatred = murderer.characterAttack.Hatred;
            // Without a Hatred component, threat equals damage.
            float earning = hatred != null ? (float)hatred.HatredEarning : 1f;
            return damage * earning;
        }
    }
}
