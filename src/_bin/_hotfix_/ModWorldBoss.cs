/*
 * Holds the world boss mode's client-side tables and per-field state. The tables are built from
 * four database tables, and server pushes keep the state current. InitData must run first: it
 * fills bosses, fields, buffs and rewards, then links the fields into a chain ordered by open
 * time, which GetCurrentField walks. Server RPCs are routed by field ID to the matching
 * WorldBossInfo. Team reads and writes go through request packs whose callbacks keep one shared
 * Team. ResetData drops the tables and RPC registrations, while ResetInfo clears only the team and
 * per-field runtime state.
 */
using System;
using System.Collections.Generic;
using LuaStack = System.Collections.Generic.Stack<object[]>;
using System.Data;
using Mono.Data.Sqlite;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using XLua;

namespace GameClient
{
    public class ModWorldBoss : ModBoss
    {
        /// <summary>
        /// Head of the field chain sorted by open time; set only by ResolveFieldTimeLine and null
        /// until fields are loaded or after ResetData.
        /// </summary>
        public WorldBossInfo FirstField;
        protected WorldBossInfo currentField;
        /// <summary>
        /// Keyed by boss ID; a duplicate ID in the table makes Dictionary.Add throw during
        /// InitData.
        /// </summary>
        protected Dictionary<int, WorldBossData> bossList = new Dictionary<int, WorldBossData>();
        /// <summary>
        /// Keyed by field ID, which is also the first argument of every world boss RPC.
        /// </summary>
        protected Dictionary<int, WorldBossInfo> fieldList = new Dictionary<int, WorldBossInfo>();

        public override SystemFunc GetFunc()
        {
            return Client.FuncMgr.GetFunc("WorldBoss");
        }

        public SystemFunc GetAutoReviveFunc()
        {
            return Client.FuncMgr.GetFunc("WorldBoss.AutoRevive");
        }

        public override int HeroReviveCD
        {
            get { return Client.System.GetMiscValue<int>("WorldBoss.HeroReviveCD"); }
        }

        public override int HeroGodTime
        {
            get { return Client.System.GetMiscValue<int>("WorldBoss.HeroGodTime"); }
        }

        public override int TeamReviveCD
        {
            get { return Client.System.GetMiscValue<int>("WorldBoss.TeamReviveCD"); }
        }

        public override int BossFaintTime
        {
            get { return Client.System.GetMiscValue<int>("WorldBoss.BossFaintTime"); }
        }

        public int RewardLevelLimit
        {
            get { return Client.System.GetMiscValue<int>("WorldBoss.RewardLevelLimit"); }
        }

        public override string MatchRule
        {
            get { return "WorldBoss"; }
        }

        public WorldBossData GetBoss(int id)
        {
            WorldBossData data;
            bossList.TryGetValue(id, out data);
            return data;
        }

        public WorldBossInfo this[int id]
        {
            get
            {
                WorldBossInfo field;
                fieldList.TryGetValue(id, out field);
                return field;
            }
        }

        public WorldBossInfo GetCurrentField()
        {
            // Walks the chain in open-time order and returns the first field not yet closed; e.g.
            // with close times 100 and 200, a time of 150 gives the second field.
            WorldBossInfo current = FirstField;
            int time = Client.System.TicksSiceWeek;
            while (current != null)
            {
                if (time < current.CloseTime)
                    return current;
                current = current.NextField;
            }
            // Past the last close time the search wraps to the first field, so it never returns
            // null once fields exist.
            return FirstField;
        }

