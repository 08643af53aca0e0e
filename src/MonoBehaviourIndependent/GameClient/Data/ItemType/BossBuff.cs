/*
 * A world-boss buff item that is bought with another item used as currency. InitData must run
 * after construction, because CanBuy and Buy read Currency and CurrencyAmount. A purchase queues a
 * BuyBuff request, and on success the reply overwrites this item's count and the currency's count.
 */
using Mono.Data.Sqlite;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 世界Boss技能强化
    /// </summary>
    public class BossBuff : ItemData
    {
        public BossBuff(SqliteDataReader reader) : base(reader) { }

        public SkillInfo Skill;
        public ItemData Currency;
        public int CurrencyAmount;

        public bool IsActive;

        #region 激活

        /// <summary>
        /// 至少有一个才可激活
        /// </summary>
        public bool CanActivate
        {
            // Activation depends only on owning at least one; IsActive isn't consulted.
            get { return NowAmount > 0; }
        }

        #endregion

        #region 购买

        public bool CanBuy(int count)
        {
            // The price scales linearly: 3 buffs at a CurrencyAmount of 50 need 150 of the
            // currency.
            return Currency.NowAmount >= CurrencyAmount * count;
        }

        public void Buy(int count, System.Action<bool> onDone = null)
        {
            if (!CanBuy(count))
            {
                if (onDone != null)
                {
                    onDone(false);
                }
                return;
            }
            
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "WorldBoss",
                A = "BuyBuff",
                P = new JArray { this.ID, count},
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // The reply's first value is the new buff count and its second the
                        // remaining currency.
                        SetAmount(pack.Msg[0].AsInt());
                        Currency.SetAmount(pack.Msg[1].AsInt());
                    }
                },
            });
        }
        #endregion
        
        public void InitData(SqliteDataReader reader)
        {
            var sd = Client.Skill[reader.GetValue<int>("SkillID")];
            Skill = new SkillInfo(null, sd);
            Currency = Client.Item[reader.GetValue<int>("CurrencyID")];
            CurrencyAmount = reader.GetValue<int>("CurrencyAmount");
        }
    }
}
