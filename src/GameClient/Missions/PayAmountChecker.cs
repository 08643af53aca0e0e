/*
 * Adds the price of each paid order to the PayAmount stat and reports that running total as task
 * progress.
 */
namespace GameClient
{
    public class PayAmountChecker : TaskChecker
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
                return GetStat<int>("PayAmount");
            }
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            if (args.Length >= 1)
            {
                // args[0] is the order id looked up in Client.IAP. The current total is read
                // through TaskProgress before the price is added, and then base.OnEvent is
                // notified.
                SetStat("PayAmount",TaskProgress + Client.IAP[(int)args[0]].Data.Price);
                base.OnEvent(eventType, args);
            }
        }
    }
}
