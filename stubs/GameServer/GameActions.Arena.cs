// Stand-in for the game's servers: the arena actions (state, defence team, opponents, cooldown, tickets).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        // Player "Arena": {Ranking, HistoryRanking, LastTime, BeLockedTime, Team, ComboSkill, Logs: [{opponent's Player fields, Win, RankingChange, Time}]};
        // today: Arena_Played, Arena_ResetCD, Arena_BuyTicket; Misc Arena.PlayLimit, Arena.PlayInterval, Arena.ResetCDGemCost, Arena.BuyTicketGemCost,
        // the VIP row's LimitBuyArenaTicket; Config "Arena": {StartRanking}
        // and "ArenaEnemies": [{Player, Ranking, WinCount, Team}, ...]
        private static void AddArena(ServerState state, Dictionary<string, Func<Session, JsonArray, JsonArray>> map)
        {
            // Msg = [ranking, historyRanking, todayPlayed, lastTime, beLockedTime]
            map["Arena.GetArenaState"] = (s, p) =>
            {
                var player = Me(s);
                var arena = Obj(player, "Arena");
                return new JsonArray((int?)arena["Ranking"] ?? 0, (int?)arena["HistoryRanking"] ?? 0,
                    (int?)Obj(player, "Today")["Arena_Played"] ?? 0, (long?)arena["LastTime"] ?? 0L, (long?)arena["BeLockedTime"] ?? 0L);
            };
            foreach (string m in new[] { "Arena", "EvilArena" })
            {
                // Msg = [[heroID, ...], comboSkillID or null]
                map[m + ".GetTeam"] = (s, p) =>
                {
                    var arena = Obj(Me(s), m);
                    return new JsonArray(Arr(arena, "Team").DeepClone(), arena["ComboSkill"]?.DeepClone());
                };
                // P = [[heroID, ...], comboSkillID, or null (arena) / "" (evil arena) for none]
                map[m + ".SetTeam"] = (s, p) =>
                {
                    var arena = Obj(Me(s), m);
                    arena["Team"] = p[0]?.DeepClone() ?? new JsonArray();
                    arena["ComboSkill"] = p.Count > 1 && p[1]?.ToString() != "" ? p[1]?.DeepClone() : null;
                    return new JsonArray();
                };
            }
            // Msg = [[enemy, ...]]: three of the opponents ranked above the player (any while unranked), in ranking order,
            // the next three at each refresh
            map["Arena.RefreshEnemy"] = (s, p) =>
            {
                var arena = Obj(Me(s), "Arena");
                int ranking = (int?)arena["Ranking"] ?? 0;
                var above = new List<JsonNode>();
                foreach (var enemy in state.Root["ArenaEnemies"]?.AsArray() ?? new JsonArray())
                {
                    if (ranking == 0 || (int)enemy["Ranking"] < ranking)
                        above.Add(enemy);
                }
                above.Sort((l, r) => ((int)l["Ranking"]).CompareTo((int)r["Ranking"]));
                int refreshed = (int?)arena["Refreshed"] ?? 0;
                arena["Refreshed"] = refreshed + 1;
                var list = new JsonArray();
                for (int i = 0; i < above.Count && i < 3; i++)
                    list.Add(above[(refreshed * 3 + i) % above.Count].DeepClone());
                return new JsonArray(list);
            };
            // Msg = [my ranking, [{Player, Ranking, WinCount}, ...]]: the opponents and the ranked players by ranking
            map["Arena.GetLeaderBoard"] = (s, p) =>
            {
                var all = new List<JsonNode>();
                foreach (var enemy in state.Root["ArenaEnemies"]?.AsArray() ?? new JsonArray())
                    all.Add(new JsonObject { ["Player"] = enemy["Player"].DeepClone(), ["Ranking"] = (int)enemy["Ranking"], ["WinCount"] = enemy["WinCount"]?.DeepClone() });
                foreach (var kv in state.Players)
                {
                    int ranking = (int?)kv.Value["Arena"]?["Ranking"] ?? 0;
                    if (ranking > 0)
                        all.Add(new JsonObject { ["Player"] = Card(state, kv.Key), ["Ranking"] = ranking });
                }
                all.Sort((l, r) => ((int)l["Ranking"]).CompareTo((int)r["Ranking"]));
                var list = new JsonArray();
                for (int i = 0; i < all.Count && i < LeaderBoardLimit; i++)
                    list.Add(all[i]);
                return new JsonArray((int?)Obj(Me(s), "Arena")["Ranking"] ?? 0, list);
            };
            // P = [playerID]; Msg = [[hero, ...], {ID, Level} or null]: an opponent's defence team, or a ranked player's
            // defence heroes and combo skill
            map["Arena.GetPlayerDetail"] = (s, p) =>
            {
                Me(s);
                var enemy = ArenaEnemy(state, p[0]);
                if (enemy != null)
                    return new JsonArray(enemy["Team"]?.DeepClone() ?? new JsonArray(), enemy["ComboSkill"]?.DeepClone());
                var player = Other(state, p[0]?.ToString());
                var arena = Obj(player, "Arena");
                var heroes = new JsonArray();
                foreach (var id in Arr(arena, "Team"))
                    heroes.Add(id == null ? null : Obj(player, "Hero")[id.ToString()]?.DeepClone());
                var combo = arena["ComboSkill"];
                return new JsonArray(heroes, combo == null ? null : new JsonObject
                {
                    ["ID"] = (int)combo, ["Level"] = (int?)Obj(player, "ComboSkill")[combo.ToString()]?["Level"] ?? 1
                });
            };
            // Msg = [gem, todayResetCD]
            map["Arena.ResetCD"] = (s, p) =>
            {
                var player = Me(s);
                var arena = Obj(player, "Arena");
                if ((long?)arena["LastTime"] == null || ServerState.Now - (long)arena["LastTime"] >= int.Parse(state.Misc("Arena.PlayInterval")))
                    throw new ActionError("战斗CD已结束，无需重置");
                int gem = PayGem(state, player, int.Parse(state.Misc("Arena.ResetCDGemCost")));
                arena["LastTime"] = 0L;
                var today = Obj(player, "Today");
                today["Arena_ResetCD"] = ((int?)today["Arena_ResetCD"] ?? 0) + 1;
                return new JsonArray(gem, (int)today["Arena_ResetCD"]);
            };
            // Msg = [gem, todayBuyTicket]
            map["Arena.BuyTicket"] = (s, p) =>
            {
                var player = Me(s);
                var today = Obj(player, "Today");
                if (((int?)today["Arena_Played"] ?? 0) < int.Parse(state.Misc("Arena.PlayLimit")))
                    throw new ActionError("挑战次数有剩余，无需购买门票");
                int bought = (int?)today["Arena_BuyTicket"] ?? 0;
                if (bought >= (int)Vip(state, player, "LimitBuyArenaTicket"))
                    throw new ActionError("达到购买次数上限");
                int gem = PayGem(state, player, int.Parse(state.Misc("Arena.BuyTicketGemCost")));
                today["Arena_Played"] = 0;
                today["Arena_BuyTicket"] = bought + 1;
                Obj(player, "Arena")["LastTime"] = 0L;
                return new JsonArray(gem, bought + 1);
            };
            // P = [enemyID]: a try and the cooldown start
            map["Arena.Start"] = (s, p) =>
            {
                var player = Me(s);
                var arena = Obj(player, "Arena");
                var today = Obj(player, "Today");
                int played = (int?)today["Arena_Played"] ?? 0;
                if (played >= int.Parse(state.Misc("Arena.PlayLimit")))
                    throw new ActionError("今日挑战次数已用完");
                if (ServerState.Now - ((long?)arena["LastTime"] ?? 0L) < int.Parse(state.Misc("Arena.PlayInterval")))
                    throw new ActionError("战斗CD未结束");
                if (ArenaEnemy(state, p[0]) == null)
                    throw new ActionError("对手不存在");
                today["Arena_Played"] = played + 1;
                arena["LastTime"] = ServerState.Now;
                return new JsonArray();
            };
            // P = [enemyID, [heroID, ...]]; Msg = [ranking, [[heroLevel, heroExp] or null per slot], gem got, gem]:
            // the winner takes the opponent's place when it is higher; a new best place pays a gem a place
            map["Arena.Win"] = (s, p) =>
            {
                var player = Me(s);
                var arena = Obj(player, "Arena");
                var enemy = ArenaEnemy(state, p[0]);
                if (enemy == null)
                    throw new ActionError("对手不存在");
                int ranking = (int?)arena["Ranking"] ?? 0;
                int enemyRanking = (int)enemy["Ranking"];
                if (ranking == 0 || enemyRanking < ranking)
                {
                    enemy["Ranking"] = ranking == 0 ? (int)state.Config["Arena"]["StartRanking"] : ranking;
                    ranking = enemyRanking;
                    arena["Ranking"] = ranking;
                }
                ArenaLog(arena, enemy, true, (int)enemy["Ranking"] == enemyRanking ? 0 : (int)enemy["Ranking"] - ranking);
                int best = (int?)arena["HistoryRanking"] ?? 0;
                int gemGot = 0;
                if (best == 0 || ranking < best)
                {
                    gemGot = (best == 0 ? (int)state.Config["Arena"]["StartRanking"] : best) - ranking;
                    arena["HistoryRanking"] = ranking;
                }
                var bag = Obj(player, "Bag");
                string gemID = FindItemByType(state, ItemTypeGem);
                bag[gemID] = ((int?)bag[gemID] ?? 0) + gemGot;
                var levels = new JsonArray();
                foreach (var id in p[1]?.AsArray() ?? new JsonArray())
                {
                    var hero = Obj(player, "Hero")[id?.ToString() ?? ""];
                    levels.Add(hero == null ? null : new JsonArray((int)hero["Level"], (int?)hero["Exp"] ?? 0));
                }
                return new JsonArray(ranking, levels, gemGot, (int)bag[gemID]);
            };
            // P = [enemyID, [heroID, ...]]
            map["Arena.Fail"] = (s, p) =>
            {
                var enemy = ArenaEnemy(state, p[0]);
                if (enemy != null)
                    ArenaLog(Obj(Me(s), "Arena"), enemy, false, 0);
                return new JsonArray();
            };
            // Msg = [[{opponent's Player fields, Win, RankingChange, Time}, ...]]
            map["Arena.GetBattleLog"] = (s, p) => new JsonArray(Arr(Obj(Me(s), "Arena"), "Logs").DeepClone());
        }

        private static void ArenaLog(JsonObject arena, JsonNode enemy, bool win, int rankingChange)
        {
            var log = enemy["Player"].DeepClone().AsObject();
            log["Win"] = win;
            log["RankingChange"] = rankingChange;
            log["Time"] = ServerState.Now;
            Arr(arena, "Logs").Add(log);
        }

        private static JsonNode ArenaEnemy(ServerState state, JsonNode id)
        {
            foreach (var enemy in state.Root["ArenaEnemies"]?.AsArray() ?? new JsonArray())
            {
                if (enemy["Player"]["ID"].ToString() == id?.ToString())
                    return enemy;
            }
            return null;
        }
    }
}
