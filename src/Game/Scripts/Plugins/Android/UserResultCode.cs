/*
 * Result codes that the login SDK callback reports: init, login, logout, user center, account
 * switch and binding.
 */
namespace GameClient
{
    /// <summary>
    /// 登录 SDK 回调的结果码
    /// </summary>
    public enum UserResultCode
    {
        None,
        NotSupport,
        InitSuccess,
        InitFailed,
        LoginSuccess,
        LoginFailed,
        LogoutSuccess,
        LogoutFailed,
        EnterUserCenter,
        LeaveUserCenter,
        ChangeUserSuccess,
        ChangeUserFailed,
        BindAccount,
    }
}
