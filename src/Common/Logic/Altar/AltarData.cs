/*
 * Reads altar configuration rows: each altar's currency, its single and ten-call prices with
 * optional discounts, and its free-call limits, plus the items each altar can give. AltarCallData
 * turns a base cost and a discount into the price actually charged.
 */
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 神坛配置（Altar表）
    /// </summary>
    public class AltarData
    {
        public int ID;
        /// <summary>
        /// 界面中的顺序
        /// </summary>
        public int Index;
        public string Name;
        /// <summary>
        /// 召唤所用货币
        /// </summary>
        public ItemData Currency;
        public AltarCallData Call_1;
        public AltarCallData Call_10;
        public string Call_10_Tip;
        /// <summary>
        /// 每日免费次数，0为不限次数（只受冷却限制）
        /// </summary>
        public int FreeLimit;
        /// <summary>
        /// 免费召唤冷却（秒），0为没有免费召唤
        /// </summary>
        public int FreeCD;

        public AltarData(SqliteDataReader reader)
        {
            ID = (int)reader.GetValue("ID");
            Index = (int)reader.GetValue("Index");
            Name = (string)reader.GetValue("Name");
            // The currency is looked up in Client.Item by the row's CurrencyID, so Client.Item
            // must already hold item data when these rows are read.
            Currency = Client.Item[(int)reader.GetValue("CurrencyID")];
            Call_1 = new AltarCallData((int)reader.GetValue("Call1Cost"), reader.OptValue<int>("Call1Discount", 0));
            Call_10 = new AltarCallData((int)reader.GetValue("Call10Cost"), reader.OptValue<int>("Call10Discount", 0));
            Call_10_Tip = reader.GetNullableString("Call10Tip") ?? string.Empty;
            FreeLimit = reader.OptValue<int>("FreeLimit", 0);
            FreeCD = reader.OptValue<int>("FreeCD", 0);
        }
    }

    /// <summary>
    /// 一种召唤方式的价格
    /// </summary>
    public class AltarCallData
    {
        public int CallCost;
        /// <summary>
        /// 折扣（几折，如8为八折），0为不打折
        /// </summary>
        public int Discount;

        public AltarCallData(int callCost, int discount)
        {
            CallCost = callCost;
            Discount = discount;
        }

        /// <summary>
        /// 实际花费
        /// </summary>
        public int GetDiscountCost()
        {
            // Discount is in tenths of the price, and multiplying first keeps integer precision. A
            // cost of 300 at 8 gives 240, and a cost of 99 at 8 gives 79, truncated from 79.2. A
            // discount of 0 or below charges the full cost.
            return Discount > 0 ? CallCost * Discount / 10 : CallCost;
        }
    }

    /// <summary>
    /// 神坛可召唤出的物品（AltarItem表）
    /// </summary>
    public class AltarItemData
    {
        public int ID;
        public int AltarID;
        public ItemData Item;
        public int Amount;

        public AltarItemData(SqliteDataReader reader)
        {
            ID = (int)reader.GetValue("ID");
            AltarID = (int)reader.GetValue("AltarID");
            Item = Client.Item[(int)reader.GetValue("ItemID")];
            // Amount is read with a default of 1. AltarInfo.GetDisplayItemList skips entries whose
            // Item is null.
            Amount = reader.OptValue<int>("Amount", 1);
        }
    }
}
