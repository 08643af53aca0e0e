/*
 * Adds the amounts of paid orders whose item is a gem to the PayGemStatis stat, which TaskProgress
 * returns.
 */
namespace GameClient
{
    public class PayGemStatisChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums
        {
            get
            {
                return new EventEnum[]{ EventEnum.System_OrderPaied };
            }
        }

        public override int TaskProgress
        {
            get
            {
                return GetStat<int>("PayGemStatis");
            }
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            if (args.Length >= 1)
            {
                PayOrderInfo info = Client.IAP[(int)args[0]];
                // Orders for any other item type leave the stat untouched and skip base.OnEvent.
                if(info.Data.Item.ItemType == ItemType.Gem)
                {
                    // Adds the order's Amount rather than its Price, which is what the pay-total
                    // checkers add.
                    SetStat("PayGemStatis", TaskProgress + info.Data.Amount);
                    base.OnEvent(eventType, args);
                }
            }
        }
    }
}
