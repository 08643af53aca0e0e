/*
 * Reads progress directly from Client.Me.VIPLevel.PaidGem instead of a stored stat, listens for
 * paid-order events and does not override OnEvent.
 */
namespace GameClient
{
    public class PayGemChecker : TaskChecker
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
                return Client.Me.VIPLevel.PaidGem;
            }
        }
    }
}
