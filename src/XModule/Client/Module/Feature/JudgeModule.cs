/*
 * Handles hero judgements: checking whether a hero can take one today, fetching the best and other
 * lists, sending one and praising one. The server state flag is kept in PlayerPrefs as
 * "Judge.State". Judge sends SyncInfo first while the flag is not set, and SyncInfo itself only
 * runs when it is set. Praise counts are kept locally in PlayerPrefs, keyed by player, hero,
 * author and timestamp, and CanBePraise compares them with the configured limit. InitInfo
 * registers listeners for name change, VIP level up and level up that call SyncInfo; ResetInfo
 * removes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XPlugin.Data.Json;

namespace GameClient
{
    public class ModJudge : ClientModule
    {
        /// <summary>
        /// Both limits are read from misc config on every access.
        /// </summary>
        public int JudgeHeroLimit
        {
            get
            {
                return Client.System.GetMiscValue<int>("Judge.HeroDayLimit");
            }
        }

        public int JudgePraiseLimit
        {
            get
            {
                return Client.System.GetMiscValue<int>("Judge.PraiseLimit");
            }
        }

        /// <summary>
        /// The missing-hero check comes before the limit. Example: limit 3 and TodayJudgeTimes 3
        /// gives OverLimitTimes.
        /// </summary>
        public HeroJudgeState GetJudgeState(int heroID)
        {
            HeroInfo hero = Client.Me.GetMyHero(heroID);
            if (hero == null)
            {
                return HeroJudgeState.NotHave;
            }
            if (hero.TodayJudgeTimes >= JudgeHeroLimit)
            {
                return HeroJudgeState.OverLimitTimes;
            }
            return HeroJudgeState.OK;
        }

        public void GetJudge(int heroID, Action<bool, List<HeroJudgeItem>, List<HeroJudgeItem>> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Judge",
                A = "GetJudge",
                P = new JArray() { heroID },
                CallBack = (pack) =>
                {
                    // Both lists stay null when the request fails.
                    List<HeroJudgeItem> bestList = null;
                    List<HeroJudgeItem> otherList = null;
                    if (pack.Success)
                    {
                        bestList = new List<HeroJudgeItem>();
                        otherList = new List<HeroJudgeItem>();
                        JArray bestArray = pack.Msg[0].AsArray();
                        foreach (JToken item in bestArray)
                        {
                            bestList.Add(new HeroJudgeItem(item.AsObject()));
                        }
                        JArray otherArray = pack.Msg[1].AsArray();
                        foreach (JToken item in otherArray)
                        {
                            HeroJudgeItem tmpItem = new HeroJudgeItem(item.AsObject());
                            // Entries matching any best entry by IsSameJudge are left out, so the
                            // other list never repeats a best one.
                            if (!bestList.Any(bestItem => bestItem.IsSameJudge(tmpItem)))
                            {
                                otherList.Add(tmpItem);
                            }
                        }
                    }
                    if (onDone != null)
                    {
                        onDone.Invoke(pack.Success, bestList, otherList);
                    }
                }
            }, false);
        }

        public void Judge(int heroID, string judgement, Action<bool> onDone = null)
        {
            // Returns silently, without calling onDone, when the hero is missing or over the
            // limit.
            if (GetJudgeState(heroID) != HeroJudgeState.OK)
            {
                return;
            }
            // While the state flag is not 1, SyncInfo is sent first and the judgement only after
            // it succeeds; a successful judgement then sets the flag. A failed SyncInfo reports
            // false and sends nothing.
            if (!CanSyncInfo)
            {
                SendSyncInfoPack((ret) =>
                {
                    if (ret)
                    {
                        SendJudgePack(heroID, judgement, (b) =>
                        {
                            if (b)
                            {
                                CanSyncInfo = true;
                            }
                            if (onDone != null)
                            {
                                onDone.Invoke(b);
                            }
                        });
                    }
                    else if (onDone != null)
                    {
                        onDone.Invoke(false);
                    }
                });
            }
            else
            {
                SendJudgePack(heroID, judgement, onDone);
            }
        }

        protected void SendJudgePack(int heroID, string judgement, Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Judge",
                A = "Judge",
                P = new JArray() { heroID, judgement },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // The server's count replaces the local one, so GetJudgeState sees the new
                        // total.
                        Client.Me.GetMyHero(heroID).TodayJudgeTimes = pack.Msg[0].AsInt();
                        Client.EventMgr.SendEvent(EventEnum.Judge_Send);
                    }
                }
            }, false);
        }

        public void PraiseJudge(HeroJudgeItem judgeInfo, int heroID, Action<bool> onDone = null)
        {
            // Returns without calling onDone once the local praise count reaches the limit.
            if (!CanBePraise(heroID, judgeInfo.Player.PlayerID, judgeInfo.Timestamp))
            {
                return;
            }
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Judge",
                A = "Praise",
                P = new JArray() { judgeInfo.Player.PlayerID, heroID, judgeInfo.Timestamp },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // Same key layout as CanBePraise; the count is only raised after the
                        // server accepts the praise.
                        string key = Client.Me.PlayerID + "_" + heroID + "_" + judgeInfo.Player.PlayerID + "_" + judgeInfo.Timestamp;
                        UnityEngine.PlayerPrefs.SetInt(key, UnityEngine.PlayerPrefs.GetInt(key, 0) + 1);
                    }
                }
            }, false);
        }

        /// <summary>
        /// SyncInfo runs only if GetState succeeds; on failure nothing further happens.
        /// </summary>
        public void SyncInfoByState(Action<bool> onDone = null)
        {
            GetState((ret) =>
            {
                if (ret)
                {
                    SyncInfo(onDone);
                }
            });
        }

        public void SyncInfo(Action<bool> onDone = null)
        {
            // Skipped without calling onDone while the flag is not 1.
            if (CanSyncInfo)
            {
                SendSyncInfoPack(onDone);
            }
        }

        protected void SendSyncInfoPack(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Judge",
                A = "SyncInfo",
                OnDone = onDone
            }, false);
        }

        /// <summary>
        /// Stored as 1 for true and -1 for false; an absent key reads as 0, so both 0 and -1 count
        /// as false.
        /// </summary>
        public bool CanSyncInfo
        {
            get
            {
                return UnityEngine.PlayerPrefs.GetInt("Judge.State", 0) == 1;
            }
            set
            {
                UnityEngine.PlayerPrefs.SetInt("Judge.State", value ? 1 : -1);
            }
        }

        public void GetState(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Judge",
                A = "GetState",
                OnDone = onDone,
                CallBack = OnGetState
            }, false);
        }

        public bool CanBePraise(int heroID, string playerID, long Timestamp)
        {
            // Example key: player "p1", hero 7, author "p2", timestamp 1000 gives "p1_7_p2_1000".
            int count = UnityEngine.PlayerPrefs.GetInt(Client.Me.PlayerID + "_" + heroID + "_" + playerID + "_" + Timestamp, 0);
            return count < JudgePraiseLimit;
        }

        /// <summary>
        /// Event arguments are ignored; any of the three events triggers the same sync.
        /// </summary>
        private void OnEvent(EventEnum e, object[] arg)
        {
            SyncInfo(null);
        }

        public override void InitInfo(JObject json)
        {
            Client.EventMgr.AddListener(EventEnum.Player_ChangeName, OnEvent);
            Client.EventMgr.AddListener(EventEnum.Player_VIPLevelUp, OnEvent);
            Client.EventMgr.AddListener(EventEnum.Player_LevelUp, OnEvent);
        }

        public override void ResetInfo()
        {
            Client.EventMgr.RemoveListener(EventEnum.Player_ChangeName, OnEvent);
            Client.EventMgr.RemoveListener(EventEnum.Player_VIPLevelUp, OnEvent);
            Client.EventMgr.RemoveListener(EventEnum.Player_LevelUp, OnEvent);
        }

        /// <summary>
        /// The stored flag changes only on success; a failed reply keeps the previous value.
        /// </summary>
        private static void OnGetState(PackItem pack)
        {
            if (pack.Success)
            {
                bool state = pack.Msg[0].AsBool();
                UnityEngine.PlayerPrefs.SetInt("Judge.State", state ? 1 : -1);
            }
        }
    }
}
