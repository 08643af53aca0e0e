/*
 * Counts trial wins for the one trial type chosen by the task parameter and stores them under a
 * stat key for that type.
 */
namespace GameClient
{
    public class PlayTrialChecker : TaskChecker
    {
        private TrialType trialType;

        public override void SetTaskParam(string paramStr)
        {
            // paramStr is parsed as the integer value of TrialType, and a string that is not an
            // integer makes int.Parse throw. Before this call, trialType holds its default value.
            trialType = (TrialType)int.Parse(paramStr);
        }

        protected override EventEnum[] EventEnums
        {
            get
            {
                return new EventEnum[]{ EventEnum.Game_Trial_Win };
            }
        }

        public override int TaskProgress
        {
            get
            {
                // With trialType value 2 the key is PlayTrial_2, which keeps progress separate for
                // each type.
                return GetStat<int>("PlayTrial_" + (int)trialType);
            }
        }

        public override bool IsShow(TaskInfo taskInfo)
        {
            // Visibility depends on this specific trial type being unlocked, not on trials in
            // general.
            return base.IsShow(taskInfo) && Client.Trial.GetFunc(trialType).Unlocked;
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            if (args.Length >= 1)
            {
                int id = (int)args[0];
                // args[0] is the won trial's id. A win whose chapter belongs to another trial type
                // is ignored.
                if (Client.Trial[id].Data.Chapter.TrialType == trialType)
                {
                    SetStat("PlayTrial_" + (int)trialType,TaskProgress + 1);
                    base.OnEvent(eventType, args);
                }
            }
        }
    }
}
