namespace GameClient
{
    /// <summary>
    /// 道具分类（Item 表 ItemClass 列的整数值），All 用于背包页签
    /// </summary>
    public enum ItemClass
    {
        All = 0,          // 全部
        PropBag = 1,      // 道具
        Fragment = 2,     // 碎片
        SoulStone = 3,    // 灵魂石
        RuneStone = 4,    // 装备
    }

    /// <summary>
    /// 道具获取途径
    /// </summary>
    public enum ItemGetWay
    {
        ArenaShop,
        MeleeShop,
        GuildShop,
        ActivityShop,
        CrackShop,
        Altar,
    }

    /// <summary>
    /// 道具合成状态
    /// </summary>
    public enum ItemFuseState
    {
        CanBeFused,
        NoFuse,
        NeedSubItem,
        NoGold,
    }
}
