/*
 * Lists the possible outcomes when checking whether a talent can be upgraded or reset; it holds
 * only enum values and no logic.
 */
namespace GameClient
{
    /// <summary>
    /// 天赋升级状态
    /// </summary>
    public enum TalentUpgradeState
    {
        CanUpgrade,
        MaxLevel,
        NoSoulStone,
        SoulStoneFull,
    }

    /// <summary>
    /// 重置天赋状态
    /// </summary>
    public enum ResetTalentState
    {
        CanReset,
        NoNeed,
        NoGem,
    }
}
