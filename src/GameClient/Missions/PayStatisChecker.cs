/*
 * Adds the price of each paid order to the PayStatis stat and returns it as progress. The logic
 * matches the PayAmount checker, but the stat key is separate.
 */
namespace GameClient
{
    public class PayStatisChecker : TaskChecker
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
                return GetStat<int>("PayStatis");
            }
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            if (args.Length >= 1)
            {
                // Events with no arguments are ignored and never reach base.OnEvent.
                SetStat("PayStatis",TaskProgress + Client.IAP[(int)args[0]].Data.Price);
                base.OnEvent(eventType, args);
            }
        }
    }
}
