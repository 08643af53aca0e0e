namespace GameClient
{
    /// <summary>
    /// 道具类型（Item 表 ItemType 列的整数值）
    /// </summary>
    public enum ItemType
    {
        Gold = 1,                     // 金币
        Gem = 2,                      // 钻石
        ArenaCoin = 3,                // 竞技币
        MeleeCoin = 4,                // 角斗币
        ConquestCoin = 5,             // 远古币
        GuildCoin = 6,                // 公会币
        MineCoin = 7,                 // 魔晶石
        BotCoin = 8,
        Score = 9,                    // 积分
        RMB = 10,                     // 人民币
        CashTicket = 11,              // 代金券
        GoldTicket = 12,              // 高价值物品
        SweepTicket = 13,             // 扫荡券
        IntensifyMat = 14,            // 附魔材料
        ExpPotion = 15,               // 经验药水
        StaminaPotion = 16,           // 体力恢复
        EnergyPotion = 17,
        SkillPotion = 18,
        Energy = 19,
        FuseMat = 20,                 // 合成材料
        MonthCardTicket = 21,         // 月卡体验券
        BossBuff = 22,                // 世界BossBuff
        SoulStone = 23,               // 灵魂石
        RuneStone = 24,               // 装备
        RuneStoneFrag = 25,           // 装备碎片
        RuneStoneScroll = 26,         // 卷轴
        TalentLock = 27,
        ArtifactBreachMat = 28,
        ArtifactBreachTicket = 29,
        GiftBox = 30,                 // 礼包
        RewardBox = 31,
        RewardPlayerExp = 32,         // 团队经验
        RewardHero = 33,              // 英雄
        RewardStamina = 34,           // 体力
        RewardMonthCard = 35,         // 月卡
        RewardGold = 36,              // 金币
        RewardGem = 37,               // 钻石
        RewardVIPLevel = 38,          // VIP等级
        RewardVIPExp = 39,            // 累计充值钻石
        RewardGuildExp = 40,          // 公会声望
        RewardArtifact = 41,
        RewardExtremeCard = 42,
        RewardStaminaCard = 43,
    }
}
