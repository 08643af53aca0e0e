/*
 * Runs the delayed target affect only when a 0–99 roll is below the chance value, so 30 gives a
 * 30% chance.
 */
namespace Game
{
    /// <summary>
    /// 触发伤害发生，回收技能
    /// </summary>
    public class SkillAffectTargetDelayHaveAChance : SkillAffectTargetDelay
    {
        public SkillArg chance;


        protected override void skillBase_doSkillSpawned()
        {
            if (UnityEngine.Random.Range(0, 100) >= chance.Value(skillBase)) return;

            base.skillBase_doSkillSpawned();
        }
    }
}
