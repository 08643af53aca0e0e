// Stand-in for the game's servers: the melee (角斗场) actions (state, team check, robots, start, result).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        // Player "Melee": {YesterdayHighScore, YesterdayRanking, Logs: [{Time, Score, Ranking}]}; today "Melee_HighScore", "Melee_TotalScore", "Melee_Played",
        // "Melee_DeadHeros"; Config "Melee": {RankMeleeCoin: [by ranking], RankGold: [by ranking]} (the coin is the client's Item row of ItemType MeleeCoin); robots are drawn from "ArenaEnemies".
        private static void AddMelee(ServerState state, Dictionary<string, Func<Session, JsonArray, JsonArray>> map)
        {
            // Msg = [yesterdayHighScore, yesterdayRanking, todayHighScore]; yesterday's are the ones NewDay carried over at the day line
            map["Melee.GetMeleeState"] = (s, p) =>
            {
                var player = Me(s);
                var m = Obj(player, "Melee");
                return new JsonArray((int?)m["YesterdayHighScore"] ?? 0, (int?)m["YesterdayRanking"] ?? 0,
                    (int?)Obj(player, "Today")["Melee_HighScore"] ?? 0);
            };
            // Msg = [today's ranking by today's high score, 0 for none]
            map["Melee.GetNowRanking"] = (s, p) =>
            {
                Me(s);
                return new JsonArray(MeleeRanked(state).IndexOf(s.UserID.ToString()) + 1);
            };
            // P = [[heroID, ...]]; Msg = [all alive, [dead heroID, ...]]
            map["Melee.CheckHero"] = (s, p) =>
            {
                var dead = Arr(Obj(Me(s), "Today"), "Melee_DeadHeros");
                bool alive = true;
                foreach (var id in p[0]?.AsArray() ?? new JsonArray())
                {
                    foreach (var d in dead)
                    {
                        if ((int)d == (int)id)
                            alive = false;
                    }
                }
                return new JsonArray(alive, dead.DeepClone());
            };
            // P = [fieldID]; Msg = [[{Player, Hero: [hero, ...]} x 3]]: the other three players of the room, the first three arena players
            map["Melee.RequestRobot"] = (s, p) =>
            {
                Me(s);
                var all = state.Root["ArenaEnemies"]?.AsArray() ?? new JsonArray();
                if (all.Count == 0)
                    throw new ActionError("暂无对手");
                var robots = new JsonArray();
                for (int i = 0; i < 3; i++)
                {
                    var enemy = all[i % all.Count];
                    robots.Add(new JsonObject { ["Player"] = enemy["Player"].DeepClone(), ["Hero"] = enemy["Team"].DeepClone() });
                }
                return new JsonArray(robots);
            };
            // Msg = [my ranking or 0, [card + Melee {Rank, Score}, ...]] by today's high score
            map["Melee.GetLeaderBoard"] = (s, p) =>
            {
                var ids = MeleeRanked(state);
                Func<string, int> score = id => (int)Obj(state.Players[id].AsObject(), "Today")["Melee_HighScore"];
                var list = new JsonArray();
                int mine = 0;
                for (int i = 0; i < ids.Count && i < LeaderBoardLimit; i++)
                {
                    var card = Card(state, ids[i]);
                    card["Melee"] = new JsonObject { ["Rank"] = i + 1, ["Score"] = score(ids[i]) };
                    list.Add(card);
                    if (ids[i] == s.UserID.ToString())
                        mine = i + 1;
                }
                return new JsonArray(mine, list);
            };
            // Msg = [[{Time, Score, Ranking}, ...]]
            map["Melee.GetBattleLog"] = (s, p) => new JsonArray(Arr(Obj(Me(s), "Melee"), "Logs").DeepClone());
            // P = [fieldID]
            map["Melee.Start"] = (s, p) =>
            {
                var today = Obj(Me(s), "Today");
                today["Melee_Played"] = ((int?)today["Melee_Played"] ?? 0) + 1;
                return new JsonArray();
            };
            // P = [ranking, total score, [dead heroID, ...]];
            // Msg = [today's high score, melee coin got, melee coin, gold got, gold, today's total score]
            map["Melee.GameEnd"] = (s, p) =>
            {
                var player = Me(s);
                var today = Obj(player, "Today");
                int ranking = Math.Clamp((int)p[0], 1, 4);
                int score = (int)p[1];
                today["Melee_HighScore"] = Math.Max(score, (int?)today["Melee_HighScore"] ?? 0);
                today["Melee_TotalScore"] = ((int?)today["Melee_TotalScore"] ?? 0) + score;
                Arr(Obj(player, "Melee"), "Logs").Add(new JsonObject { ["Time"] = ServerState.Now, ["Score"] = score, ["Ranking"] = ranking });
                var dead = Arr(today, "Melee_DeadHeros");
                foreach (var id in p[2]?.AsArray() ?? new JsonArray())
                    dead.Add((int)id);
                var cfg = state.Config["Melee"];
                int coin = (int)cfg["RankMeleeCoin"][ranking - 1];
                int gold = (int)cfg["RankGold"][ranking - 1];
                var bag = Obj(player, "Bag");
                string coinID = FindItemByType(state, ItemTypeMeleeCoin), goldID = FindItemByType(state, ItemTypeGold);
                bag[coinID] = ((int?)bag[coinID] ?? 0) + coin;
                bag[goldID] = ((int?)bag[goldID] ?? 0) + gold;
                return new JsonArray((int)today["Melee_HighScore"], coin, (int)bag[coinID], gold, (int)bag[goldID], (int)today["Melee_TotalScore"]);
            };
        }

        /// <summary>The players with a high score today, the best first.</summary>
        private static List<string> MeleeRanked(ServerState state)
        {
            var ids = new List<string>();
            foreach (var kv in state.Players)
                if (((int?)Obj(kv.Value.AsObject(), "Today")["Melee_HighScore"] ?? 0) > 0)
                    ids.Add(kv.Key);
            Func<string, int> score = id => (int)Obj(state.Players[id].AsObject(), "Today")["Melee_HighScore"];
            ids.Sort((a, b) => score(b).CompareTo(score(a)));
            return ids;
        }
    }
}
