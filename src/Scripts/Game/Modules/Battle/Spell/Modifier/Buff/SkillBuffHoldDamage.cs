/*
 * Starts a damage over time on each character hit through acceptAffectIndex, with the skill user
 * as the attacker. It hands BuffHoldDamage the damage, tick interval, duration, split count, buff
 * effect and the skill's magic or physical earning.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 持续伤害
    /// </summary>
    public class SkillBuffHoldDamage : SkillBaseAssist
    {
        public SkillAffectIndex acceptAffectIndex;
        public SkillArg damage;
        public SkillArg interval;
        public SkillArg time;
        public int separate = 1;
        [CheckResourceAttr]
        public string buffEffect;
        void Awake()
        {
            skillBase.doSkillAffectDic[acceptAffectIndex] += HandleOnSkillAffect;
        }

        void HandleOnSkillAffect(CharacterCom c)
        {
            var info = skillBase.skillInfo;
            bool isMagic = info.isMagicDamage;
            // isMagicDamage picks both the damage kind and the earning rate.
            float earing = isMagic ? info.magicEarning : info.physicsEarning;
            BuffHoldDamage.HoldDamage(c, skillBase.skillInfo.user,
                damage.Value(skillBase), interval.Value(skillBase), time.Value(skillBase), isMagic, earing, separate, buffEffect);
        }

    }
}
