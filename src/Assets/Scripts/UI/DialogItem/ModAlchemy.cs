/*
 * Client side of alchemy. Today's use count lives in the daily values, the daily limit comes from
 * the VIP level data, and costs and rewards come from misc config. GetUseState checks remaining
 * uses first, then gem cost. UseAlchemy refuses locally unless the state is CanUse; otherwise it
 * queues a server request. On success it overwrites today's count and the gem and gold amounts
 * with server values, builds the logs, and sends Player_UseAlchemy before the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 炼金术：用钻石换金币，每日次数由VIP等级决定
    /// </summary>
    public class ModAlchemy : ClientModule
    {
        /// <summary>
        /// 金币倍数（活动加成）
        /// </summary>
        public float Bonus = 1f;

        public SystemFunc GetFunc()
        {
            return Client.FuncMgr.GetFunc("Alchemy");
        }

        public int TodayUsedTimes
        {
            get { return Client.System.DailyValue["Alchemy"].OptInt(0); }
            set { Client.System.DailyValue["Alchemy"] = value; }
        }

        public int UseLimit
        {
            get { return Client.Me.VIPLevel.Data.LimitAlchemy; }
        }

        public int RemainUseTimes
        {
            // Can go negative if the count exceeds the limit, which GetUseState treats as no uses
            // left.
            get { return UseLimit - TodayUsedTimes; }
        }

        /// <summary>
        /// 连续使用的次数
        /// </summary>
        public int BatchUseCount
        {
            // Capped by the remaining uses; for example, a config of 10 with 3 left gives 3.
            get { return Mathf.Min(Client.System.GetMiscValue<int>("Alchemy.BatchUseCount"), RemainUseTimes); }
        }

        /// <summary>
        /// 接下来使用n次的钻石消耗：第t次（今日已用t次）消耗 a * 2^(t/b)，不超过Max
        /// </summary>
        public int GetGemCost(int n)
        {
            int a = Client.System.GetMiscValue<int>("Alchemy.GemCost_a");
            int b = Client.System.GetMiscValue<int>("Alchemy.GemCost_b");
            int c = Client.System.GetMiscValue<int>("Alchemy.GemCost_Max");
            int sum = 0;
            for (int i = 0; i < n; i++)
            {
                // The exponent uses integer division, so the cost doubles every b uses; b must be
                // nonzero, since integer division by zero throws. For example, with a=10, b=5, 7
                // used and n=2, the exponents 7/5 and 8/5 are both 1, so each use costs 20 and the
                // total is 40.
                double num = Mathf.Abs(a * Mathf.Pow(2, (TodayUsedTimes + i) / b));
                // Each single use is capped at the Max value, not the sum.
                if (num > c) num = c;
                sum += Convert.ToInt32(num);
            }
            return sum;
        }

        /// <summary>
        /// 使用n次获得的金币（不算暴击）
        /// </summary>
        public int GetGoldReward(int n)
        {
            int num = Client.System.GetMiscValue<int>("Alchemy.GoldReward");
            // The bonus applies only above 1 and is rounded per use before multiplying. For
            // example, 100 with a bonus of 1.5 gives 150 per use, or 450 for n=3.
            if (Bonus > 1)
            {
                num = Mathf.RoundToInt(num * Bonus);
            }
            return num * n;
        }

        public AlchemyUseState GetUseState(int n)
        {
            // Asking for more uses than remain fails here even when the gems would cover it. n=0
            // with uses left costs 0 and passes.
            if (RemainUseTimes <= 0 || RemainUseTimes < n)
            {
                return AlchemyUseState.NoRemainTimes;
            }
            else if (Client.Me.Gem.Amount < GetGemCost(n))
            {
                return AlchemyUseState.NoGem;
            }
            return AlchemyUseState.CanUse;
        }

        /// <summary>
        /// 使用n次：Msg = [今日已用次数, 钻石, 金币, [[消耗钻石, 获得金币, 暴击], ...]]
        /// </summary>
        public void UseAlchemy(int n, Action<bool, List<AlchemyLog>> onDone = null)
        {
            if (GetUseState(n) != AlchemyUseState.CanUse)
            {
                if (onDone != null) onDone(false, null);
                return;
            }
            // The request carries only n; cost, reward and crits come back from the server.
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Alchemy",
                A = "UseAlchemy",
                P = new JArray() { n },
                CallBack = (pack) =>
                {
                    List<AlchemyLog> list = null;
                    if (pack.Success)
                    {
                        // Server values replace the local count and balances instead of being
                        // added locally.
                        TodayUsedTimes = pack.Msg[0].AsInt();
                        Client.Me.Gem.SetAmount(pack.Msg[1].AsInt());
                        Client.Me.Gold.SetAmount(pack.Msg[2].AsInt());
                        list = new List<AlchemyLog>();
                        foreach (JToken log in pack.Msg[3].AsArray())
                        {
                            list.Add(new AlchemyLog(log[0].AsInt(), log[1].AsInt(), log[2].AsInt()));
                        }
                        Client.EventMgr.SendEvent(EventEnum.Player_UseAlchemy);
                    }
                    // On failure the callback gets (false, null) and no event is sent.
                    if (onDone != null)
                        onDone(pack.Success, list);
                }
            }, false);
        }
    }
}
