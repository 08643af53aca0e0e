/*
 * Result codes that the payment SDK callback reports back to the game.
 */
namespace GameClient
{
    /// <summary>
    /// 支付 SDK 回调的结果码
    /// </summary>
    public enum OrderResultCode
    {
        None,
        NotSupport,
        OrderInitSuccess,
        OrderInitFailed,
        OrderSuccess,
        OrderFailed,
        ShowWaiting,
        CloseWaiting,
    }
}
