/*
 * Lists the possible results of checking an exchange task.
 */
namespace GameClient
{
    /// <summary>
    /// 兑换任务状态
    /// </summary>
    public enum ExchangeState
    {
        CanExchange,
        Limited,
        NoItem,
    }
}
