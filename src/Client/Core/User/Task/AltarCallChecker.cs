/*
 * Counts altar summons in the stored "AltarCall" stat, listening for the free, single and
 * ten-times summon events.
 */
namespace GameClient
{
    /// <summary>
    /// 祭坛召唤检测
    /// </summary>
    public class AltarCallChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums => new EventEnum[]
        {
            EventEnum.Altar_FreeCall,
            EventEnum.Altar_Call_1,
            EventEnum.Altar_Call_10,
        };

        public override int TaskProgress
        {
            get
            {
                return GetStat<int>("AltarCall");
            }
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            // Adds the amount in the second event argument rather than one per event, and updates
            // the stat before the base handler runs.
            SetStat("AltarCall", TaskProgress + (int)args[1]);
            base.OnEvent(eventType, args);
        }
    }
}
