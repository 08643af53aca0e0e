/*
 * Tracks one mercenary slot: its hero team, battle point, and a working window StartTime..EndTime
 * in the same second-based timestamps as Client.System.NowTimeStamp. StartWorking, AddTime,
 * EndWorking and GetReward send server requests, and on success they copy times, energy and bag
 * changes from the reply. EndWorking and GetReward also zero both times and send Mercenary_End.
 * GetTipList turns the time spent working into randomly generated tip lines, capped by config.
 * InitInfo links the slot's mark under Client.Mercenary's mark and starts a timer update that
 * raises the mark while a reward can be claimed. ResetInfo undoes both, so the two are meant to be
 * called in pairs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class MercenaryInfo
    {
        /// <summary>
        /// Child mark, linked to the module mark in InitInfo and driven by Update.
        /// </summary>
        public NotifyMark NotifyMark;

        public int ID;
        /// <summary>
        /// Newest tip first, trimmed to TipLimit entries.
        /// </summary>
        public List<string> TipList;
        /// <summary>
        /// Timestamp up to which tips have already been generated; at 0 the count starts from
        /// StartTime.
        /// </summary>
        private long GetTipTime;

        public TeamInfo Team;
        public int BattlePoint; // 战力
        public long StartTime;
        /// <summary>
        /// A value of 0 means the slot is idle; EndWorking and GetReward reset it to 0.
        /// </summary>
        public long EndTime;

        /// <summary>
        /// Read from misc config on every access, with nothing cached.
        /// </summary>
        public int TipLimit => Client.System.GetMiscValue<int>("Mercenary.TipLimit");
        public int TipTime => Client.System.GetMiscValue<int>("Mercenary.TipTime"); // 小费产生间隔（分钟）
        // 队伍容量
        public int TeamLimit => Client.System.GetMiscValue<int>("Mercenary.TeamLimit");

        // 剩余时间（秒）
        public long RemainsTime
        {
            get
            {
                // An idle slot reports 0; past EndTime the result goes negative, e.g. EndTime 1000
                // at time 1200 gives -200.
                if (EndTime <= 0) return 0;
                return EndTime - Client.System.NowTimeStamp;
            }
        }

        // 是否可领取
        public bool CanGetReward
        {
            get
            {
                // True only once the current time has passed EndTime; at exactly EndTime the slot
                // is neither working nor claimable.
                if (EndTime <= 0) return false;
                return EndTime < Client.System.NowTimeStamp;
            }
        }

        public bool IsWorking
        {
            get
            {
                return EndTime > Client.System.NowTimeStamp;
            }
        }

        public MercenaryInfo(int id)
        {
            NotifyMark = new NotifyMark();
            TipList = new List<string>();
            Team = new TeamInfo();

            ID = id;
            // The team capacity comes from config when the slot is created.
            Team.HerosLimit = TeamLimit;
        }

        public MercenaryInfo(JObject json)
        {
            NotifyMark = new NotifyMark();
            TipList = new List<string>();
            Team = new TeamInfo();

            ID = json["ID"].AsInt();
            StartTime = json["StartTime"].AsLong();
            EndTime = json["EndTime"].AsLong();
            BattlePoint = json["BattlePoint"].AsInt();

            Team.HerosLimit = TeamLimit;
            Team.LoadHero(json["Team"].AsArray());
        }

        public List<string> GetTipList()
        {
            if (IsWorking || CanGetReward)
            {
                // Counts whole tip intervals since the later of StartTime and the last generation.
                // For example, with TipTime 10, StartTime 1000, GetTipTime 0 and the current time
                // 2900, the elapsed 1900 seconds divided by 600 gives 3 tips.
                int tipCount = (int)(Client.System.NowTimeStamp - Mathf.Max((int)StartTime, (int)GetTipTime)) / (TipTime * 60);
                // Caps the new tips at TipLimit, and a negative elapsed time yields none.
                tipCount = Mathf.Clamp(tipCount, 0, TipLimit);
                if (tipCount > 0)
                {
                    List<string> workingHeros = new List<string>();
                    // Null IDs in the team list are skipped, so only assigned heroes can appear in
                    // tips.
                    List<int?> team = Team.GetIDList();
                    foreach (var heroID in team)
                    {
                        if (heroID != null)
                        {
                            workingHeros.Add(Client.Hero[(int)heroID].Name);
                        }
                    }

                    for (int i = 0; i < tipCount; ++i)
                    {
                        // Each tip names a random working hero wrapped in the markup strings
                        // shown, plus a random tip text. Inserting at index 0 keeps the newest tip
                        // on top.
                        TipList.Insert(0, "[00ff00]" + workingHeros[UnityEngine.Random.Range(0, workingHeros.Count)] + "[-]" + Client.Mercenary.GetRandomTip());
                    }

                    if (TipList.Count > TipLimit)
                    {
                        // Drops the oldest tips beyond TipLimit.
                        TipList.RemoveRange(TipLimit, TipList.Count - TipLimit);
                    }

                    // The generation anchor never moves past EndTime.
                    GetTipTime = Client.System.NowTimeStamp > EndTime ? EndTime : Client.System.NowTimeStamp;
                }
            }
            else if (!CanGetReward)
            {
                // An idle slot, neither working nor claimable, loses its old tips.
                TipList.Clear();
            }

            return TipList;
        }

        public TeamInfo GetTeam()
        {
            return new TeamInfo(Team);
        }

        public bool IsWorkingHero(int heroId)
        {
            // Once EndTime has passed, including an idle slot with EndTime 0, no hero counts as
            // working here.
            if (EndTime < Client.System.NowTimeStamp) return false;

            return Team.IsInTeam(heroId);
        }

        public void SaveTeam(TeamInfo team, Action<bool> onDone = null)
        {
            // The team is saved only on the client, with no request sent, and onDone always gets
            // true.
            if (Team.IsSame(team))
            {
                onDone?.Invoke(true);
            }
            else
            {
                team.ApplyTo(Team);
                // The battle point is recomputed from the newly applied team.
                BattlePoint = Team.TotalBattlePoint;
                onDone?.Invoke(true);
            }
        }

        public void StartWorking(int time, Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Mercenary",
                A = "Start",
                P = new JArray() { ID, new JArray(Team.GetIDList()), time, Team.TotalBattlePoint },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // Reply layout: Msg[0] is the energy, Msg[1] the start time and Msg[2] the
                        // end time.
                        Client.Me.Energy.SetAmount(pack.Msg[0].AsInt());

                        StartTime = pack.Msg[1].AsLong();
                        EndTime = pack.Msg[2].AsLong();
                    }
                }
            });
        }

        public void AddTime(int time, Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Mercenary",
                A = "AddTime",
                P = new JArray() { ID, time },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // This reply is ordered differently from Start: Msg[0] is the new end time
                        // and Msg[1] the energy.
                        EndTime = pack.Msg[0].AsLong();
                        Client.Me.Energy.SetAmount(pack.Msg[1].AsInt());
                    }
                }
            });
        }

        public void EndWorking(Action<bool, int, List<RewardItemInfo>> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Mercenary",
                A = "EndWorking",
                P = new JArray() { ID },
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        List<RewardItemInfo> consumableItems = new List<RewardItemInfo>();
                        // Reply layout: Msg[0] is an optional list of pairs for the reward list,
                        // Msg[1] goes to the bag, Msg[2] is the integer passed to onDone, and
                        // Msg[3] is the energy.
                        JArray fuzeConsumable = pack.Msg[0].GetArray();
                        if (fuzeConsumable != null)
                        {
                            foreach (var pair in fuzeConsumable)
                            {
                                RewardItemInfo item = new RewardItemInfo(pair[0].AsInt(), pair[1].AsInt());
                                consumableItems.Add(item);
                            }
                        }

                        Client.Bag.ApplyItemAmount(pack.Msg[1].AsArray(), consumableItems);
                        Client.Me.Energy.SetAmount(pack.Msg[3].AsInt());

                        StartTime = 0;
                        EndTime = 0;

                        // onDone runs only inside the success branch, and before Mercenary_End is
                        // sent.
                        onDone?.Invoke(pack.Success, pack.Msg[2].AsInt(), consumableItems);

                        Client.EventMgr.SendEvent(EventEnum.Mercenary_End);
                    }
                }
            });
        }

        public void GetReward(Action<bool, List<RewardItemInfo>> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Mercenary",
                A = "GetReward",
                P = new JArray() { ID },
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        List<RewardItemInfo> consumableItems = new List<RewardItemInfo>();
                        // Parsed the same way as in EndWorking, but this reply carries no energy
                        // or extra integer.
                        JArray fuzeConsumable = pack.Msg[0].GetArray();
                        if (fuzeConsumable != null)
                        {
                            foreach (var pair in fuzeConsumable)
                            {
                                RewardItemInfo item = new RewardItemInfo(pair[0].AsInt(), pair[1].AsInt());
                                consumableItems.Add(item);
                            }
                        }

                        Client.Bag.ApplyItemAmount(pack.Msg[1].AsArray(), consumableItems);

                        StartTime = 0;
                        EndTime = 0;

                        onDone?.Invoke(pack.Success, consumableItems);

                        Client.EventMgr.SendEvent(EventEnum.Mercenary_End);
                    }
                }
            });
        }

        public void InitInfo()
        {
            NotifyMark.SetParentNotify(Client.Mercenary.NotifyMark);

            // Registers with the same arguments that ResetInfo uses to remove the update.
            Client.Timer.AddUpdateTimer(2, Update);
        }

        public void UpdateInfo(MercenaryInfo info)
        {
            // Info belonging to another slot ID is ignored.
            if (ID != info.ID) return;

            StartTime = info.StartTime;
            EndTime = info.EndTime;
            BattlePoint = info.BattlePoint;
            // Tips and the notify mark are left untouched; only the timing, battle point and team
            // are taken over.
            Team = info.Team;
        }

        void Update()
        {
            // On each tick the mark follows whether a reward is claimable right now.
            NotifyMark.ChangeNotify(CanGetReward);
        }

        public void ResetInfo()
        {
            NotifyMark.Reset();

            // Must match the arguments used in InitInfo for the update to be removed.
            Client.Timer.RemoveUpdateTimer(2, Update);
        }
    }
}
