/*
 * Tracks the hero skill point pool as an AutoRestoreValue with a maximum and a restore time, and
 * handles buying more points with gems. The price and amount come from misc config values and
 * today's purchase count. GetBuyState gates both the buy button and the purchase, and the server
 * reply sets the count, the gems and the point value. Each OnChange of the value is rebroadcast as
 * a Hero_SkillPointChange event.
 */
using System;
using Mono.Data.Sqlite;
using UnityEngine;
using XLua;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    /// <summary>
    /// 技能点
    /// </summary>
    public class SkillPoint : AutoRestoreValue
    {
        public SkillPoint(int maxValue, int restoreTime) : base(false, maxValue, restoreTime)
        {
            // Subscribed once in the constructor, so each OnChange raises the event without any
            // caller wiring it up.
            OnChange += _OnChange;
        }

        public SystemFunc GetBuyFunc()
        {
            return Client.FuncMgr.GetFunc("Hero.BuySkillPoint");
        }
        [DoNotGen]
        public bool IsReachLimit { get { return MaxValue > 0 && NowValue >= MaxValue; } }

        public int TodayBuyTimes
        {
            get { return Client.System.DailyValue["Hero_BuySkillPoint"].OptInt(); }
            set { Client.System.DailyValue["Hero_BuySkillPoint"] = value; }
        }
        public int BuyGemCost
        {
            get
            {
                int cost_a = Client.System.GetMiscValue<int>("Hero.SpRechargeGemCost_a");
                int cost_b = Client.System.GetMiscValue<int>("Hero.SpRechargeGemCost_b");
                // The price doubles every cost_b purchases through integer division. With cost_a
                // 10 and cost_b 3, purchases 0–2 cost 10, purchases 3–5 cost 20 and purchases 6–8
                // cost 40. cost_b must be nonzero.
                return cost_a * (int)(Mathf.Pow(2, TodayBuyTimes / cost_b));
            }
        }
        public int BuySpAmount
        {
            get { return Client.System.GetMiscValue<int>("Hero.SpRechargeAmount"); }
        }
        public SkillPointBuyState GetBuyState()
        {
            // Overflow is checked first, so WillOverflow wins even without enough gems. With 8 of
            // 10 points and an amount of 5, 13 > 10, so the purchase overflows and IsShowBuyBtn
            // hides the button.
            if (NowValue + BuySpAmount > MaxValue)
                return SkillPointBuyState.WillOverflow;
            if (Client.Me.Gem.Amount < BuyGemCost)
                return SkillPointBuyState.NoGem;
            return SkillPointBuyState.CanBuy;
        }
        [DoNotGen]
        public bool IsShowBuyBtn { get { return GetBuyState() != SkillPointBuyState.WillOverflow; } }
        [DoNotGen]
        public bool CanBuy { get { return GetBuyState() == SkillPointBuyState.CanBuy; } }
        public void BuySkillPoint(Action<bool> onDone = null)
        {
            // 增加技能强化值
            if (CanBuy == false)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }
            WsClient.Ins.AddAllWait();
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Hero",
                A = "BuySkillPoint",
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // Nothing changes locally before the reply. The count, gems and points all
                        // come from the server message.
                        TodayBuyTimes = pack.Msg[0].AsInt();
                        Client.Me.Gem.SetAmount(pack.Msg[1].AsInt());
                        SetValue(pack.Msg[2].AsInt(), pack.Msg[3].AsLong());
                        Client.EventMgr.SendEvent(EventEnum.Hero_BuySkillPoint);
                    }
                },
            });
        }

        private void _OnChange(int oldValue, int newValue)
        {
            Client.EventMgr.SendEvent(EventEnum.Hero_SkillPointChange, oldValue, newValue);
        }
    }
}
