/*
 * Spawns a sub-skill when a skill user dies. On each spawn it records the latest skill info for
 * the user's health component, and hooks that health's death event only the first time this
 * component sees it, so a death spawns one sub-skill using the most recent info.
 */
using UnityEngine;
using HeavyDutyInspector;
using System.Collections.Generic;

namespace Game
{
    public class SkillBlew : SkillBaseAssist
    {
        public SkillBase subSkill;

        private Dictionary<CharacterHealth, SkillInfo> users = new Dictionary<CharacterHealth, SkillInfo>();

        private void Awake()
        {
            skillBase.doSkillSpawned += () =>
            {
                CharacterHealth health = skillBase.skillInfo.user.characterHealth;
                if (!users.ContainsKey(health))
                {
                    health.doDeath += (murderer) =>
                    {
                        SkillBase.SpawnSkill(subSkill, users[health], true);
                    };
                }
                users[health] = skillBase.skillInfo;
            };
        }
    }
}
