/*
 * Client side of the guild boss mode. InitData loads boss definitions and their rewards from the
 * local database. Server replies then fill the per-player state: past damage per boss, when a boss
 * can next be bought, the open field and the team. Refresh makes sure the team is loaded before
 * asking for the boss state, and BuyBossField runs the guild permission check locally before
 * sending anything. A damage RPC registered in InitData and a timer added in InitInfo keep the
 * open field and its red-dot notice current. ResetData and ResetInfo undo those two registrations
 * and clear the state they fed.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using XLua;
using XPlugin;
using XPlugin.Data;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using XPlugin.Security;

namespace GameClient {
    [Hotfix]
    public class ModGuildBoss : ModBoss {
        protected GuildBossInfo currentField;
        protected Dictionary<int, GuildBossData> bossList = new Dictionary<int, GuildBossData>();
        protected Dictionary<int, long> bossHistoryList = new Dictionary<int, long>();

        /// <summary>
        /// Server timestamp from GetState's second message value, compared against
        /// Client.System.NowTimeStamp.
        /// </summary>
        [NonSerialized] public long NextCanOpenTime;
        public NotifyMark NotifyMark = new NotifyMark();
        public long TimeBeforeBuy {
            get {
                // Remaining cooldown clamped at zero: with NextCanOpenTime 1000 and now 940 it
                // gives 60, and with now 1010 it gives 0.
                var time = NextCanOpenTime - Client.System.NowTimeStamp;
                if (time > 0) return time;
                return 0;
            }
        }

        public bool NeedPrestige {
            // True only when the cost strictly exceeds prestige; a cost of 500 with prestige 500
            // gives false.
            get { return (BuyBossCost > Client.Me.Guild.Prestige); }
        }
        public int BuyBossCost {
            get { return Client.System.GetMiscValue<int>("GuildBoss.ResetCost"); }
        }
        public override SystemFunc GetFunc() {
            return Client.FuncMgr.GetFunc("GuildBoss");
        }
        // 战士死亡到复活时间
        public override int HeroReviveCD {
            get {
                return Client.System.GetMiscValue<int>("GuildBoss.HeroReviveCD");
            }
        }
        // 复活无敌时间
        public override int HeroGodTime {
            get {
                return Client.System.GetMiscValue<int>("GuildBoss.HeroGodTime");
            }
        }
        // 整队死亡到复活时间
        public override int TeamReviveCD {
            get {
                return Client.System.GetMiscValue<int>("GuildBoss.TeamReviveCD");
            }
        }
        // boss攻击击晕战士的失效时间
        public override int BossFaintTime {
            get {
                return Client.System.GetMiscValue<int>("GuildBoss.BossFaintTime");
            }
        }

        public override string MatchRule {
            get {
                // The player's guild ID is the match key, so members of one guild share a boss;
                // there is no key without a guild.
                if (Client.Me.Guild != null) return Client.Me.Guild.ID;
                return null;
            }
        }

        public GuildOperationState BuyBossState {
            get {
                // Passes pairs of a failure state and its argument array covering guild
                // membership, guild info, Elder duty and enough prestige for BuyBossCost; callers
                // treat any result other than OK as a refusal.
                return ModGuild.CheckOperationState(
                    GuildOperationState.NotInGuild, null,
                    GuildOperationState.NotMyGuild, new object[] { Client.Me.Guild },
                    GuildOperationState.NeedGuildInfo, new object[] { Client.Me.Guild },
                    GuildOperationState.RequireHigherDuty, new object[] { Client.Me.Guild, GuildDuty.Elder },
                    GuildOperationState.NeedPrestige, new object[] { Client.Me.Guild, BuyBossCost });
            }
        }
        public bool CanBuyBoss {
            get {
                // Buying is blocked while a field is open, while the cooldown is running, or when
                // the permission check fails.
                if ((currentField != null && currentField.IsOpening) || TimeBeforeBuy > 0 || BuyBossState != GuildOperationState.OK) return false;
                return true;
            }
        }
        public GuildBossData GetBoss(int id) {
            GuildBossData ret;
            bossList.TryGetValue(id, out ret);
            return ret;
        }
        public GuildBossInfo GetCurrentField() {
            return currentField;
        }
        public List<GuildBossData> GetGuildBossDataList() {
            return new List<GuildBossData>(bossList.Values);
        }
        public long GetBossHistoryDamage(int id) {
            var v = 0L;
            // A boss with no recorded damage reports 0.
            if (bossHistoryList.TryGetValue(id, out v)) return v;
            return 0;
        }
        public void Refresh(Action<bool> onDone = null) {
            // Without a guild there is nothing to fetch, so the call counts as a success.
            if (Client.Me.Guild == null) {
                if (onDone != null) onDone(true);
                return;
            }
            // Checks the team on the global Client.GuildBoss instance; if loading the team fails,
            // onDone gets false and the state is not requested.
            if (Client.GuildBoss.Team == null) {
                Client.GuildBoss.GetTeam((ret) => {
                    if (ret) GetState(onDone);
                    else if (onDone != null) onDone(false);
                });
            } else {
                GetState(onDone);
            }
        }
        public void GetState(Action<bool> onDone = null) {
            if (Client.Me.Guild == null) {
                if (onDone != null) onDone(true);
                return;
            }
            WsClient.Ins.AddPack(new PackItem() {
                M = "GuildBoss",
                A = "GetBossState",
                OnDone = onDone,
                CallBack = (pack) => {
                    if (pack.Success) {
                        // The history is rebuilt from scratch on each reply; Msg[0] is an object
                        // whose property names are boss IDs parsed as int and whose values are
                        // damage totals.
                        bossHistoryList.Clear();
                        foreach (var item in pack.Msg[0].OptObject()) {
                            bossHistoryList.Add(int.Parse(item.Name), item.AsLong());
                        }

                        NextCanOpenTime = pack.Msg[1].AsLong();

                        // Msg[2] holds the open boss ID or null, and Msg[3] its close time; a
                        // non-null ID turns the red dot on and a null one clears the field and the
                        // dot.
                        if (!pack.Msg[2].IsNull) {
                            GuildBossData data = null;
                            if (bossList.TryGetValue(pack.Msg[2].AsInt(), out data)) {
                                // The field is built from the static boss definition; only
                                // CloseTime comes from this reply, unlike BuyBossField, which also
                                // sets OpenTime.
                                currentField = new GuildBossInfo(data);
                                currentField.CloseTime = pack.Msg[3].AsLong();
                            }
                            NotifyMark.ChangeNotify(true); //开战显示红点
                        } else {
                            currentField = null;
                            NotifyMark.ChangeNotify(false); //未开战不显示红点
                        }
                    }
                },
            }, false);
        }
        public override void GetTeam(Action<bool> onDone = null) {
            // A cached team short-circuits the request, so the server is asked only once until
            // ResetInfo nulls Team.
            if (Team != null) {
                if (onDone != null) onDone(true);
                return;
            }
            WsClient.Ins.AddPack(new PackItem() {
                M = "GuildBoss",
                A = "GetTeam",
                OnDone = onDone,
                CallBack = (pack) => {
                    if (pack.Success) {
                        // The first load creates the team with HerosLimit 0 and AutoArrange off;
                        // later loads Reset it so LoadHero replaces the heroes instead of adding
                        // to them.
                        if (Team == null) {
                            Team = new TeamInfo();
                            Team.HerosLimit = 0;
                            Team.AutoArrange = false;
                        } else {
                            Team.Reset();
                        }
                        Team.LoadHero(pack.Msg[0].AsArray());
                    }
                },
            }, false);
        }
        public override void SetTeam(TeamInfo team, Action<bool> onDone = null) {
            // The hero ID list is sent as one nested array parameter; the local Team is updated
            // only after the server accepts it, by copying the passed team through ApplyTo, so the
            // caller's object stays separate.
            WsClient.Ins.AddPack(new PackItem() {
                M = "GuildBoss",
                A = "SetTeam",
                P = new JArray() { new JArray(team.GetIDList()) },
                OnDone = onDone,
                CallBack = (pack) => {
                    if (pack.Success) {
                        if (Team == null) {
                            Team = new TeamInfo();
                            Team.HerosLimit = 0;
                            Team.AutoArrange = false;
                        }
                        team.ApplyTo(Team);
                    }
                },
            }, false);
        }

        public void BuyBossField(int bossID, Action<GuildOperationState> onDone = null) {
            var state = BuyBossState;
            // A failed local check is reported straight to onDone without a server round trip.
            if (state != GuildOperationState.OK) {
                if (onDone != null) onDone(state);
                return;
            }
            WsClient.Ins.AddPack(new PackItem() {
                M = "GuildBoss",
                A = "BuyBossField",
                P = new JArray() { bossID },
                CallBack = (pack) => {
                    // On success Msg[0] and Msg[1] are the field's open and close times and Msg[2]
                    // the guild's prestige after paying.
                    if (pack.Success) {
                        GuildBossData data = null;
                        if (bossList.TryGetValue(bossID, out data)) {
                            currentField = new GuildBossInfo(data);
                            currentField.OpenTime = pack.Msg[0].AsLong();
                            currentField.CloseTime = pack.Msg[1].AsLong();
                        }
                        Client.Me.Guild.Prestige = pack.Msg[2].AsInt();
                    }
                    // Any server failure is reported as FAIL, whatever the cause.
                    if (onDone != null) onDone(pack.Success ? GuildOperationState.OK : GuildOperationState.FAIL);
                },
            }, false);
        }
        public void GetLeaderBoard(Action<bool, List<IPlayerLeader>> onDone) {
            WsClient.Ins.AddPack(new PackItem() {
                M = "GuildBoss",
                A = "GetLeaderBoard",
                CallBack = (pack) => {
                    // On failure the callback still gets an empty list together with false.
                    var ret = new List<IPlayerLeader>();
                    if (pack.Success) {
                        foreach (var item in pack.Msg[0].AsArray()) {
                            var info = new GuildBossLeaderInfo();
                            info.InitInfo(item.AsObject());
                            ret.Add(info);
                        }
                    }
                    if (onDone != null) onDone(pack.Success, ret);
                }
            }, false);
        }

        public override void InitData(DbAccess db) {
            // Bosses are keyed by Boss.ID; reward rows are then attached by their ID column, so
            // this table has to be read before GuildBossReward.
            var reader = db.ReadFullTable("GuildBoss");
            while (reader.Read()) {
                var info = new GuildBossData(reader);
                bossList.Add(info.Boss.ID, info);
            }
            reader = db.ReadFullTable("GuildBossReward");
            while (reader.Read()) {
                var ID = (int)reader.GetValue("ID");
                var info = GetBoss(ID);
                info.AddReward(reader);
            }

            // Damage pushes arrive through this RPC for as long as the data is loaded; ResetData
            // removes it.
            WsClient.Ins.RegisterRPC("GuildBoss.OnDamage", OnDamageChange);
        }

        public override void ResetData() {
            // Clears the static definitions and the RPC set up in InitData; per-player state is
            // cleared separately in ResetInfo.
            bossList.Clear();
            currentField = null;
            WsClient.Ins.RemoveRPC("GuildBoss.OnDamage");
        }
        public override void InitInfo(JObject json) {
            NotifyMark.SetParentNotify(Client.Guild.NotifyMark);
            // Polls the red dot periodically so it turns off once the open field stops opening,
            // even without a new server reply.
            Client.Timer.AddUpdateTimer(2f, CheckRedPoint);
        }

        public override void ResetInfo() {
            Team = null;
            currentField = null;
            NotifyMark.Reset();
            // Removed with the same arguments it was added with in InitInfo.
            Client.Timer.RemoveUpdateTimer(2f, CheckRedPoint);
        }

        private void OnDamageChange(JArray args) {
            // Damage pushes that arrive while no field is set are dropped.
            if (currentField != null) {
                currentField.OnDamageChange(args);
            }
        }

        private void CheckRedPoint() {
            // Shows the red dot only while a field exists and IsOpening is true, overriding
            // whatever GetState last set.
            NotifyMark.ChangeNotify(currentField != null && currentField.IsOpening);
        }
    }
}
