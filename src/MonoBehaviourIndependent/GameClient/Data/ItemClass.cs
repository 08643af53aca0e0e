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
    /// 道具的特殊获取途径（Item 表 GetWay 列的整数值，0 为无）
    /// </summary>
    public enum ItemGetWay
    {
        ArenaShop = 1,      // 竞技场商店
        MeleeShop = 2,      // 实时角斗场商店
        Altar = 3,          // 祭坛召唤
        GuildShop = 4,      // 公会商店
        ActivityShop = 5,   // 升阶商店
        CrackShop = 6,      // 破解商城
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
