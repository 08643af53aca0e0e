/*
 * Uses the player's total cash consumption as progress and re-evaluates on each paid order; it
 * keeps no stat of its own.
 */
namespace GameClient
{
    /// <summary>
    /// 元宝消耗检测
    /// </summary>
    public class CashConsumeChecker : TaskChecker
    {
        protected override EventEnum[] EventEnums => new EventEnum[]
        {
            EventEnum.System_OrderPaied
        };

        public override int TaskProgress
        {
            get
            {
                return Client.Me.CashConsume.Value;
            }
        }
    }
}
