/*
 * Serializable choice of where a skill's position and rotation come from, both defaulting to User.
 */
using System;

namespace Game
{
    /// <summary>
    /// 技能生成的位置与朝向来源
    /// </summary>
    [Serializable]
    public class SkillSpawnInfo
    {
        public SkillSpawnType pos = SkillSpawnType.User;
        public SkillSpawnType rot = SkillSpawnType.User;
    }
}
