// Stand-in for the game's servers: the mine actions (map pages, defence team, log, income).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        // Root "Mines": {mineID: {Level, Player?, StartTime, EndTime, LastRewardTime}}; player "Mine": {ID (own mine), Team, BattlePoint, Logs};
        // Config "MineOutput": {level: output per minute}, "MineCoinItemID"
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
            // Msg = [mineCoin, lastRewardTime, robCount, got, lost]
            map["Mine.GetOccupyReward"] = (s, p) =>
            {
                var player = Me(s);
                string own = Obj(player, "Mine")["ID"]?.ToString();
                var mine = own == null ? null : Obj(Obj(state.Root, "Mines"), own);
                if (mine == null)
                    throw new ActionError("当前无资源可收取");
                long now = ServerState.Now;
                long end = Math.Min(now, (long?)mine["EndTime"] ?? now);
                long from = (long?)mine["LastRewardTime"] ?? 0L;
                if (from == 0)
                    from = (long?)mine["StartTime"] ?? now;
                int got = (int)((end - from) / 60 * (int)state.Config["MineOutput"][mine["Level"].ToString()]);
                if (got <= 0)
                    throw new ActionError("当前无资源可收取");
                var bag = Obj(player, "Bag");
                string coinID = state.Config["MineCoinItemID"].ToString();
                int coin = ((int?)bag[coinID] ?? 0) + got;
                bag[coinID] = coin;
                mine["LastRewardTime"] = end;
                int robbed = (int?)mine["RobCount"] ?? 0;
                if ((long?)mine["EndTime"] <= now)
                {
                    Obj(state.Root, "Mines").Remove(own);
                    Obj(player, "Mine").Remove("ID");
                }
                return new JsonArray(coin, end, robbed, got, 0);
            };
        }

        private static JsonObject MineJson(ServerState state, string id)
        {
            var mine = Obj(state.Root, "Mines")[id]?.DeepClone().AsObject() ?? new JsonObject();
            mine["ID"] = int.Parse(id);
            if (mine["Level"] == null)
                mine["Level"] = (int)state.Config["MineLevels"][id];
            return mine;
        }
    }
}
