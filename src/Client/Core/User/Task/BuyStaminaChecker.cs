/*
 * Counts stamina purchases in the stored "BuyStamina" stat.
 */
namespace GameClient
{
    /// <summary>
    /// 购买体力检测
    /// </summary>
    public class BuyStaminaChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums => new EventEnum[]
        {
            EventEnum.Player_BuyStamina
        };

        public override int TaskProgress
        {
            get
            {
                return GetStat<int>("BuyStamina");
            }
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            // Adds one per purchase event and updates the stat before the base handler runs.
            SetStat("BuyStamina", TaskProgress + 1);
            base.OnEvent(eventType, args);
        }
    }
}
