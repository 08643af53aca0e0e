namespace GameClient
{
    /// <summary>
    /// 商店类型（ShopType 列的整数值，从 1 到商店数量连续）
    /// </summary>
    public enum ShopType
    {
        Normal = 1,      // 普通商店
        Arena = 2,       // 竞技场商店
        Melee = 3,       // 角斗商店
        Conquest = 4,    // 远古商店
        Mine = 5,        // 矿场商店
    }
}
