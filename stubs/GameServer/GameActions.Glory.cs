// Stand-in for the game's servers: the glory battlefield actions (season state, team, matchmaking, fight results).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        // Player "Glory": {Score, HistoryScore, WinCount, Team, BattlePoint, Logs: [{attacker's Player fields, Win, ScoreChange, Time}]}; today "Glory_Played";
        // Config "Glory": {Season, SeasonDays, WinScore, FailScore, ChestPlays: [fights today to open chest i, ...],
        // ChestRewards: [[[itemID, amount], ...] for chest i, ...]}; Misc Glory.PlayLimit, Glory.BuyTicketGemCost, the VIP row's
        // LimitBuyGloryTicket; today "GloryChest_{i+1}" once claimed, "Glory_BuyTimes";
        // opponents are drawn from "ArenaEnemies".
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
                    var chests = new JsonArray();
                    for (int i = 0; i < cfg["ChestPlays"].AsArray().Count; i++)
                        chests.Add(GloryChestState(Obj(Me(s), "Today"), cfg, i));
                    return new JsonArray((int)cfg["Season"], end, (int?)g["Score"] ?? 0, (int?)g["HistoryScore"] ?? 0,
                        chests, GloryRanks(state, s)[1].DeepClone(), (int?)g["BattlePoint"] ?? 0);
                };
                // P = [season]; Msg = [my ranking or 0, [card + Ranking, Score, WinCount, ZoneID, ...]]
                map[m + ".GetLeaderBoard"] = (s, p) => GloryRanks(state, s);
                // P = [season]; Msg = [[the fights others started against me, ...]]
                map[m + ".GetBattleLog"] = (s, p) => new JsonArray(Arr(Obj(Me(s), "Glory"), "Logs").DeepClone());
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
                    today["Glory_Fights"] = ((int?)today["Glory_Fights"] ?? 0) + 1;
                    return new JsonArray(played);
                };
                // P = [season, chest index]; Msg = [[[itemID, amount], ...], [[itemID, amount now], ...]]
                map[m + ".GetReward"] = (s, p) =>
                {
                    var player = Me(s);
                    var cfg = state.Config["Glory"];
                    var today = Obj(player, "Today");
                    int i = (int)p[1];
                    if (i < 0 || i >= cfg["ChestPlays"].AsArray().Count)
                        throw new ActionError("宝箱不存在");
                    int chest = GloryChestState(today, cfg, i);
                    if (chest == 0)
                        throw new ActionError("当前宝箱未解锁");
                    if (chest == 2)
                        throw new ActionError("当前奖励已领取");
                    today["GloryChest_" + (i + 1)] = true;
                    var rewards = cfg["ChestRewards"][i].AsArray();
                    return new JsonArray(rewards.DeepClone(), AddItems(player, rewards));
                };
                // P = [season]; Msg = [gem, todayBuyTimes]
                map[m + ".BuyTicket"] = (s, p) =>
                {
                    var player = Me(s);
                    var today = Obj(player, "Today");
                    if (((int?)today["Glory_Played"] ?? 0) < int.Parse(state.Misc("Glory.PlayLimit")))
                        throw new ActionError("挑战次数有剩余，无需购买门票");
                    int bought = (int?)today["Glory_BuyTimes"] ?? 0;
                    if (bought >= (int)Vip(state, player, "LimitBuyGloryTicket"))
                        throw new ActionError("达到购买次数上限");
                    int gem = PayGem(state, player, int.Parse(state.Misc("Glory.BuyTicketGemCost")));
                    today["Glory_Played"] = 0;
                    today["Glory_BuyTimes"] = bought + 1;
                    return new JsonArray(gem, bought + 1);
                };
                // P = [season, enemyID, grade]; Msg = [score]
                map[m + ".Win"] = (s, p) =>
                {
                    var g = Obj(Me(s), "Glory");
                    g["WinCount"] = ((int?)g["WinCount"] ?? 0) + 1;
                    return new JsonArray(GloryScore(g, (int)state.Config["Glory"]["WinScore"]));
                };
                map[m + ".Fail"] = (s, p) => new JsonArray(GloryScore(Obj(Me(s), "Glory"), -(int)state.Config["Glory"]["FailScore"]));
            }
        }

        // 0 locked, 1 to claim, 2 claimed (GloryChestState); by today's "Glory_Fights", the fights Start counts apart from the
        // tries used ("Glory_Played", which a ticket sets back to 0)
        private static int GloryChestState(JsonObject today, JsonNode cfg, int i)
        {
            if ((bool?)today["GloryChest_" + (i + 1)] == true)
                return 2;
            return ((int?)today["Glory_Fights"] ?? 0) >= (int)cfg["ChestPlays"][i] ? 1 : 0;
        }

        // [my ranking or 0, the players who took part (have a score) by score, as cards with Ranking, Score, WinCount and ZoneID]
        private static JsonArray GloryRanks(ServerState state, Session s)
        {
            return RankPlayers(state, s, player => (int?)player["Glory"]?["Score"], (card, player, score) =>
            {
                card["Score"] = score;
                card["WinCount"] = (int?)player["Glory"]["WinCount"] ?? 0;
                card["ZoneID"] = s.ServerID;
            });
        }

        /// <summary>
        /// A leaderboard: [my ranking or 0, [card + Ranking and what fill adds (card, player, score), ...]] of the players
        /// that score gives a value, highest first.
        /// </summary>
        private static JsonArray RankPlayers(ServerState state, Session s, Func<JsonObject, int?> score, Action<JsonObject, JsonObject, int> fill)
        {
            var ranked = new List<KeyValuePair<string, int>>();
            foreach (var kv in state.Players)
            {
                int? value = score(kv.Value.AsObject());
                if (value != null)
                    ranked.Add(new KeyValuePair<string, int>(kv.Key, value.Value));
            }
            ranked.Sort((a, b) => b.Value.CompareTo(a.Value));
            var list = new JsonArray();
            int mine = 0;
            for (int i = 0; i < ranked.Count && i < LeaderBoardLimit; i++)
            {
                var card = Card(state, ranked[i].Key);
                card["Ranking"] = i + 1;
                fill(card, state.Players[ranked[i].Key].AsObject(), ranked[i].Value);
                list.Add(card);
                if (ranked[i].Key == s.UserID.ToString())
                    mine = i + 1;
            }
            return new JsonArray(mine, list);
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
