/*
 * Counts full clears of the conquest mode in the stored "ConquestFinish" stat.
 */
namespace GameClient
{
    /// <summary>
    /// 无尽圣域通关检测
    /// </summary>
    public class ConquestFinishChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums => new EventEnum[]
        {
            EventEnum.Game_Conquest_End
        };

        public override int TaskProgress
        {
            get
            {
                return GetStat<int>("ConquestFinish");
            }
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            // Counts only when the first argument is true and the current conquest stage is
            // flagged as the last; the base handler runs in every case.
            if ((bool)args[0])
            {
                if (Client.Conquest.GetConquest().IsLast)
                {
                    //通关
                    SetStat("ConquestFinish", TaskProgress + 1);
                }
            }
            base.OnEvent(eventType, args);
        }
    }
}
