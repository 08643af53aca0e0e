/*
 * Tracks the stars earned in one chapter, read live from campaign data and re-evaluated after
 * campaign wins.
 */
namespace GameClient
{
    /// <summary>
    /// 章节星数获得检测
    /// </summary>
    public class ChapterStarGetChecker : TaskChecker
    {
        private int chapterID;

        protected override EventEnum[] EventEnums => new EventEnum[]
        {
            EventEnum.Game_Campaign_Win,
        };

        public override void SetTaskParam(string paramStr)
        {
            // The task parameter is the chapter ID, used both for the star lookup and for the stat
            // key.
            chapterID = int.Parse(paramStr);
        }

        public override int TaskProgress
        {
            get
            {
                return Client.Campaign.GetStarGetByChapterID(chapterID);
            }
        }

        public override string ProgressStr
        {
            get
            {
                // Shows the star count and the goal, for example "12/30".
                return TaskProgress + "/" + goal;
            }
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            // Events with five or more arguments are examined; a replay, flagged by the fourth
            // argument, returns before the base handler runs.
            if (args.Length > 4)
            {
                if ((bool)args[3]) //is replay
                    return;
                // Once the goal is met while the checker is enabled, stores the current star count
                // under "ChapterStarGet_" plus the chapter ID.
                if (TaskProgress >= TaskGoal && Enabled)
                    SetStat("ChapterStarGet_" + chapterID, TaskProgress);
            }
            base.OnEvent(eventType, args);
        }
    }
}
