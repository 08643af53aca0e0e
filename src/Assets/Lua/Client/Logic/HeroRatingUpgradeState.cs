/*
 * Possible outcomes when a hero tries to raise its star rating.
 */
namespace GameClient
{
    /// <summary>
    /// 英雄升星状态
    /// </summary>
    public enum HeroRatingUpgradeState
    {
        CanUpgrade,
        MaxRating,
        NoRuneStone,
        NoGold,
    }
}
