/*
 * Result codes for arena checks: whether the player can enter, buy more challenges or reset the
 * cooldown, and which limit or shortage blocks it.
 */
namespace GameClient
{
    /// <summary>
    /// 竞技场进入状态
    /// </summary>
    public enum ArenaEnterState
    {
        CanEnter,
        InCD,
        Limited,
        BuyTicketLimited,
    }

    /// <summary>
    /// 购买竞技场次数状态
    /// </summary>
    public enum BuyArenaTicketState
    {
        CanReset,
        HasRemainPlayTimes,
        Limited,
        NoGem,
    }

    /// <summary>
    /// 重置竞技场冷却状态
    /// </summary>
    public enum ResetArenaCDState
    {
        CanReset,
        NotInCD,
        NoGem,
    }
}
