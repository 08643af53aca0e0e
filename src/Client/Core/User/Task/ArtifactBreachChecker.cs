/*
 * Counts successful artifact breakthroughs in the stored "ArtifactBreach" stat.
 */
namespace GameClient
{
    /// <summary>
    /// 宝物突破检测
    /// </summary>
    public class ArtifactBreachChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums => new EventEnum[]
        {
            EventEnum.Artifact_Breach
        };

        public override int TaskProgress
        {
            get
            {
                return GetStat<int>("ArtifactBreach");
            }
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            // Events with fewer than three arguments are dropped entirely, base handler included;
            // the third argument is the success flag, and only true adds one.
            if (args.Length >= 3)
            {
                var success = (bool)args[2];
                if (success)
                {
                    SetStat("ArtifactBreach", TaskProgress+1);
                }

                base.OnEvent(eventType, args);
            }
        }
    }
}
