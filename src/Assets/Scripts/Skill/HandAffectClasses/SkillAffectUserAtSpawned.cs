/*
 * Applies one affect to the skill's user as soon as the skill spawns, passing true as Affect's
 * last argument, unlike the target and team classes.
 */
namespace Game
{
    /// <summary>
    /// 在生成时对技能使用者进行伤害
    /// </summary>
    public class SkillAffectUserAtSpawned : SkillBaseAssist
    {
        public SkillAffectIndex affectIndex;

        private void Awake()
        {
            skillBase.doSkillSpawned += HandleOnSkillSpawned;
        }

        private void HandleOnSkillSpawned()
        {
            skillBase.Affect(affectIndex, skillBase.skillInfo.user, true);
        }

    }
}
