/*
 * Counts paid orders whose price equals an amount set by the task, keeping a separate stat for
 * each amount.
 */
namespace GameClient
{
    public class PaySpecialChecker : TaskChecker
    {
        private int amount;

        protected override EventEnum[] EventEnums
        {
            get
            {
                return new EventEnum[]{ EventEnum.System_OrderPaied };
            }
        }

        public override void SetTaskParam(string paramStr)
        {
            // paramStr must be an integer string, because int.Parse throws otherwise. Until this
            // method is called, amount is 0.
            amount = int.Parse(paramStr);
        }

        public override int TaskProgress
        {
            get
            {
                // With amount 30 the stat key is PaySpecial_30, so tasks for different prices do
                // not share counts.
                return GetStat<int>("PaySpecial_" + amount);
            }
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            if (args.Length >= 1 && Client.IAP[(int)args[0]].Data.Price == amount)
            { 
                SetStat("PaySpecial_" + amount,TaskProgress + 1);
                base.OnEvent(eventType, args);
            }
        }
    }
}
