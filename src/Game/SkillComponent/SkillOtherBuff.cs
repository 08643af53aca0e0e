/*
 * Forwards an affect event to enemies. When the input event reaches a character, every character
 * in every group returned as that character's enemies is affected on the output index instead.
 */
using UnityEngine;

namespace Game
{
    public class SkillAffectOtherUnion : SkillBaseAssist
    {
        [HeavyDutyInspector.Comment("这个脚本用于接收一个触发技能事件然后转发给触发者的敌人，用于PVPBuff中的Debuff，玩家吃到buff，却影响敌人")]
        public SkillAffectIndex InputIndex;
        public SkillAffectIndex OutputIndex;

        private void Awake()
        {
            skillBase.doSkillAffectDic[InputIndex] += (character) =>
            {
                var _union = CharacterManager.GetAllEnemy(character);
                foreach (var _chars in _union.Values)
                {
                    foreach (var _c in _chars)
                    {
                        skillBase.Affect(OutputIndex, _c);
                    }
                }
            };
        }
    }
}
