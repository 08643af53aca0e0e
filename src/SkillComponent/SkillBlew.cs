using UnityEngine;
using HeavyDutyInspector;

namespace Game
{
    public class SkillBlew : SkillBaseAssist
    {
        public SkillBase subSkill;

        private void Awake()
        {
            skillBase.doSkillSpawned += () =>
            {
                skillBase.skillInfo.user.characterHealth.doDeath += (murderer) =>
                {
                    SkillBase.SpawnSkill(subSkill, skillBase.skillInfo, true);
                };
            };
        }
    }
}
