/*
 * Applies a timed cooldown change to each character hit through acceptAffectIndex, passing
 * BuffReduceCD a signed fraction rather than a percentage.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 冷却时间改变
    /// </summary>
    public class SkillBuffChangeCD : SkillBaseAssist
    {
        

        public SkillAffectIndex acceptAffectIndex;
        public SkillArg time;
        public bool add;
        public SkillArg pct;
        [CheckResourceAttr]
        public string buffEffect;
        void Awake()
        {
            skillBase.doSkillAffectDic[acceptAffectIndex] += OnSkillAffect;
        }

        void OnSkillAffect(CharacterCom character)
        {
            // pct 25 becomes 0.25, or -0.25 when add is false; no flat term is used here.
            float deltaV = pct.Value(skillBase) / 100;
            if (!add)
            {
                deltaV = -deltaV;
            }
            BuffReduceCD.ReduceCD(character, time.Value(skillBase), buffEffect, deltaV);
        }
    }
}
