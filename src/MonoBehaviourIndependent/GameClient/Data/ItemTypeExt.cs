/*
 * Maps each ItemType to a fixed display name. Some pairs share a name: Gold and RewardGold return
 * the same string, as do Gem and RewardGem. Any ItemType not listed falls to the default and
 * returns string.Empty, so a new enum value shows as a blank name until a case is added here.
 */
namespace GameClient
{
    public static class ItemTypeExt
    {
        public static string ToName(this ItemType itemType)
        {
            switch (itemType)
            {
                case ItemType.Gold:
                    return "金币";
                case ItemType.Gem:
                    return "钻石";
                case ItemType.ArenaCoin:
                    return "竞技币";
                case ItemType.MeleeCoin:
                    return "角斗币";
                case ItemType.ConquestCoin:
                    return "远古币";
                case ItemType.SweepTicket:
                    return "扫荡券";
                case ItemType.GoldTicket:
                    return "高价值物品";
                case ItemType.IntensifyMat:
                    return "附魔材料";
                case ItemType.ExpPotion:
                    return "经验药水";
                case ItemType.StaminaPotion:
                    return "体力恢复";
                case ItemType.FuseMat:
                    return "合成材料";
                case ItemType.MonthCardTicket:
                    return "月卡体验券";
                case ItemType.CashTicket:
                    return "代金券";
                case ItemType.BossBuff:
                    return "世界BossBuff";
                case ItemType.SoulStone:
                    return "灵魂石";
                case ItemType.RuneStone:
                    return "装备";
                case ItemType.RuneStoneFrag:
                    return "装备碎片";
                case ItemType.RuneStoneScroll:
                    return "卷轴";
                case ItemType.RewardPlayerExp:
                    return "团队经验";
                case ItemType.RewardHero:
                    return "英雄";
                case ItemType.RewardStamina:
                    return "体力";
                case ItemType.RewardMonthCard:
                    return "月卡";
                case ItemType.RewardGold:
                    return "金币";
                case ItemType.RewardGem:
                    return "钻石";
                case ItemType.RewardVIPLevel:
                    return "VIP等级";
                case ItemType.RewardVIPExp:
                    return "累计充值钻石";
                case ItemType.RewardGuildExp:
                    return "公会声望";
                // An unlisted value gives an empty string rather than an exception, so a blank
                // label means the switch has no case for that type.
                default:
                    return string.Empty;
            }
        }
    }
}
