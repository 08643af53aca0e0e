/*
 * Result codes telling whether a skill can be upgraded or skill points bought, with the blocking
 * reason.
 */
namespace GameClient
{
    /// <summary>
    /// 技能升级状态
    /// </summary>
    public enum SkillUpgradeState
    {
        CanUpgrade,
        Locked,
        MaxLevel,
        NoSkillPoint,
        NoGold,
    }

    /// <summary>
    /// 购买技能点状态
    /// </summary>
    public enum SkillPointBuyState
    {
        CanBuy,
        WillOverflow,
        NoGem,
    }
}
