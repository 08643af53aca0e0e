namespace Game
{
    /// <summary>
    /// 在生成时延迟对阵营进行伤害
    /// </summary>
    public class SkillAffectTeamDelay : SkillAffectTeamAtSpawned
    {

        public float DelayTime=0;

        protected override void HandleOnSkillSpawned()
        {
            // Invoke looks the method up by this string, so renaming TrueHandle stops the delayed
            // sweep.
            Invoke("TrueHandle", DelayTime);
        }
    }
}
