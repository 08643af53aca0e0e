/*
 * Resolves a skill number, either from a fixed inspector value when argIndex is -1 or from the
 * skill's own argument list by index, returning -1 after logging when that argument is absent.
 */
using System;
using UnityEngine;

namespace Game
{
    [Serializable]
    public class SkillArg
    {
        [SerializeField]
        int argIndex = -1;
        [SerializeField]
        float manualValue;
       

        public float Value(SkillBase skill)
        {
            if (argIndex == -1)
            {
                return manualValue;
            }

            // Index 2 needs at least three entries; the logged index is shown 1-based.
            if (skill.skillInfo.args.Length >= argIndex + 1 && skill.skillInfo.args[argIndex] != null)
            {
                return skill.skillInfo.args[argIndex].Value;
            }
            Debug.LogError(string.Format("英雄：{0}，技能：{1}，参数号：{2}，值为NULL，请检查", skill.skillInfo.user, skill.name, argIndex+1));

            return -1;
        }
    }
}
