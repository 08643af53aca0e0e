/*
 * Applies one affect to the skill's user whenever the skill raises its despawn event, passing true
 * as Affect's last argument.
 */
namespace Game
{
    /// <summary>
    /// 在回收时对技能使用者进行伤害
    /// </summary>
	public class SkillAffectUserOnDespawn : SkillBaseAssist
	{
        public SkillAffectIndex affectIndex;

        private void Awake()
        {
            skillBase.doSkillDespawn += HandleOnSkillDespawned;
        }

        private void HandleOnSkillDespawned()
        {
            skillBase.Affect(affectIndex ,skillBase.skillInfo.user, true);
        }
    }
}