        public override void GetTeam(Action<bool> onDone = null)
        {
            // A cached team answers at once with success and sends no request.
            if (Team != null)
            {
                if (onDone != null)
                    onDone(true);
                return;
            }
            WsClient.Ins.AddPack(new PackItem
            {
                M = "WorldBoss",
                A = "GetTeam",
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // The team may have been created by another response while this request
                        // was in flight, so it is reset rather than replaced.
                        if (Team == null)
                        {
                            Team = new TeamInfo();
                            Team.HerosLimit = 0;
                            Team.AutoArrange = false;
                        }
                        else
                        {
                            Team.Reset();
                        }
                        // The hero list is read from the first element of the reply.
                        Team.LoadHero(pack.Msg[0].AsArray());
                    }
                },
            }, false);
        }

        public override void SetTeam(TeamInfo team, Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "WorldBoss",
                A = "SetTeam",
                P = new JArray { new JArray(team.GetIDList()) },
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        if (Team == null)
                        {
                            Team = new TeamInfo();
                            Team.HerosLimit = 0;
                            Team.AutoArrange = false;
                        }
                        // Only on success is the edited team copied into the shared Team, which is
                        // created if absent.
                        team.ApplyTo(Team);
                    }
                },
            }, false);
        }

        public override void InitData(DbAccess db)
        {
            // Boss
            var reader = db.ReadFullTable("WorldBoss");
            // Bosses are loaded first because the reward pass looks each one up by ID.
            while (reader.Read())
            {
                var boss = new WorldBossData(reader);
                bossList.Add(boss.Boss.ID, boss);
            }

            // Field
            reader = db.ReadFullTable("WorldBossField");
            while (reader.Read())
            {
                var field = new WorldBossInfo(reader);
                fieldList.Add(field.ID, field);
            }

            // Buffs
            reader = db.ReadFullTable("WorldBossBuff");
            while (reader.Read())
            {
                int id = (int)reader.GetValue("ID");
                // Buff rows configure an item object that already exists under the same ID, then
                // register it.
                var buff = Client.Item[id] as BossBuff;
                buff.InitData(reader);
                buffList.Add(buff.ID, buff);
            }

            // Rewards
            reader = db.ReadFullTable("WorldBossReward");
            while (reader.Read())
            {
                int bossid = (int)reader.GetValue("ID");
                var boss = GetBoss(bossid);
                // A reward row whose ID has no loaded boss gives a null boss here.
                boss.AddReward(reader);
            }

            // Runs after all fields are in fieldList so the chain covers every field.
            ResolveFieldTimeLine();

            // 事件
            WsClient.Ins.RegisterRPC("WorldBoss.OnDamage", OnDamageChange);
            WsClient.Ins.RegisterRPC("WorldBoss.OnRankingChange", OnRankingChange);
            WsClient.Ins.RegisterRPC("WorldBoss.OnLeaderChange", OnLeaderChange);
        }

        public override void ResetData()
        {
            bossList.Clear();
            fieldList.Clear();
            buffList.Clear();
            FirstField = null;
            currentField = null;

            WsClient.Ins.RemoveRPC("WorldBoss.OnDamage");
            WsClient.Ins.RemoveRPC("WorldBoss.OnRankingChange");
            WsClient.Ins.RemoveRPC("WorldBoss.OnLeaderChange");
        }

        /// <summary>
        /// Unlike ResetData, keeps the loaded tables and chain and only clears team and per-field
        /// runtime state.
        /// </summary>
        public override void ResetInfo()
        {
            Team = null;
            currentField = null;
            foreach (var field in fieldList.Values)
            {
                field.ResetInfo();
            }
        }

        private void ResolveFieldTimeLine()
        {
            List<WorldBossInfo> sorted = new List<WorldBossInfo>(fieldList.Values);
            sorted.Sort((lhs, rhs) =>
            {
                // Orders ascending by OpenTime, so FirstField is the earliest field.
                return (int)(lhs.OpenTime - rhs.OpenTime);
            });
            // Links neighbours both ways; e.g. three sorted fields A, B, C give A→B→C forward and
            // C→B→A back.
            for (int i = 0; i < sorted.Count - 1; ++i)
            {
                sorted[i].NextField = sorted[i + 1];
                sorted[i + 1].PrevField = sorted[i];
            }
            if (sorted.Count > 0)
            {
                FirstField = sorted[0];
                sorted[0].PrevField = null;
                // Clears stale links on the ends so the chain terminates in both directions.
                sorted[sorted.Count - 1].NextField = null;
            }
        }

        private void OnDamageChange(JArray args)
        {
            // Pushes for field IDs not in fieldList are ignored.
            int id = args[0].AsInt();
            WorldBossInfo field = this[id];
            if (field != null)
            {
                field.OnDamageChange(args);
            }
        }

        private void OnRankingChange(JArray args)
        {
            int id = args[0].AsInt();
            WorldBossInfo field = this[id];
            if (field != null)
            {
                field.OnRankingChange(args);
            }
        }

        private void OnLeaderChange(JArray args)
        {
            int id = args[0].AsInt();
            WorldBossInfo field = this[id];
            if (field != null)
            {
                field.OnLeaderChange(args);
            }
        }
    }
}
