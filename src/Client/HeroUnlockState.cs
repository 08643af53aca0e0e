/*
 * Result of checking whether a hero can be unlocked, or which cost is lacking.
 */
namespace GameClient
{
    /// <summary>
    /// 英雄解锁状态
    /// </summary>
    public enum HeroUnlockState
    {
        CanUnlock,
        NoSoulStone,
        NoGold,
    }
}
