// Stand-in for the game's servers: the mine actions (map pages, defence team, log, income).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        // Root "Mines": {mineID: {Level, Player? (the owner: {Player: {ID, AvatarID, Nickname, Level, Robot, GuildID, GuildName}, ZoneID, Team}),
        // StartTime, EndTime, LastRewardTime}}; player "Mine": {ID (own mine), Team, BattlePoint, Logs};
        // the client's Mine row of a mine's level (Output per minute, Attack, OwnTime) and MineMap row (its Level); the coin is the client's Item row of ItemType MineCoin
        private static void AddMine(ServerState state, Dictionary<string, Func<Session, JsonArray, JsonArray>> map)
        {
            // P = [[mineID, ...]]; Msg = [{mineID: mine}, own mine or {}, battlePoint]
            map["Mine.InitInfo"] = (s, p) =>
            {
                var mine = Obj(Me(s), "Mine");
                var mines = new JsonObject();
                foreach (var id in p[0]?.AsArray() ?? new JsonArray())
                    mines[id.ToString()] = MineJson(state, id.ToString());
                string own = mine["ID"]?.ToString();
                return new JsonArray(mines, own != null ? MineJson(state, own) : new JsonObject(), (int?)mine["BattlePoint"] ?? 0);
            };
            // Msg = [[heroID, ...]]
            map["Mine.GetTeam"] = (s, p) =>
            {
                var player = Me(s);
                var team = Obj(player, "Mine")["Team"] ?? Obj(player, "Campaign")["Team"];
                return new JsonArray(team?.DeepClone() ?? new JsonArray());
            };
            // P = [[heroID, ...], [comboSkillID], battlePoint]
            map["Mine.SyncInfo"] = (s, p) =>
            {
                Obj(Me(s), "Mine")["BattlePoint"] = (int)p[2];
                return new JsonArray();
            };
            map["Mine.SetTeam"] = (s, p) =>
            {
                var mine = Obj(Me(s), "Mine");
                mine["Team"] = p[0]?.DeepClone();
                mine["BattlePoint"] = (int)p[2];
                return new JsonArray();
            };
            // Msg = [[log, ...]]
            map["Mine.GetLog"] = (s, p) => new JsonArray(Arr(Obj(Me(s), "Mine"), "Logs").DeepClone());
            // Msg = [mineCoin, lastRewardTime, robCount, got, lost]: the income less what each rob took
            map["Mine.GetOccupyReward"] = (s, p) =>
            {
                var player = Me(s);
                string own = Obj(player, "Mine")["ID"]?.ToString();
                var mine = own == null ? null : Obj(Obj(state.Root, "Mines"), own);
                if (mine == null)
                    throw new ActionError("当前无资源可收取");
                long now = ServerState.Now;
                long end = MineEnd(mine);
                int level = (int)MineJson(state, own)["Level"];
                long income = MineIncome(state, mine, level);
                if (income <= 0)
                    throw new ActionError("当前无资源可收取");
                int robbed = (int?)mine["RobCount"] ?? 0;
                int lost = MineLost(state, mine, income, level);
                int got = (int)income - lost;
                var bag = Obj(player, "Bag");
                string coinID = FindItemByType(state, ItemTypeMineCoin);
                int coin = ((int?)bag[coinID] ?? 0) + got;
                bag[coinID] = coin;
                mine["LastRewardTime"] = end;
                if ((long?)mine["EndTime"] <= now)
                {
                    Obj(state.Root, "Mines").Remove(own);
                    Obj(player, "Mine").Remove("ID");
                }
                return new JsonArray(coin, end, robbed, got, lost);
            };
            // P = [mineID]; Msg = [mine with the owner's Team, Buff, Destiny, occupied]
            map["Mine.GetDetailInfo"] = (s, p) =>
            {
                Me(s);
                var mine = MineJson(state, p[0].ToString());
                mine["Team"] ??= mine["Player"]?["Team"]?.DeepClone() ?? new JsonArray();
                mine["Buff"] ??= new JsonArray();
                mine["Destiny"] ??= new JsonArray();
                return new JsonArray(mine, mine["Player"] != null);
            };
            // P = [mineID, isOccupy]; Msg = [today's occupy or attack times]: the mine is locked while it is fought
            map["Mine.Start"] = (s, p) =>
            {
                var today = Obj(Me(s), "Today");
                string key = (bool)p[1] ? "MineOccupyTimes" : "MineAttackTimes";
                int times = ((int?)today[key] ?? 0) + 1;
                today[key] = times;
                var mine = Obj(Obj(state.Root, "Mines"), p[0].ToString());
                if (mine["Player"] != null)
                    mine["LockTime"] = ServerState.Now;
                return new JsonArray(times);
            };
            // P = [mineID]; Msg = [mine]: take an empty mine
            map["Mine.Occupy"] = (s, p) =>
            {
                var player = Me(s);
                var mine = Obj(Obj(state.Root, "Mines"), p[0].ToString());
                if (mine["Player"] != null && ((long?)mine["EndTime"] ?? 0L) > ServerState.Now)
                    throw new ActionError("该矿场已被占领");
                MineTake(state, s, mine, p[0]);
                MineLog(player, 0, true, null, (int)MineJson(state, p[0].ToString())["Level"], 0);
                return new JsonArray(MineJson(state, p[0].ToString()));
            };
            // P = [mineID, operation (1 occupy, 2 attack)]; Msg = [mineCoin]: an attack robs the owner's income, an occupation takes the mine
            map["Mine.Win"] = (s, p) =>
            {
                var player = Me(s);
                var mine = Obj(Obj(state.Root, "Mines"), p[0].ToString());
                int level = (int)MineJson(state, p[0].ToString())["Level"];
                string owner = mine["Player"]?["Player"]?["Nickname"]?.ToString();
                mine.Remove("LockTime");
                var bag = Obj(player, "Bag");
                string coinID = FindItemByType(state, ItemTypeMineCoin);
                int got = 0;
                if ((int)p[1] == 2)
                {
                    int robbed = (int?)mine["RobCount"] ?? 0;
                    got = MineRobAmount(state, MineIncome(state, mine, level), level, robbed);
                    mine["RobCount"] = robbed + 1;
                    bag[coinID] = ((int?)bag[coinID] ?? 0) + got;
                }
                else
                {
                    MineTake(state, s, mine, p[0]);
                }
                MineLog(player, (int)p[1], true, owner, level, got);
                return new JsonArray((int?)bag[coinID] ?? 0);
            };
            // P = [mineID]; Msg = [mineCoin]: the income so far, less what was robbed, is paid and the mine is left
            map["Mine.Abandon"] = (s, p) =>
            {
                var player = Me(s);
                var mines = Obj(state.Root, "Mines");
                var mine = Obj(mines, p[0].ToString());
                int level = (int)MineJson(state, p[0].ToString())["Level"];
                long income = MineIncome(state, mine, level);
                int got = (int)income - MineLost(state, mine, income, level);
                var bag = Obj(player, "Bag");
                string coinID = FindItemByType(state, ItemTypeMineCoin);
                bag[coinID] = ((int?)bag[coinID] ?? 0) + Math.Max(0, got);
                mines.Remove(p[0].ToString());
                Obj(player, "Mine").Remove("ID");
                return new JsonArray((int)bag[coinID]);
            };
        }

        private static void MineTake(ServerState state, Session s, JsonObject mine, JsonNode id)
        {
            long now = ServerState.Now;
            var player = s.Player;
            var me = player["Player"];
            mine["Player"] = new JsonObject
            {
                ["Player"] = new JsonObject
                {
                    ["ID"] = me["ID"]?.ToString(), ["AvatarID"] = (int?)me["AvatarID"] ?? 1, ["Nickname"] = me["Nickname"]?.ToString(), ["Level"] = (int?)me["Level"] ?? 1,
                    ["Robot"] = false, ["GuildID"] = me["Guild"]?["ID"]?.DeepClone(), ["GuildName"] = me["Guild"]?["Name"]?.DeepClone(),
                },
                ["ZoneID"] = s.ServerID,
                ["Team"] = Obj(player, "Mine")["Team"]?.DeepClone(),
            };
            mine["StartTime"] = now;
            mine["EndTime"] = now + (int)state.Row("Mine", "Level", MineJson(state, id.ToString())["Level"])["OwnTime"];
            mine["RobCount"] = 0;
            mine.Remove("LastRewardTime");
            Obj(player, "Mine")["ID"] = (int)id;
        }

        private static long MineEnd(JsonObject mine)
        {
            long end = (long?)mine["EndTime"] ?? 0L;
            return end == 0 || end > ServerState.Now ? ServerState.Now : end;
        }

        /// <summary>
        /// The income piled up in a mine (the client's MineInfo.NowResourceCount): the level's output a minute from the last
        /// collection (or the start) up to now, or up to its end once its time is up.
        /// </summary>
        private static long MineIncome(ServerState state, JsonObject mine, int level)
        {
            long from = (long?)mine["LastRewardTime"] ?? 0L;
            if (from == 0)
                from = (long?)mine["StartTime"] ?? ServerState.Now;
            return (MineEnd(mine) - from) / 60 * (int)state.Row("Mine", "Level", level)["Output"];
        }

        /// <summary>
        /// What the rob after the given number of robs takes of a mine's income (the client's MineInfo.ExpectRobProfit): the
        /// level's attack rate of what the earlier robs left.
        /// </summary>
        private static int MineRobAmount(ServerState state, long income, int level, int robbed)
        {
            double rate = double.Parse(state.Row("Mine", "Level", level)["Attack"].ToString());
            return (int)(income * Math.Pow(1 - rate, robbed) * rate);
        }

        /// <summary>What the robs of a mine so far took of its income (the client's MineInfo.ExpectNowLoss), each rob as it robbed.</summary>
        private static int MineLost(ServerState state, JsonObject mine, long income, int level)
        {
            int lost = 0;
            for (int i = 0; i < ((int?)mine["RobCount"] ?? 0); i++)
                lost += MineRobAmount(state, income, level, i);
            return lost;
        }

        private static void MineLog(JsonObject player, int type, bool win, string nickname, int level, int count)
        {
            Arr(Obj(player, "Mine"), "Logs").Add(new JsonObject { ["Type"] = type, ["Win"] = win, ["Time"] = ServerState.Now, ["Nickname"] = nickname, ["Level"] = level, ["Count"] = count });
        }

        private static JsonObject MineJson(ServerState state, string id)
        {
            var mine = Obj(state.Root, "Mines")[id]?.DeepClone().AsObject() ?? new JsonObject();
            mine["ID"] = int.Parse(id);
            if (mine["Level"] == null)
                mine["Level"] = (int)state.Row("MineMap", long.Parse(id))["Level"];
            return mine;
        }
    }
}
