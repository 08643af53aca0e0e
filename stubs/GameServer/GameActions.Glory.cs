// Stand-in for the game's servers: the glory battlefield actions (season state, team, matchmaking, fight results).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        // Player "Glory": {Score, HistoryScore, Team, BattlePoint}; today "Glory_Played";
        // Config "Glory": {Season, SeasonDays, WinScore, FailScore}; opponents are drawn from "ArenaEnemies".
        // The client calls the module "GloryCross" once that function is open, else "Glory": both answer alike.
        private static void AddGlory(ServerState state, Dictionary<string, Func<Session, JsonArray, JsonArray>> map)
        {
            foreach (string m in new[] { "Glory", "GloryCross" })
            {
                // Msg = [season, endTime, score, historyScore, [chest state, ...], [ranking, ...], battlePoint]
                map[m + ".GetState"] = (s, p) =>
                {
                    var g = Obj(Me(s), "Glory");
                    var cfg = state.Config["Glory"];
                    long end = ServerState.Now / 86400 * 86400 + (int)cfg["SeasonDays"] * 86400;
                    return new JsonArray((int)cfg["Season"], end, (int?)g["Score"] ?? 0, (int?)g["HistoryScore"] ?? 0,
                        new JsonArray(), new JsonArray(), (int?)g["BattlePoint"] ?? 0);
                };
                // Msg = [[heroID, ...]]
                map[m + ".GetTeam"] = (s, p) =>
                {
                    var player = Me(s);
                    var team = Obj(player, "Glory")["Team"] ?? Obj(player, "Campaign")["Team"];
                    return new JsonArray(team?.DeepClone() ?? new JsonArray());
                };
                // P = [[heroID, ...], ..., battlePoint]
                map[m + ".SyncInfo"] = (s, p) =>
                {
                    Obj(Me(s), "Glory")["Team"] = p[0]?.DeepClone();
                    return new JsonArray();
                };
                map[m + ".SetTeam"] = map[m + ".SyncInfo"];
                // P = [season]; Msg = [opponent]
                map[m + ".RefreshEnemy"] = (s, p) =>
                {
                    Me(s);
                    var all = state.Root["ArenaEnemies"]?.AsArray() ?? new JsonArray();
                    if (all.Count == 0)
                        throw new ActionError("暂无对手");
                    var enemy = all[Random.Shared.Next(all.Count)].DeepClone().AsObject();
                    enemy["Score"] = (int?)enemy["Score"] ?? 0;
                    return new JsonArray(enemy);
                };
                // P = [season, enemyID]; Msg = [today's fights]
                map[m + ".Start"] = (s, p) =>
                {
                    var today = Obj(Me(s), "Today");
                    int played = ((int?)today["Glory_Played"] ?? 0) + 1;
                    today["Glory_Played"] = played;
                    return new JsonArray(played);
                };
                // P = [season, enemyID, grade]; Msg = [score]
                map[m + ".Win"] = (s, p) => new JsonArray(GloryScore(Obj(Me(s), "Glory"), (int)state.Config["Glory"]["WinScore"]));
                map[m + ".Fail"] = (s, p) => new JsonArray(GloryScore(Obj(Me(s), "Glory"), -(int)state.Config["Glory"]["FailScore"]));
            }
        }

        private static int GloryScore(JsonObject g, int change)
        {
            int score = Math.Max(0, ((int?)g["Score"] ?? 0) + change);
            g["Score"] = score;
            if (score > ((int?)g["HistoryScore"] ?? 0))
                g["HistoryScore"] = score;
            return score;
        }
    }
}
