/*
 * Sign-in states, covering VIP sign-in, already signed and wrong-day cases.
 */
namespace GameClient
{
    /// <summary>
    /// 签到状态
    /// </summary>
    public enum SignInState
    {
        CanSign,
        CanVipSignIn,
        AlreadySignIn,
        NeedVIP,
        NotToday,
    }
}
