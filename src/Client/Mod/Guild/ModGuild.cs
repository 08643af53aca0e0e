/*
 * Client-side guild module: it loads guild level, cross-server fight and fight reward tables from
 * SQLite in InitData, registers the guild push handlers, and clears both in ResetData. Most
 * request methods first run CheckOperationState. That method takes a flat list of state codes and
 * argument arrays, checks them in order, and returns the first one that fails. Only when it
 * returns OK is a pack queued on WsClient. The pack callbacks and the push handlers all read and
 * change the shared Client.Me.Guild, and the handlers forward what happened through EventMgr. The
 * three notify marks form a tree, linked in InitInfo, with NotifyMark as the parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Data.Sqlite;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 公会逻辑模块
    /// </summary>
    public class ModGuild : ClientModule
    {
        /// <summary>
        /// 公会通知
        /// </summary>
        public NotifyMark NotifyMark = new NotifyMark();

        /// <summary>
        /// 申请列表的更新提示
        /// </summary>
        public NotifyMark NewRequestMark = new NotifyMark();

        /// <summary>
        /// 公会跨服战通知
        /// </summary>
        public NotifyMark AcrossFightNotifyMark = new NotifyMark();

        /// <summary>
        /// 公会等级数据
        /// </summary>
        public SortedList<int, GuildLevelData> Levels = new SortedList<int, GuildLevelData>();

        /// <summary>
        /// 公会跨服奖励列表
        /// </summary>
        public List<GuildAcrossFightReward> FightRewards = new List<GuildAcrossFightReward>();

        /// <summary>
        /// 公会跨服战数据列表
        /// </summary>
        protected Dictionary<int, GuildAcrossFightData> FightDataList = new Dictionary<int, GuildAcrossFightData>();

        /// <summary>
        /// This is the number of rows loaded into Levels, not the largest key. It matches the top
        /// level only when levels run from 1 with no gaps: rows 1..10 give 10, but rows 1, 2 and 5
        /// would give 3.
        /// </summary>
        public int MaxLevel
        {
            get { return this.Levels.Count; }
        }

        public SystemFunc GetFunc()
        {
            // The Unlocked flag of the function returned by GetCreateFunc is what the
            // NeedCreateGuildFunc check reads.
            return Client.FuncMgr.GetFunc("Guild");
        }

        public SystemFunc GetCreateFunc()
        {
            return Client.FuncMgr.GetFunc("Guild.Create");
        }

        public int CreateGuildRequireLevel
        {
            // These misc values are read from Client.System on every access, not cached in this
            // module.
            get { return Client.System.GetMiscValue<int>("Guild.CreateRequireLevel"); }
        }

        public int CreateGuildGemCost
        {
            get { return Client.System.GetMiscValue<int>("Guild.CreateGemCost"); }
        }

        /// <summary>
        /// 今日个人贡献次数
        /// </summary>
        public int GetTodayDonateTime()
        {
            return Client.System.GetMiscValue<int>("Guild.DonateTime");
        }

        /// <summary>
        /// 跨服战开启的花费
        /// </summary>        
        public int OpenBattleCost
        {
            get { return Client.System.GetMiscValue<int>("Campaign.Guild.Cost"); }
        }

        /// <summary>
        /// 默认公会头像ID
        /// </summary>
        public int DefaultIconID
        {
            get { return Client.System.GetMiscValue<int>("Guild.DefaultIcon"); }
        }

        /// <summary>
        /// 离线判定的天数
        /// </summary>
        public int NotOnline {
            // This counts in days and is compared against whole days since the master's last login
            // in the MasterIsActive check.
            get { return Client.System.GetMiscValue<int>("Guild.NotOnline"); }
        }

        /// <summary>
        /// 获取跨服奖励列表
        /// </summary>
        public List<GuildAcrossFightReward> GetGuildAcrossFightRewardsByStage(GuildAcrossFightRewardStage stage)
        {
            // The filter runs on every call and returns a new list, so adding to or removing from
            // the result does not change FightRewards.
            return this.FightRewards.Where(item => item.Stage == stage).ToList();
        }

        public GuildOperationState GetCreateGuildState()
        {
            // Checks run in the listed order and the first failure is returned. A player who is
            // already in a guild and also below the required level gets AlreadyInGuild.
            return CheckOperationState(
                GuildOperationState.AlreadyInGuild, null,
                GuildOperationState.RequireLevel, new object[] { this.CreateGuildRequireLevel },
                GuildOperationState.NoGem, new object[] { CreateGuildGemCost },
                GuildOperationState.NeedCreateGuildFunc, null );
        }

        public GuildOperationState OpenBattleState
        {
            get
            {
                // NotInGuild must stay first. The later checks cast Client.Me.Guild from their
                // argument arrays and dereference it, and that value is null when the player has
                // no guild. RequireHigherDuty with Elder passes only when the player's duty value
                // is at least Elder's.
                return CheckOperationState(
                    GuildOperationState.NotInGuild, null,
                    GuildOperationState.NotMyGuild, new object[] { Client.Me.Guild },
                    GuildOperationState.NeedGuildInfo, new object[] { Client.Me.Guild },
                    GuildOperationState.RequireHigherDuty, new object[] { Client.Me.Guild, GuildDuty.Elder },
                    GuildOperationState.NeedPrestige, new object[] { Client.Me.Guild, OpenBattleCost } );
            }
        }

        /// <summary>
        /// 创建公会
        /// </summary>
        public void CreateGuild(string name, int iconID, string notice, Action<GuildOperationState> onDone = null)
        {
            // A failed local check reports its state straight away, and no pack is sent.
            GuildOperationState result = this.GetCreateGuildState();
            if (result != GuildOperationState.OK)
            {
                if (onDone != null) onDone(result);
                return;
            }

            // AddPack only queues the request. CallBack runs later, when the server's reply
            // arrives.
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Guild",
                A = "CreateGuild",
                P = new JArray() { name, iconID, notice },
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // The reply carries the new gem balance in Msg[0] and the new guild ID in
                        // Msg[1]. The rest of the local GuildInfo is filled from this method's own
                        // arguments.
                        Client.Me.Gem.SetAmount(pack.Msg[0].AsInt());
                        Client.Me.Guild = new GuildInfo();
                        Client.Me.Guild.ID = pack.Msg[1].AsString();
                        Client.Me.Guild.Name = name;
                        Client.Me.Guild.IconID = iconID;
                        Client.Me.Guild.Notice = notice;
                    }
                    // 0 is cast to the state on success and 1 on failure, so no detailed failure
                    // reason from the server reaches the caller.
                    if (onDone != null) onDone((GuildOperationState)(pack.Success ? 0 : 1));
                }
            });
        }

        /// <summary>
        /// 获取全部公会列表
        /// </summary>
        public void FindGuildList(Action<GuildOperationState, List<GuildInfo>> onDone = null)
        {
            // Browsing guilds is allowed only while the player belongs to no guild.
            GuildOperationState result = CheckOperationState(
                GuildOperationState.AlreadyInGuild, null );
            if (result != GuildOperationState.OK)
            {
                if (onDone != null) onDone(result, null);
                return;
            }

            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Guild",
                A = "FindGuildList",
                CallBack = pack =>
                {
                    // The list stays null when the request fails, so callers must check the state
                    // before using it.
                    List<GuildInfo> list = null;
                    if (pack.Success)
                    {
                        list = new List<GuildInfo>();
                        foreach (JToken item in pack.Msg[0].AsArray())
                        {
                            list.Add(new GuildInfo(item.AsObject()));
                        }
                    }
                    if (onDone != null) onDone((GuildOperationState)(pack.Success ? 0 : 1), list);
                }
            });
        }

        /// <summary>
        /// 搜索公会
        /// </summary>
        public void FindGuild(string guildID, Action<GuildOperationState, List<GuildInfo>> onDone = null)
        {
            // Same precondition and reply handling as FindGuildList, but guildID is sent as the
            // only parameter.
            GuildOperationState result = CheckOperationState(
                GuildOperationState.AlreadyInGuild, null );
            if (result != GuildOperationState.OK)
            {
                if (onDone != null) onDone(result, null);
                return;
            }

            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Guild",
                A = "FindGuild",
                P = new JArray() { guildID },
                CallBack = pack =>
                {
                    List<GuildInfo> list = null;
                    if (pack.Success)
                    {
                        list = new List<GuildInfo>();
                        foreach (JToken item in pack.Msg[0].AsArray())
                        {
                            list.Add(new GuildInfo(item.AsObject()));
                        }
                    }
                    if (onDone != null) onDone((GuildOperationState)(pack.Success ? 0 : 1), list);
                }
            });
        }

        /// <summary>
        /// 请求查询是否有新的入会申请
        /// </summary>
        public void QueryNewRequest(Action<bool> onDone = null)
        {
            // Outside a guild this reports true without contacting the server, and NewRequestMark
            // is left as it is.
            if (Client.Me.Guild == null)
            {
                if (onDone != null) onDone(true);
                return;
            }

            // onDone is handed to the pack as OnDone instead of being called from CallBack, which
            // only updates NewRequestMark.
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Guild",
                A = "IsNewRequest",
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        this.NewRequestMark.ChangeNotify(pack.Msg[0].AsBool());
                    }
                }
            });
        }

        /// <summary>
        /// 获取我目前的公会信息，返回信息中包含了新申请提示
        /// </summary>
        public void GetMyGuildInfo(Action<GuildOperationState> onDone = null)
        {
            // With no arguments the loop in CheckOperationState never runs (0 < -1 is false), so
            // this always yields OK and the request is always sent.
            GuildOperationState result = CheckOperationState();
            if (result != GuildOperationState.OK)
            {
                if (onDone != null) onDone(result);
                return;
            }

            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Guild",
                A = "GetMyGuildInfo",
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // A null first entry means the server reports no guild, so the local guild
                        // is dropped.
                        if (pack.Msg[0].IsNull)
                        {
                            if (Client.Me.Guild != null)
                                Client.Me.Guild = null;
                        }
                        else
                        {
                            // An existing GuildInfo is reused and re-initialised in place, so
                            // anything still holding that reference sees the refreshed data.
                            if (Client.Me.Guild == null) Client.Me.Guild = new GuildInfo();
                            Client.Me.Guild.Init(pack.Msg[0].AsObject());

                            // OptBool reads the new-request flag from the second entry of the
                            // reply.
                            this.NewRequestMark.ChangeNotify( pack.Msg[1].OptBool() );
                        }
                    }
                    if (onDone != null) onDone((GuildOperationState)(pack.Success ? 0 : 1));
                }
            });
        }

        /// <summary>
        /// Collects candidate guild icons from prop bag items, skills and talents. Null or invalid
        /// sprites are skipped.
        /// </summary>
        public List<SpriteData> GetAvailableIcons()
        {
            List<SpriteData> result = new List<SpriteData>();

            List<ItemData> list = Client.Item.GetItems(ItemClass.PropBag);
            foreach (ItemData item in list)
            {
                if (item.Icon.Content != null && item.Icon.Content.IsValid)
                {
                    result.Add(item.Icon.Content);
                }
            }

            foreach (SkillData item in Client.Skill.GetEnumerator())
            {
                if (item.Icon != null && item.Icon.IsValid)
                {
                    result.Add(item.Icon);
                }
            }

            foreach (TalentData item in Client.Talent.GetEnumerator())
            {
                if (item.Icon != null && item.Icon.IsValid)
                {
                    result.Add(item.Icon);
                }
            }

            // Distinct uses SpriteData's equality to drop icons that appear in more than one
            // source, keeping the first occurrence.
            result = result.Distinct().ToList();

            return result;
        }

        /// <summary>
        /// 请求公会排行榜
        /// </summary>
        public void GetLeaderBoard(Action<bool, List<GuildInfo>> onDone)
        {
            // No precondition is checked here, so the request is sent even when the player has no
            // guild.
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Guild",
                A = "GetLeaderBoard",
                CallBack = pack =>
                {
                    List<GuildInfo> list = null;
                    if (pack.Success)
                    {
                        list = new List<GuildInfo>();
                        foreach (JToken item in pack.Msg[0].AsArray())
                        {
                            list.Add(new GuildInfo(item.AsObject()));
                        }

                        // The player's own guild ranking is updated only when a second valid entry
                        // exists and the player currently has a guild.
                        if (pack.Msg.Count > 1 && pack.Msg[1].IsValid && Client.Me.Guild != null)
                        {
                            Client.Me.Guild.Ranking = pack.Msg[1].AsInt();
                        }
                    }
                    if (onDone != null) onDone(pack.Success, list);
                }
            });
        }

        /// <summary>
        /// Loads the three static tables and registers thirteen push handlers, the same set
        /// ResetData removes. Levels.Add and FightDataList.Add throw on a duplicate Level or Day,
        /// so calling this again without ResetData in between fails on the first row.
        /// </summary>
        public override void InitData(DbAccess db)
        {
            int level;            

            //初始化公会级别数据
            SqliteDataReader reader1 = db.ReadFullTable("GuildLevel");
            while (reader1.Read())
            {
                level = (int)reader1.GetValue("Level");
                this.Levels.Add(level, new GuildLevelData(reader1));
            }

            //初始化跨服战详细数据
            SqliteDataReader reader2 = db.ReadFullTable("GuildAcross");
            while (reader2.Read())
            {
                int day = (int)reader2.GetValue("Day");
                this.FightDataList.Add(day, new GuildAcrossFightData(reader2));      
            }     

            //初始化跨服战奖励表
            SqliteDataReader reader3 = db.ReadFullTable("GuildAcrossReward");
            while (reader3.Read())
            {
                this.FightRewards.Add(new GuildAcrossFightReward(reader3));
            }       

            WsClient.Ins.RegisterRPC("Guild.OnRequest", OnRequest);
            WsClient.Ins.RegisterRPC("Guild.OnAccept", OnAccept);
            WsClient.Ins.RegisterRPC("Guild.OnRefuse", OnRefuse);
            WsClient.Ins.RegisterRPC("Guild.OnMemberAccept", OnMemberAccept);
            WsClient.Ins.RegisterRPC("Guild.OnMemberEnter", OnMemberEnter);
            WsClient.Ins.RegisterRPC("Guild.OnMemberLeave", OnMemberLeave);
            WsClient.Ins.RegisterRPC("Guild.OnKickout", OnKickout);
            WsClient.Ins.RegisterRPC("Guild.OnMemberKickout", OnMemberKickout);
            WsClient.Ins.RegisterRPC("Guild.OnMasterChange", OnMasterChange);
            WsClient.Ins.RegisterRPC("Guild.OnDutyChange", OnDutyChange);
            WsClient.Ins.RegisterRPC("Guild.OnApplyMaster", OnApplyMaster);
            WsClient.Ins.RegisterRPC("Guild.OnGuildCampOpen", OnGuildCampOpen);
            WsClient.Ins.RegisterRPC("Guild.OnGuildBossOpen", OnGuildBossOpen);
        }

        /// <summary>
        /// Empties the static tables and unregisters every handler added in InitData, so InitData
        /// can run again afterwards.
        /// </summary>
        public override void ResetData()
        {
            this.Levels.Clear();
            this.FightDataList.Clear();
            this.FightRewards.Clear();

            WsClient.Ins.RemoveRPC("Guild.OnRequest");
            WsClient.Ins.RemoveRPC("Guild.OnAccept");
            WsClient.Ins.RemoveRPC("Guild.OnRefuse");
            WsClient.Ins.RemoveRPC("Guild.OnMemberAccept");
            WsClient.Ins.RemoveRPC("Guild.OnMemberEnter");
            WsClient.Ins.RemoveRPC("Guild.OnMemberLeave");
            WsClient.Ins.RemoveRPC("Guild.OnKickout");
            WsClient.Ins.RemoveRPC("Guild.OnMemberKickout");
            WsClient.Ins.RemoveRPC("Guild.OnMasterChange");
            WsClient.Ins.RemoveRPC("Guild.OnDutyChange");
            WsClient.Ins.RemoveRPC("Guild.OnApplyMaster");
            WsClient.Ins.RemoveRPC("Guild.OnGuildCampOpen");
            WsClient.Ins.RemoveRPC("Guild.OnGuildBossOpen");
        }

        public override void InitInfo(JObject json)
        {
            // Both child marks report to NotifyMark, so a new join request or a cross-server fight
            // notice also raises the top-level guild notice.
            this.NewRequestMark.SetParentNotify(this.NotifyMark);
            this.AcrossFightNotifyMark.SetParentNotify(this.NotifyMark);
        }

        public override void ResetInfo()
        {
            // Clears the state of all three marks. The parent links set in InitInfo are not
            // touched here.
            this.NewRequestMark.Reset();
            this.NotifyMark.Reset();
            this.AcrossFightNotifyMark.Reset();
        }

        /// <summary>
        /// Push for a join request. It is ignored outside a guild. Otherwise it raises the
        /// new-request mark and passes the requester's ID to listeners.
        /// </summary>
        private void OnRequest(JArray args)
        {
            if (Client.Me.Guild == null) return;

            string playerID = args[0].AsString();

            this.NewRequestMark.ChangeNotify( true );

            Client.EventMgr.SendEvent(EventEnum.Guild_OnRequest, playerID);
        }

        /// <summary>
        /// Push telling the player that their join request was accepted. It is ignored if a guild
        /// is already set, so a repeated push cannot replace it.
        /// </summary>
        private void OnAccept(JArray args)
        {
            if (Client.Me.Guild != null) return;  

            // Only the ID and name are known here, so the remaining GuildInfo fields stay at their
            // defaults until GetMyGuildInfo runs.
            Client.Me.Guild = new GuildInfo();
            Client.Me.Guild.ID = args[0].AsString();
            Client.Me.Guild.Name = args[1].AsString();
            
            // Joining a guild changes guild boss state and team campaign progress, so both are
            // requested again right away.
            Client.GuildBoss.GetState();
            Client.Campaign.GetTeamCampaignProgress();

            string masterName = args[2].AsString();

            Client.EventMgr.SendEvent(EventEnum.Guild_OnAccept, Client.Me.Guild.ID, Client.Me.Guild.Name, masterName);
        }

        /// <summary>
        /// There is no guild check here: a refusal arrives while the player is still outside any
        /// guild.
        /// </summary>
        private void OnRefuse(JArray args)
        {
            int reason = args[0].AsInt();
            string guildID = args[1].AsString();          // 公会编号
            string guildName = args[2].AsString();        // 公会名称
            Client.EventMgr.SendEvent(EventEnum.Guild_OnRefuse,
                reason,                           // 拒绝原因
                guildID,                          // 公会编号
                guildName);                       // 公会名称
        }

        /// <summary>
        /// Push that adds the accepted player to the local member list and links it back to the
        /// current guild. The event also carries the guild name from args[1].
        /// </summary>
        private void OnMemberAccept(JArray args)
        {
            if (Client.Me.Guild == null) return;

            GuildPlayer player = new GuildPlayer();
            player.InitInfo(args[0].AsObject());
            player.Guild = Client.Me.Guild;
            Client.Me.Guild.AddMember(player);

            string guildName = args[1].AsString();
            Client.EventMgr.SendEvent(EventEnum.Guild_OnMemberAccept, player.PlayerID, guildName);
        }

        /// <summary>
        /// Same member insertion as OnMemberAccept, but only the player ID is forwarded.
        /// </summary>
        private void OnMemberEnter(JArray args)
        {
            if (Client.Me.Guild == null) return;

            GuildPlayer player = new GuildPlayer();
            player.InitInfo(args[0].AsObject());
            player.Guild = Client.Me.Guild;
            Client.Me.Guild.AddMember(player);

            Client.EventMgr.SendEvent(EventEnum.Guild_OnMemberEnter, player.PlayerID);
        }

        /// <summary>
        /// The member is removed by ID. The name is read only so that listeners can show it.
        /// </summary>
        private void OnMemberLeave(JArray args)
        {
            if (Client.Me.Guild == null) return;

            string playerID = args[0].AsString();
            string playerName = args[1].AsString();
            Client.Me.Guild.RemoveMember(playerID);

            Client.EventMgr.SendEvent(EventEnum.Guild_OnMemberLeave, playerID, playerName);
        }

        private void OnKickout(JArray args)
        {
            if (Client.Me.Guild == null) return;

            string reason = args[0].AsString();        
            // The guild is captured before Client.Me.Guild is cleared, so the event can still
            // report its ID and name.
            GuildInfo guild = Client.Me.Guild;      
            Client.Me.Guild = null;            
            Client.EventMgr.SendEvent(EventEnum.Guild_OnKickout, guild.ID, guild.Name, reason);
        }

        /// <summary>
        /// Push for another member being kicked. That member leaves the local list, and the reason
        /// string is forwarded unchanged.
        /// </summary>
        private void OnMemberKickout(JArray args)
        {
            if (Client.Me.Guild == null) return;

            string playerID = args[0].AsString();
            string playerName = args[1].AsString();
            string reason = args[2].AsString();
            Client.Me.Guild.RemoveMember(playerID);
            Client.EventMgr.SendEvent(EventEnum.Guild_OnMemberKickout, playerID, playerName, reason);
        }

        /// <summary>
        /// Sets the new master to Master and the other given player to Elder. Members not found
        /// locally are skipped, but the event is still sent.
        /// </summary>
        private void OnMasterChange(JArray args)
        {
            if (Client.Me.Guild == null) return;

            string masterID = args[0].AsString();
            string masterName = args[1].AsString();
            string elderID = args[2].AsString();
            string elderName = args[3].AsString();

            GuildPlayer guildPlayer = Client.Me.Guild.GetMember(masterID);
            if (guildPlayer != null)
            {
                guildPlayer.Duty = GuildDuty.Master;
            }

            guildPlayer = Client.Me.Guild.GetMember(elderID);
            if (guildPlayer != null)
            {
                guildPlayer.Duty = GuildDuty.Elder;
            }

            Client.EventMgr.SendEvent(EventEnum.Guild_OnMasterChange, masterID, masterName, elderID, elderName);
        }

        /// <summary>
        /// Push for a master transfer started by a member.
        /// </summary>
        private void OnApplyMaster(JArray args)
        {
            if (Client.Me.Guild == null) return;

            string initiatorID = args[0].AsString();
            string initiatorName = args[1].AsString();
            string masterID = args[2].AsString();
            string targetName = args[3].AsString();

            // The current master must be demoted before masterID is promoted. In the reverse
            // order, GetMaster could find the new master and demote it.
            GuildPlayer guildPlayer = Client.Me.Guild.GetMaster();
            if (guildPlayer != null)
            {
                guildPlayer.Duty = GuildDuty.Member;
            }

            guildPlayer = Client.Me.Guild.GetMember(masterID);
            if (guildPlayer != null)
            {
                guildPlayer.Duty = GuildDuty.Master;
            }

            Client.EventMgr.SendEvent(EventEnum.Guild_OnApplyMaster, initiatorID, initiatorName, masterID, targetName);
        }

        /// <summary>
        /// Push for a duty change. Only the new duty is applied locally; the old duty and the
        /// changer's name are just forwarded.
        /// </summary>
        private void OnDutyChange(JArray args)
        {
            if (Client.Me.Guild == null) return;

            string playerID = args[0].AsString();
            string playerName = args[1].AsString();
            GuildDuty oldDuty = args[2].AsEnum<GuildDuty>();
            GuildDuty newDuty = args[3].AsEnum<GuildDuty>();
            string changerName = args[4].AsString();

            GuildPlayer guildPlayer = Client.Me.Guild.GetMember(playerID);
            if (guildPlayer != null)
            {
                guildPlayer.Duty = newDuty;
            }

            Client.EventMgr.SendEvent(EventEnum.Guild_OnDutyChange, playerID, playerName, oldDuty, newDuty, changerName);
        }

        /// <summary>
        /// Pushes for the guild camp and the guild boss opening. They are ignored outside a guild
        /// and only forward the opener's name, plus the boss ID for the boss push.
        /// </summary>
        private void OnGuildCampOpen(JArray args)
        {
            if (Client.Me.Guild == null) return;

            string masterName = args[0].AsString();

            Client.EventMgr.SendEvent(EventEnum.Guild_OnGuildCampOpen, masterName);
        }

        private void OnGuildBossOpen(JArray args)
        {
            if (Client.Me.Guild == null) return;

            string masterName = args[0].AsString();
            int bossID = args[1].AsInt();

            Client.EventMgr.SendEvent(EventEnum.Guild_OnGuildBossOpen, masterName, bossID);
        }

        /// <summary>
        /// 获得今天公会跨服战详细数据
        /// </summary>        
        public GuildAcrossFightData GetTodayFightData(int day)
        {
            // Returns null both when no fight data was loaded and when the given day has no row.
            if (FightDataList.Count == 0)
                return null;

            //查询所属的ID的数据
            GuildAcrossFightData data = null;
            FightDataList.TryGetValue(day, out data);

            return data;
        }

        /// <summary>
        /// checkList is read as pairs: a GuildOperationState, then null or an object[] of
        /// arguments. A trailing odd element is ignored because the loop stops at Length - 1. For
        /// example, (RequireLevel, {10}, NoGem, {50}) for a level-12 player with 30 gems passes the
        /// first check and returns NoGem.
        /// </summary>
        internal static GuildOperationState CheckOperationState(params object[] checkList)
        {
            for (int i = 0; i < checkList.Length - 1; i += 2)
            {
                // Pairs whose first element is not a state code are skipped silently and do not
                // fail the check.
                if (!(checkList[i] is GuildOperationState))
                    continue;

                // A second element that is neither null nor object[] also skips the pair. States
                // that read args need a real array, while AlreadyInGuild and NotInGuild accept
                // null.
                if (checkList[i + 1] != null && !(checkList[i + 1] is object[]))
                    continue;

                GuildOperationState operation = (GuildOperationState)checkList[i];
                object[] args = checkList[i + 1] as object[];

                switch (operation)
                {
                    case GuildOperationState.RequireLevel:
                        // Fails when the current level is below the required level: level 9
                        // against 10 fails, level 10 passes.
                        if ( Client.Me.Level.Level.Value < (int)args[0] )
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.NoGem:
                        // The gem amount is cast to int before the comparison, so a balance of
                        // exactly the cost passes.
                        if ( (int)Client.Me.Gem.Amount < (int)args[0] )
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.AlreadyInGuild:
                        if (Client.Me.Guild != null)
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.NotInGuild:
                        if (Client.Me.Guild == null)
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.NeedGuildInfo:
                        // A null member list means the detailed guild info has not been fetched
                        // yet.
                        if ((args[0] as GuildInfo).Members == null)
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.NotMyGuild:
                        if (!(args[0] as GuildInfo).IsMyGuild)
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.RequireHigherDuty:
                        // Duties are compared by numeric value, so the check passes when the
                        // player's duty is equal to or above the required one.
                        if ((int)(args[0] as GuildInfo).MyDuty < (int)args[1])
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.DutyTooHigh:
                        // The mirror of RequireHigherDuty: it fails when the player's duty is
                        // above the given limit.
                        if ((int)(args[0] as GuildInfo).MyDuty > (int)args[1])
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.AlreadyGotReward:
                        if ((args[0] as GuildInfo).TodayGetGuildReward)
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.AlreadyRequestJoin:
                        if ((args[0] as GuildInfo).AlreadyRequestJoin)
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.NotGuildMember:
                        // Fails when the player has no guild or when the numeric value of their
                        // duty is below 1.
                        if ((args[0] as GuildPlayer).Guild == null || (int)(args[0] as GuildPlayer).Duty < 1)
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.ThisIsMe:
                        if ((args[0] as GuildPlayer).PlayerID == Client.Me.PlayerID)
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.RequestIsDealt:
                        if ((args[0] as GuildRequestJoin).IsDealt)
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.NoHigherDuty:                        
                    case GuildOperationState.NoLowerDuty:                        
                        // Both states share one test. args[0] must be a boxed GuildDuty, and None
                        // means no further duty exists in that direction.
                        if ((GuildDuty)args[0] == GuildDuty.None)
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.HasOtherMember:
                        // Fails while anyone besides one person remains, i.e. when CurrentMembers
                        // is 2 or more.
                        if ((args[0] as GuildInfo).CurrentMembers > 1)
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.NeedPrestige:
                        if ((args[0] as GuildInfo).Prestige < (int)args[1])
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.AlreadyMaster:
                        if ((args[0] as GuildInfo).MyDuty == GuildDuty.Master)
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.MasterIsActive:
                        // GetMaster must return a member here, because its login time is read
                        // without a null check.
                        GuildPlayer guildPlayer = (args[0] as GuildInfo).GetMaster();
                        // Seconds since the master's last login become whole days, with the rest
                        // truncated. With 3 days 23 hours and a threshold of 4, 3 < 4, so the
                        // master still counts as active.
                        if (TimeSpan.FromSeconds(guildPlayer.LoginTimeBefore).Days < Client.Guild.NotOnline)
                        {
                            return operation;
                        }
                        break;
                    case GuildOperationState.NeedCreateGuildFunc:
                        // Reads the unlock flag of the create-guild function, which is held by
                        // FuncMgr.
                        if (!Client.Guild.GetCreateFunc().Unlocked)
                        {
                            return operation;
                        }
                        break;
                }
            }

            // Reached when every valid pair passes, or when no pairs are given.
            return GuildOperationState.OK;
        }
    }
}
