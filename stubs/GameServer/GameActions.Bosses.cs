// Stand-in for the game's servers: the boss actions (world boss, guild boss): teams, the shared rooms, damage and rankings.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        // Root "BossRooms": {"WorldBoss:<fieldID>" | "GuildBoss:<guildID>": {TotalDamage, Time (world: the last damage's), InRoom: [playerID],
        //   Players: {playerID: {TotalDamage, DeadTime, PlayedTimes, GemRevive}}}}
        // Player "WorldBoss"/"GuildBoss": {Team}; Misc <mode>.TeamReviveGemCost_a, <mode>.TeamReviveGemCost_b
        private static void AddBosses(ServerState state, Dictionary<string, Func<Session, JsonArray, JsonArray>> map)
        {
            foreach (string mode in new[] { "WorldBoss", "GuildBoss" })
            {
                string m = mode;
                bool world = m == "WorldBoss";
                // the room a request is about: the world boss field given first, or the player's guild
                Func<Session, JsonArray, JsonObject> room = (s, p) => BossRoom(state, m, world ? p[0].ToString() : GuildOf(s));

                // Msg = [team]
                map[m + ".GetTeam"] = (s, p) => new JsonArray(Arr(Obj(Me(s), m), "Team").DeepClone());
                // P = [team]
                map[m + ".SetTeam"] = (s, p) =>
                {
                    Obj(Me(s), m)["Team"] = p[0]?.DeepClone();
                    return new JsonArray();
                };
                // world: P = [id]; Msg = [totalDamage, leaderUpdated, my]; guild: Msg = [{BossID, StartTime, EndTime, TotalDamage}, leaderUpdated, my]
                map[m + ".Enter"] = (s, p) =>
                {
                    var r = room(s, p);
                    JsonNode head = (long)r["TotalDamage"];
                    if (!world)
                    {
                        var boss = Obj(Guild(state, s), "Boss");
                        if (ServerState.Now >= ((long?)boss["EndTime"] ?? 0L))
                            throw new ActionError("公会BOSS尚未开启");
                        head = new JsonObject { ["BossID"] = boss["ID"]?.DeepClone(), ["StartTime"] = boss["StartTime"]?.DeepClone(), ["EndTime"] = boss["EndTime"]?.DeepClone(), ["TotalDamage"] = (long)r["TotalDamage"] };
                    }
                    var my = BossMe(r, s).DeepClone().AsObject();
                    my["Ranking"] = BossRanking(r, s.UserID.ToString());
                    return new JsonArray(head, Obj(r, "Players").Count, my);
                };
                map[m + ".Leave"] = (s, p) => new JsonArray();
                // world: P = [id, [buffID, ...]]; guild: P = [[buffID, ...]]; Msg = [[[itemID, amount], ...]]
                map[m + ".Start"] = (s, p) =>
                {
                    var r = room(s, p);
                    var me = BossMe(r, s);
                    me["PlayedTimes"] = (int)me["PlayedTimes"] + 1;
                    var bag = Obj(Me(s), "Bag");
                    var changed = new JsonArray();
                    foreach (var id in p[world ? 1 : 0]?.AsArray() ?? new JsonArray())
                    {
                        int left = Math.Max(0, ((int?)bag[id.ToString()] ?? 0) - 1);
                        bag[id.ToString()] = left;
                        changed.Add(new JsonArray((int)id, left));
                    }
                    return new JsonArray(changed);
                };
                // world: P = [id, heroID]; Msg = [[{PlayerID, PlayerName, HeroInfo, Team}, ...]] the others in the room
                map[m + ".EnterRoom"] = (s, p) =>
                {
                    var r = room(s, p);
                    string me = s.UserID.ToString();
                    var inRoom = Arr(r, "InRoom");
                    var others = new JsonArray();
                    foreach (var id in inRoom.Select(x => x.ToString()).ToList())
                    {
                        if (id == me || state.Players[id] == null)
                            continue;
                        others.Add(BossRoomPlayer(state, m, id));
                        state.Push(int.Parse(id), m + ".OnPlayerEnter", BossRpc(world, p, BossRoomPlayer(state, m, me)));
                    }
                    if (!inRoom.Any(x => x.ToString() == me))
                        inRoom.Add(me);
                    return new JsonArray(others);
                };
                map[m + ".LeaveRoom"] = (s, p) =>
                {
                    var inRoom = Arr(room(s, p), "InRoom");
                    string me = s.UserID.ToString();
                    foreach (var node in inRoom.Where(x => x.ToString() == me).ToList())
                        inRoom.Remove(node);
                    foreach (var id in inRoom)
                        state.Push(int.Parse(id.ToString()), m + ".OnPlayerLeave", world ? new JsonArray((int)p[0], me) : new JsonArray(me));
                    return new JsonArray();
                };
                // P = [id, damage]; Msg = [totalDamage]
                map[m + ".ReportDamage"] = (s, p) =>
                {
                    var r = room(s, p);
                    long total = BossAddDamage(state, m, p, r, s, (long)p[1]);
                    foreach (var id in Arr(r, "InRoom"))
                        state.Push(int.Parse(id.ToString()), m + ".OnDamage", world ? new JsonArray((int)p[0], total) : new JsonArray(total));
                    return new JsonArray(total);
                };
                // world: P = [id, damage]; guild: P = [damage]; Msg = [totalDamage, myDamage, deadTime, playedTimes]
                map[m + ".BattleOver"] = (s, p) =>
                {
                    var r = room(s, p);
                    long total = BossAddDamage(state, m, p, r, s, (long)p[world ? 1 : 0]);
                    var me = BossMe(r, s);
                    me["DeadTime"] = ServerState.Now;
                    return new JsonArray(total, (long)me["TotalDamage"], (long)me["DeadTime"], (int)me["PlayedTimes"]);
                };
                // Msg = [gem, gemReviveTimes]
                map[m + ".GemRevive"] = (s, p) =>
                {
                    var me = BossMe(room(s, p), s);
                    int times = (int)me["GemRevive"];
                    int cost = int.Parse(state.Misc(m + ".TeamReviveGemCost_a")) + times * int.Parse(state.Misc(m + ".TeamReviveGemCost_b"));
                    var bag = Obj(Me(s), "Bag");
                    string gemID = FindItemByType(state, ItemTypeGem);
                    int gem = (int?)bag[gemID] ?? 0;
                    if (gem < cost)
                        throw new ActionError("钻石不足");
                    bag[gemID] = gem - cost;
                    me["GemRevive"] = times + 1;
                    me["DeadTime"] = 0L;
                    return new JsonArray(gem - cost, times + 1);
                };
            }

            // P = [id]; Msg = [[leader, ...], leaderUpdated]
            map["WorldBoss.GetLeader"] = (s, p) =>
            {
                var r = BossRoom(state, "WorldBoss", p[0].ToString());
                return new JsonArray(BossLeaders(state, r), Obj(r, "Players").Count);
            };
            // P = [id, [playerID, ...]]; Msg = [[[playerID, damage], ...]]
            map["WorldBoss.GetLeaderDamage"] = (s, p) =>
            {
                var players = Obj(BossRoom(state, "WorldBoss", p[0].ToString()), "Players");
                var list = new JsonArray();
                foreach (var id in p[1].AsArray())
                    list.Add(new JsonArray(id.ToString(), (long?)players[id.ToString()]?["TotalDamage"] ?? 0L));
                return new JsonArray(list);
            };
            // Msg = [fieldID, its last fight's time, totalDamage, my damage, my ranking, [leader, ...]] of the world boss field
            // fought last, [null] when none was
            map["WorldBoss.GetLeaderBoard"] = (s, p) =>
            {
                string last = null;
                foreach (var kv in Obj(state.Root, "BossRooms"))
                {
                    if (kv.Key.StartsWith("WorldBoss:") && kv.Value["Time"] != null && (last == null || (long)kv.Value["Time"] > (long)state.Root["BossRooms"][last]["Time"]))
                        last = kv.Key;
                }
                if (last == null)
                    return new JsonArray((JsonNode)null);
                var r = state.Root["BossRooms"][last].AsObject();
                string me = s.UserID.ToString();
                return new JsonArray(int.Parse(last.Substring("WorldBoss:".Length)), (long)r["Time"], (long)r["TotalDamage"],
                    (long?)Obj(r, "Players")[me]?["TotalDamage"] ?? 0L, BossRanking(r, me), BossLeaders(state, r));
            };
            // Msg = [[leader, ...]]
            map["GuildBoss.GetLeaderBoard"] = (s, p) => new JsonArray(BossLeaders(state, BossRoom(state, "GuildBoss", GuildOf(s))));

            // P = [buffID, count]; Msg = [buff amount, currency amount]: priced by the client's WorldBossBuff or EvilBuff row (CurrencyID, CurrencyAmount)
            map["WorldBoss.BuyBuff"] = (s, p) =>
            {
                var price = state.Row("WorldBossBuff", p[0]) ?? state.Row("EvilBuff", p[0]);
                if (price == null)
                    throw new ActionError("物品不存在");
                var bag = Obj(Me(s), "Bag");
                int count = (int)p[1];
                string currency = price["CurrencyID"].ToString();
                int money = (int?)bag[currency] ?? 0;
                if (money < (int)price["CurrencyAmount"] * count)
                    throw new ActionError("钻石不足");
                bag[currency] = money - (int)price["CurrencyAmount"] * count;
                int amount = ((int?)bag[p[0].ToString()] ?? 0) + count;
                bag[p[0].ToString()] = amount;
                return new JsonArray(amount, (int)bag[currency]);
            };

            // Guild "Boss": {ID, StartTime, EndTime, NextCanOpen, History: {bossID: damage}}
            // Msg = [{bossID: damage}, nextCanOpenTime, bossID or null, endTime]
            map["GuildBoss.GetBossState"] = (s, p) =>
            {
                var boss = Obj(Guild(state, s), "Boss");
                bool open = ServerState.Now < ((long?)boss["EndTime"] ?? 0L);
                return new JsonArray(Obj(boss, "History").DeepClone(), (long?)boss["NextCanOpen"] ?? 0L,
                    open ? boss["ID"].DeepClone() : null, (long?)boss["EndTime"] ?? 0L);
            };
            // P = [bossID]; Msg = [openTime, closeTime, prestige]; Misc GuildBoss.ResetCost; Config "GuildBoss": {OpenTime (s), CD (s)}
            map["GuildBoss.BuyBossField"] = (s, p) =>
            {
                var guild = Guild(state, s);
                var cfg = state.Config["GuildBoss"];
                string me = s.UserID.ToString();
                if (GuildDuty(guild, s) < GuildElder)
                    throw new ActionError("权限不足");
                int prestige = (int?)guild["Prestige"] ?? 0;
                int cost = int.Parse(state.Misc("GuildBoss.ResetCost"));
                if (prestige < cost)
                    throw new ActionError("公会声望不足");
                long now = ServerState.Now;
                var boss = Obj(guild, "Boss");
                if (now < ((long?)boss["EndTime"] ?? 0L) || now < ((long?)boss["NextCanOpen"] ?? 0L))
                    throw new ActionError("公会BOSS尚不能开启");
                guild["Prestige"] = prestige - cost;
                boss["ID"] = (int)p[0];
                boss["StartTime"] = now;
                boss["EndTime"] = now + (long)cfg["OpenTime"];
                boss["NextCanOpen"] = now + (long)cfg["CD"];
                state.Root["BossRooms"]?.AsObject().Remove("GuildBoss:" + guild["ID"]);
                // the other members are told: [summoner's name, bossID]
                foreach (var member in guild["Members"].AsObject())
                {
                    if (member.Key != me)
                        state.Push(int.Parse(member.Key), "Guild.OnGuildBossOpen", new JsonArray(Me(s)["Player"]["Nickname"]?.ToString() ?? string.Empty, (int)p[0]));
                }
                return new JsonArray(now, (long)boss["EndTime"], (int)guild["Prestige"]);
            };
        }

        private static string GuildOf(Session s)
        {
            string id = Me(s)["Player"]["Guild"]?["ID"]?.ToString();
            if (string.IsNullOrEmpty(id))
                throw new ActionError("你已不在公会中");
            return id;
        }

        private static JsonObject Guild(ServerState state, Session s)
        {
            var guild = state.Root["Guilds"]?[GuildOf(s)]?.AsObject();
            if (guild == null)
                throw new ActionError("你已不在公会中");
            return guild;
        }

        private static JsonObject BossRoom(ServerState state, string mode, string key)
        {
            var rooms = state.Root["BossRooms"]?.AsObject();
            if (rooms == null)
                state.Root["BossRooms"] = rooms = new JsonObject();
            var room = Obj(rooms, mode + ":" + key);
            if (room["TotalDamage"] == null)
                room["TotalDamage"] = 0L;
            return room;
        }

        private static JsonObject BossMe(JsonObject room, Session s)
        {
            var me = Obj(Obj(room, "Players"), s.UserID.ToString());
            if (me["TotalDamage"] == null)
            {
                me["TotalDamage"] = 0L;
                me["DeadTime"] = 0L;
                me["PlayedTimes"] = 0;
                me["GemRevive"] = 0;
            }
            return me;
        }

        private static long BossAddDamage(ServerState state, string mode, JsonArray p, JsonObject room, Session s, long damage)
        {
            var me = BossMe(room, s);
            me["TotalDamage"] = (long)me["TotalDamage"] + damage;
            room["TotalDamage"] = (long)room["TotalDamage"] + damage;
            if (mode == "WorldBoss")
            {
                room["Time"] = ServerState.Now;
                // the world boss tells its players their new rankings and that the leaderboard moved
                var order = BossOrder(room);
                for (int i = 0; i < order.Count; i++)
                    state.Push(int.Parse(order[i].Key), "WorldBoss.OnRankingChange", new JsonArray((int)p[0], i + 1));
                foreach (var id in Arr(room, "InRoom"))
                    state.Push(int.Parse(id.ToString()), "WorldBoss.OnLeaderChange", new JsonArray((int)p[0], Obj(room, "Players").Count));
            }
            return (long)room["TotalDamage"];
        }

        private static List<KeyValuePair<string, long>> BossOrder(JsonObject room)
        {
            return Obj(room, "Players").Select(kv => new KeyValuePair<string, long>(kv.Key, (long)kv.Value["TotalDamage"]))
                .Where(kv => kv.Value > 0).OrderByDescending(kv => kv.Value).ToList();
        }

        private static int BossRanking(JsonObject room, string id)
        {
            return BossOrder(room).FindIndex(kv => kv.Key == id) + 1;
        }

        private static JsonArray BossLeaders(ServerState state, JsonObject room)
        {
            var list = new JsonArray();
            int ranking = 0;
            foreach (var kv in BossOrder(room))
            {
                var card = PlayerInfo(state.Players[kv.Key].AsObject());
                card["Ranking"] = ++ranking;
                card["TotalDamage"] = kv.Value;
                list.Add(card);
            }
            return list;
        }

        // {PlayerID, PlayerName, HeroInfo (its strongest hero), Team (hero ids)}
        private static JsonObject BossRoomPlayer(ServerState state, string mode, string id)
        {
            var player = state.Players[id].AsObject();
            var team = Arr(Obj(player, mode), "Team");
            JsonNode best = null;
            foreach (var hero in Obj(player, "Hero"))
            {
                if (best == null || (int)hero.Value["Level"] > (int)best["Level"])
                    best = hero.Value;
            }
            return new JsonObject
            {
                ["PlayerID"] = id,
                ["PlayerName"] = player["Player"]["Nickname"]?.DeepClone(),
                ["HeroInfo"] = best?.DeepClone(),
                ["Team"] = team.DeepClone(),
            };
        }

        private static JsonArray BossRpc(bool world, JsonArray p, JsonObject player)
        {
            var args = new JsonArray();
            if (world)
                args.Add((int)p[0]);
            args.Add(player["PlayerID"].DeepClone());
            args.Add(player["PlayerName"]?.DeepClone());
            args.Add(player["HeroInfo"]?.DeepClone());
            args.Add(player["Team"].DeepClone());
            return args;
        }
    }
}
