/*
 * Holds the client state of a limited-time hero event and talks to the server's Mall handler for
 * it. ModLimitHero.Query sends the known event ID and Version. It replaces limitHeroInfo with the
 * returned object and keeps an encrypted copy in the "LimitHero" cache file, which InitInfo reads
 * back so an event exists before the first reply. LimitHeroInfo answers time-window and gem checks
 * locally and sends rank, reward-state and draw requests. Each reply callback writes its result
 * into that shared instance before calling onDone.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;
using XPlugin.Security;

namespace GameClient
{
    public partial class LimitHeroInfo
    {
        public int ID;
        public int Version;
        /// <summary>
        /// ShowTimeBegin/ShowTimeEnd bound when the event is visible and StartTime/EndTime when it
        /// can be played; in both pairs a begin of 0 means not set and an end of 0 means no end.
        /// </summary>
        public long ShowTimeBegin;
        public long ShowTimeEnd;
        public long StartTime;
        public long EndTime;

        public int MyRank;
        public int MyScore;
        public List<LimitHrRewardItem> rewardItems;
        public int OnceCost;
        public int TenCost;

        public List<string[]> RankItems;
        public List<string[]> ScoreRank;
        public string PictureURL;
        public string TenCostTip;
        long timeStamp;

        public bool CanBuy { get { return IsDoing; } }
        public bool IsForever { get { return EndTime == 0; } }
        public bool IsDoing
        {
            get
            {
                var now = Client.System.NowTimeStamp;
                // Example: StartTime 100, EndTime 0 and now 150 give true, because an EndTime of 0
                // never closes the window; a StartTime of 0 always gives false.
                return StartTime != 0 && now >= StartTime && (now < EndTime || EndTime == 0);
            }
        }
        /// <summary>
        /// An event with EndTime 0 is never over.
        /// </summary>
        public bool IsOver { get { var now = Client.System.NowTimeStamp; return now > EndTime && EndTime != 0; } }
        public bool IsShow
        {
            get
            {
                var now = Client.System.NowTimeStamp;
                return ShowTimeBegin != 0 && now >= ShowTimeBegin && (now < ShowTimeEnd || ShowTimeEnd == 0);
            }
        }
        /// <summary>
        /// Compares the gem amount, cast to int, with the price. Call_1 and Call_10 check these
        /// before sending, so a short balance fails without a request.
        /// </summary>
        public bool CanCall_1 { get { return (int)Client.Me.Gem.Amount >= OnceCost; } }
        public bool CanCall_10 { get { return (int)Client.Me.Gem.Amount >= TenCost; } }

        public void GetLimitHeroRank(Action<bool> onDone)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Mall",
                A = "GetLimitHeroRank",
                P = new JArray { ID },
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // Msg[0] holds rank rows as objects with Ranking, Nickname, Score and ID.
                        // They are rebuilt as string triples {rank, nickname, score}, the layout
                        // LimitHrRankItem reads.
                        var json = pack.Msg[0].AsArray();
                        // Cleared before filling so a refresh replaces the rows rather than
                        // appending to them.
                        ScoreRank.Clear();
                        if (json.Count != 0)
                        {
                            foreach (JToken token in json.AsArray())
                            {
                                JObject item = token.AsObject();
                                ScoreRank.Add(new string[] { item["Ranking"].AsInt().ToString(), item["Nickname"].AsString(), item["Score"].AsInt().ToString() });
                                // Only the player's own row updates MyRank; if the player is not
                                // listed, MyRank keeps its earlier value.
                                if(item["ID"].AsString() == Client.Me.PlayerID)
                                {
                                    MyRank = item["Ranking"].OptInt(0);
                                    MyScore = item["Score"].OptInt(0);
                                }
                            }
                        }
                        // An optional second value overrides MyScore, so the score is set even
                        // when the player has no ranked row.
                        if(pack.Msg.Count > 1)
                        {
                            MyScore = pack.Msg[1].OptInt(0);
                        }
                        // onDone gets whether any rows arrived and runs only inside the success
                        // branch.
                        if (onDone != null)
                            onDone(json.Count != 0);
                    }
                } });
        }

        public void GetPackageRewardState(Action<bool> onDone)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Mall",
                A = "GetPackageRewardState",
                P = new JArray { ID },
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // Each entry is a [rewardId, state] pair that updates the first reward
                        // with that ID; IDs with no matching reward are ignored.
                        foreach (JToken item in pack.Msg[0].AsArray())
                        {
                            foreach (var reward in rewardItems)
                            {
                                if (reward.ID == item[0].AsInt())
                                {
                                    reward.State = (RewardState)item[1].AsInt();
                                    break;
                                }
                            }
                        }
                    }
                    if (onDone != null)
                        onDone(pack.Success);
                }
            });
        }

        public void Call_1(Action<bool, RewardItemInfo> onDone = null)
        {
            // Reply layout: Msg[0] is the new gem total, and Msg[1] is a list whose first entry is
            // a pair of ints for the drawn item. Msg[2] is bag data handed to
            // Client.Bag.ApplyItemAmount with that item, and Msg[3] is the new score.
            if (!CanCall_1)
            {
                if (onDone != null)
                    onDone(false, null);
                return;
            }
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Mall",
                A = "Call_1",
                P = new JArray { ID },
                CallBack = pack =>
                {
                    RewardItemInfo itemInfo = null;
                    if (pack.Success)
                    {
                        // Gems are set to the server's total rather than reduced locally by
                        // OnceCost.
                        Client.Me.Gem.SetAmount(pack.Msg[0].AsInt());

                        itemInfo = new RewardItemInfo(pack.Msg[1].AsArray()[0].AsArray()[0].AsInt(), pack.Msg[1].AsArray()[0].AsArray()[1].AsInt());
                        Client.Bag.ApplyItemAmount(pack.Msg[2].AsArray(), new List<RewardItemInfo>() { itemInfo });
                        MyScore = pack.Msg[3].AsInt();
                    }
                    if (onDone != null)
                    {
                        onDone(pack.Success, itemInfo);
                    }
                }
            });
        }

        public void Call_10(Action<bool, List<RewardItemInfo>> onDone = null)
        {
            if (!CanCall_10)
            {
                if (onDone != null)
                    onDone(false, null);
                return;
            }
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Mall",
                A = "Call_10",
                P = new JArray { ID },
                CallBack = pack =>
                {
                    List<RewardItemInfo> itemInfoList = null;
                    if (pack.Success)
                    {
                        Client.Me.Gem.SetAmount(pack.Msg[0].AsInt());

                        itemInfoList = new List<RewardItemInfo>();
                        // Every entry of Msg[1] becomes one RewardItemInfo, so the list length
                        // follows the reply, not the number ten.
                        foreach (JToken token in pack.Msg[1].AsArray())
                        {
                            itemInfoList.Add(new RewardItemInfo(token[0].AsInt(), token[1].AsInt()));
                        }
                        Client.Bag.ApplyItemAmount(pack.Msg[2].AsArray(), itemInfoList);
                        MyScore = pack.Msg[3].AsInt();
                    }
                    if (onDone != null)
                    {
                        onDone(pack.Success, itemInfoList);
                    }
                }
            });
        }
    }

    public class ModLimitHero : ClientModule
    {
        public LimitHeroInfo limitHeroInfo;

        public bool CanShow { get { if (limitHeroInfo == null) return false; return limitHeroInfo.IsShow; } }

        public void Query(Action<bool> onDone = null)
        {
            // With no event known, the request carries an empty array; otherwise ID and Version
            // tell the server what the client already holds.
            var info = new JArray();
            if (limitHeroInfo != null)
            {
                info.Add(limitHeroInfo.ID);
                info.Add(limitHeroInfo.Version);
            }

            WsClient.Ins.AddPack(new PackItem
            {
                M = "Mall",
                A = "InitLimitHero",
                P = info,
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success && pack.Msg.Count > 0)
                    {
                        JObject json = pack.Msg[0].GetObject();
                        // A null object in the reply clears both memory and cache; a failed or
                        // empty reply leaves both unchanged.
                        if (json != null)
                        {
                            limitHeroInfo = new LimitHeroInfo(json);
                            CacheFile.Save("LimitHero", DESUtil.DefaultEncrypt(json.ToString()));
                        }
                        else
                        {
                            limitHeroInfo = null;
                            CacheFile.DeleteFile("LimitHero");
                        }
                    }
                }
            });
        }

        public override void InitInfo(JObject json)
        {
            // Restores the event from the cache written by Query; the json argument is not used.
            // Any read, decrypt or parse failure deletes the file so the next start does not try
            // it again.
            if (CacheFile.IsFileExist("LimitHero"))
            {
                string strVal;
                if (CacheFile.Read("LimitHero", out strVal))
                {
                    try
                    {
                        strVal = DESUtil.DefaultDecrypt(strVal);
                        var articleJson = JObject.Parse(strVal);
                        limitHeroInfo = new LimitHeroInfo(articleJson);
                    }
                    catch (Exception)
                    {
                        CacheFile.DeleteFile("LimitHero");
                    }
                }
                else
                {
                    CacheFile.DeleteFile("LimitHero");
                }
            }
        }

        public void ResetInfo()
        {
            // Clears only memory; the cache file stays, and InitInfo would load it again.
            limitHeroInfo = null;
        }
    }
}
