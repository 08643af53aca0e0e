/*
 * Counts arena championships in the stored "ArenaChampion" stat each time an arena match ends.
 */
namespace GameClient
{
    /// <summary>
    /// 竞技场获得冠军检测
    /// </summary>
    public class ArenaChampionChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums => new EventEnum[]
        {
            EventEnum.Game_Arena_End
        };

        public override int TaskProgress
        {
            get
            {
                return GetStat<int>("ArenaChampion");
            }
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            // Only ends whose first argument is true are examined; the base handler runs either
            // way.
            if ((bool)args[0])
            {
                // Counts only when the player now holds rank 1 and the old rank number is larger
                // than the opponent's, so the player climbed past them: old rank 3 beating rank 1
                // counts, while a rank-1 player beating rank 4 does not.
                if (Client.Arena.Ranking == 1 && Client.Arena.ArenaInfo.OldRanking > Client.Arena.ArenaInfo.EnemyPlayer.Ranking)
                {
                    //获得冠军
                    SetStat("ArenaChampion", TaskProgress + 1);
                }
            }
            base.OnEvent(eventType, args);
        }
    }
}
