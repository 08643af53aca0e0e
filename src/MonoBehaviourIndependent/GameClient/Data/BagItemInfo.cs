/*
 * Represents a stack of one item in the bag and keeps its count in step with the item data and the
 * event system. In this class, Amount is written only by SetAmount, which notifies the item data
 * and sends Item_AmountChange only when the count really changes. ChangeAmount and the server
 * reply to Sell both go through it. Use checks the range, then hands off to the item data.
 */
using System;
using XPlugin.Data.Json;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    /// <summary>
    /// 背包中的道具：数量变化时通知道具配置和Item_AmountChange事件（道具ID，旧数量，新数量）
    /// </summary>
    public class BagItemInfo : ItemInfo
    {
        public BagItemInfo(ItemData data, int amount = 0) : base(data, amount)
        {
        }

        public void SetAmount(int amount)
        {
            int oldAmount = Amount;
            // An unchanged value returns early, so no event fires when nothing changes.
            if (oldAmount == amount)
                return;
            Amount = amount;
            Data.OnNowAmountChange();
            Client.EventMgr.SendEvent(EventEnum.Item_AmountChange, Data.ID, oldAmount, amount);
        }

        /// <summary>
        /// 增减数量，数量不足时失败
        /// </summary>
        public bool ChangeAmount(int delta)
        {
            // Refuses to go below zero: 3 items with a delta of -5 fail and stay at 3.
            if (Amount + delta < 0)
                return false;
            SetAmount(Amount + delta);
            return true;
        }

        /// <summary>
        /// 使用道具（由道具类型决定效果）
        /// </summary>
        public void Use(long amount, object[] args = null, Action<bool> onDone = null)
        {
            if (amount <= 0 || amount > Amount)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }
            // amount is narrowed from long to int here, which is safe only because the check above
            // bounds it by Amount.
            Data.OnUse((int)amount, args, onDone);
        }

        /// <summary>
        /// 出售道具换金币：Bag.SellItem [道具ID, 数量] → [道具剩余数量, 金币数量]
        /// </summary>
        public void Sell(int amount, Action<bool> onDone = null)
        {
            if (!Data.CanSell || amount <= 0 || amount > Amount)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Bag",
                A = "SellItem",
                P = new JArray { Data.ID, amount },
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // The server returns new totals rather than deltas, so both are set
                        // directly. The gold gained that the event reports is the difference from
                        // the old total.
                        SetAmount(pack.Msg[0].AsInt());
                        int oldGold = Client.Me.Gold.Amount;
                        Client.Me.Gold.SetAmount(pack.Msg[1].AsInt());
                        Client.EventMgr.SendEvent(EventEnum.Item_Sell, Data.ID, amount, (int)Client.Me.Gold.Amount - oldGold);
                    }
                },
            });
        }
    }
}
