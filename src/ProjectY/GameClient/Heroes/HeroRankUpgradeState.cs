/*
 * Enumerates the states a hero rank upgrade check can report.
 */
namespace GameClient
{
    /// <summary>
    /// 英雄升阶状态
    /// </summary>
    public enum HeroRankUpgradeState
    {
        CanUpgrade,
        MaxRank,
        RatingLimit,
        SoulStoneNotFull,
        NoGold,
    }
}
