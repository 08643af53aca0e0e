/*
 * Two result codes: why a campaign stage can or cannot be entered or swept, and why an elite
 * stage's play count can or cannot be reset.
 */
namespace GameClient
{
    /// <summary>
    /// 关卡进入/扫荡状态
    /// </summary>
    public enum CampaignEnterState
    {
        CanEnter,
        Locked,
        RequireLevel,
        NotToday,
        Limited,
        NeedStamina,
        RequireThreeStar,
        NoSweepTicket,
        NoGem,
    }

    /// <summary>
    /// 精英关卡重置次数状态
    /// </summary>
    public enum ResetEliteState
    {
        CanReset,
        NotElite,
        HasRemainPlayTimes,
        Limited,
        NoGem,
    }
}
