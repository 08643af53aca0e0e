/*
 * Counts purchases from both the normal shop and the activity shops in the stored "BuyItem" stat.
 */
namespace GameClient
{
    /// <summary>
    /// 购买道具检测,包含活动商店
    /// </summary>
    public class BuyItemChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums => new EventEnum[]
        {
            EventEnum.Shop_BuyItem,
            EventEnum.ActivityShop_BuyItem
        };

        public override int TaskProgress
        {
            get
            {
                return GetStat<int>("BuyItem");
            }
        }

        public override bool IsShow(TaskInfo taskInfo)
        {
            // The task stays hidden until the normal shop's system function is unlocked, even when
            // the base check passes.
            if (base.IsShow(taskInfo))
                return Client.Shop.GetShop(ShopType.Normal).GetFunc().Unlocked;
            return false;
        }
        
        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            // Adds one per purchase event, whatever the quantity bought.
            SetStat("BuyItem", TaskProgress + 1);
            base.OnEvent(eventType, args);
        }
    }
}
