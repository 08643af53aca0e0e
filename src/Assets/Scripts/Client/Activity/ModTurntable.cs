/*
 * Client module holding the current turntable activity. GetTurntable sends the held ID and version
 * and applies the reply, TurnStart forwards a spin to the activity's Buy, and ResetInfo drops the
 * activity. With no activity held, CanShow reports false and GetTurnState reports None.
 */
using System;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 转盘活动：从服务器取当前的转盘活动和已转次数
    /// </summary>
    public class ModTurntable : ClientModule
    {
        public TurntableActivityInfo ActivityInfo;

        public bool CanShow
        {
            get
            {
                if (ActivityInfo == null)
                    return false;
                return ActivityInfo.IsForever || ActivityInfo.IsInTime;
            }
        }

        public TurntableBuyState GetTurnState()
        {
            if (ActivityInfo == null)
                return TurntableBuyState.None;
            return ActivityInfo.GetBuyState();
        }

        /// <summary>
        /// 获取转盘活动：P = [] 或 [ID, Version]；Msg = [活动（null没有，{}未变）, 已转次数]
        /// </summary>
        public void GetTurntable(Action<bool> onDone = null)
        {
            JArray p = new JArray();
            // Without a held activity P stays empty, so after ResetInfo the next request carries
            // no ID or version.
            if (ActivityInfo != null)
            {
                p.Add(ActivityInfo.ID);
                p.Add(ActivityInfo.Version);
            }

            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Turn",
                A = "GetTurntable",
                P = p,
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        JObject json = pack.Msg[0].OptObject(null);
                        int hasBuyTimes = pack.Msg[1].OptInt(0);
                        // A null reply drops the activity and a non-empty object replaces it. An
                        // empty object keeps a held activity and only updates its spin count. For
                        // example, holding ID 5 and receiving [{}, 2] keeps the activity and sets
                        // HasBuyTimes to 2.
                        if (json == null)
                        {
                            ActivityInfo = null;
                        }
                        else if (json.Count > 0)
                        {
                            ActivityInfo = new TurntableActivityInfo(json, hasBuyTimes);
                        }
                        else if (ActivityInfo != null)
                        {
                            ActivityInfo.HasBuyTimes = hasBuyTimes;
                        }
                    }
                }
            }, false);
        }

        /// <summary>
        /// 转一次，onDone(是否成功, 奖品序号)
        /// </summary>
        public void TurnStart(Action<bool, int> onDone = null)
        {
            // With no activity, the callback gets failure and prize index -1.
            if (ActivityInfo == null)
            {
                if (onDone != null)
                    onDone(false, -1);
                return;
            }
            ActivityInfo.Buy(onDone);
        }

        public override void ResetInfo()
        {
            ActivityInfo = null;
        }
    }
}
