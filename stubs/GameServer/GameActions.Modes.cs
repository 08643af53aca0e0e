// Stand-in for the game's servers: the game-mode actions (conquest, evil arena, cross-server guild war).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        private static void AddModes(ServerState state, Dictionary<string, Func<Session, JsonArray, JsonArray>> map)
        {
            AddCampaign(state, map);
            AddArena(state, map);
            AddMine(state, map);
            AddTrial(state, map);
            AddMercenary(state, map);
            AddGlory(state, map);
            AddGuildCampaign(state, map);
            // Player "Conquest": {Current, States: {id: 0 unpassed / 1 passed / 2 rewarded}, Damage: {heroID: lost}, Team, Enemies: {id: [lost, ...]}}
            // Msg = [current floor or null, [[heroID, lost], ...], team]
            map["Conquest.GetState"] = (s, p) =>
            {
                var c = Obj(Me(s), "Conquest");
                int count = (int?)state.Config["ConquestCount"] ?? 3;
                int current = (int?)c["Current"] ?? 1;
                while (current <= count && ((int?)Obj(c, "States")[current.ToString()] ?? 0) == 2)
                    current++;
                c["Current"] = current;
                var damage = new JsonArray();
                foreach (var el in Obj(c, "Damage"))
                    damage.Add(new JsonArray(int.Parse(el.Key), (float)el.Value));
                return new JsonArray(current <= count ? ConquestFloor(state, c, current) : null, damage, Arr(c, "Team").DeepClone());
            };
            // P = [id]; Msg = [floor]
            map["Conquest.GetInfo"] = (s, p) => new JsonArray(ConquestFloor(state, Obj(Me(s), "Conquest"), (int)p[0]));
            // Msg = [todayResetTimes, first floor]
            map["Conquest.Reset"] = (s, p) =>
            {
                var player = Me(s);
                var today = Obj(player, "Today");
                int times = ((int?)today["Conquest_Reset"] ?? 0) + 1;
                today["Conquest_Reset"] = times;
                var c = new JsonObject { ["Current"] = 1, ["Team"] = Arr(Obj(player, "Conquest"), "Team").DeepClone() };
                player["Conquest"] = c;
                return new JsonArray(times, ConquestFloor(state, c, 1));
            };
            // P = [id, team]
            map["Conquest.Start"] = (s, p) =>
            {
                Obj(Me(s), "Conquest")["Team"] = p[1]?.DeepClone();
                return new JsonArray();
            };
            // P = [id, [[heroID, lost], ...]]; Msg = [[[level, exp] or null per team slot]]
            map["Conquest.Win"] = (s, p) =>
            {
                var player = Me(s);
                var c = ConquestEnd(player, p);
                Obj(c, "States")[p[0].ToString()] = 1;
                Obj(c, "Enemies")[p[0].ToString()] = new JsonArray(1f, 1f, 1f);
                var heroes = new JsonArray();
                foreach (var id in Arr(c, "Team"))
                    heroes.Add(id == null ? null : new JsonArray((int)MyHero(player, id)["Level"], (int)MyHero(player, id)["Exp"]));
                return new JsonArray(heroes);
            };
            // P = [id, [[heroID, lost], ...], [enemy lost, ...]]
            map["Conquest.Fail"] = (s, p) =>
            {
                Obj(ConquestEnd(Me(s), p), "Enemies")[p[0].ToString()] = p[2]?.DeepClone();
                return new JsonArray();
            };

            // Player "EvilArena": {IsChampion, PlayTimes}; P = [enemyID]; Msg = [playTimes]
            map["EvilArena.Start"] = (s, p) =>
            {
                var e = Obj(Me(s), "EvilArena");
                int times = (int?)e["PlayTimes"] ?? 3;
                if (times <= 0)
                    throw new ActionError("挑战次数不足");
                e["PlayTimes"] = times - 1;
                return new JsonArray(times - 1);
            };
            // P = [enemyID, team]; Msg = [isChampion]
            map["EvilArena.Win"] = (s, p) =>
            {
                Obj(Me(s), "EvilArena")["IsChampion"] = true;
                return new JsonArray(true);
            };
            map["EvilArena.Fail"] = (s, p) => new JsonArray();

            // Player "GuildAcross": {IsPromoted, Score, WinCount, Team, Logs}; today "GuildAcross": {SignedUp, FightTimes, FailedTimes}
            // Msg = [info]
            map["GuildAcross.GetInfo"] = (s, p) =>
            {
                var player = Me(s);
                var g = Obj(player, "GuildAcross");
                var today = Obj(Obj(player, "Today"), "GuildAcross");
                var players = new JsonArray();
                if ((bool?)today["SignedUp"] ?? false)
                    players.Add(player["Player"]["ID"]?.ToString());
                return new JsonArray(new JsonObject
                {
                    ["IsPromoted"] = (bool?)g["IsPromoted"] ?? true,
                    ["SignedUp"] = (bool?)today["SignedUp"] ?? false,
                    ["Score"] = (int?)g["Score"] ?? 0,
                    ["WinCount"] = (int?)g["WinCount"] ?? 0,
                    ["TodayFightTimes"] = (int?)today["FightTimes"] ?? 0,
                    ["TodayFailedTimes"] = (int?)today["FailedTimes"] ?? 0,
                    ["SignUpStartTime"] = "00:00",
                    ["SignUpDeadline"] = "12:00",
                    ["FightStartTime"] = "12:00",
                    ["FightEndTime"] = "23:59",
                    ["Team"] = Arr(g, "Team").DeepClone(),
                    ["Guilds"] = state.Root["GuildAcrossGuilds"]?.DeepClone() ?? new JsonArray(),
                    ["Players"] = players,
                });
            };
            // P = [team]
            map["GuildAcross.SignUp"] = (s, p) =>
            {
                var player = Me(s);
                Obj(player, "GuildAcross")["Team"] = p[0]?.DeepClone();
                Obj(Obj(player, "Today"), "GuildAcross")["SignedUp"] = true;
                return new JsonArray();
            };
            // P = [stage]; Msg = [[guild, ...], [player, ...]]
            map["GuildAcross.GetLeaderBoard"] = (s, p) =>
            {
                Me(s);
                return new JsonArray(state.Root["GuildAcrossGuilds"]?.DeepClone() ?? new JsonArray(),
                    state.Root["GuildAcrossPlayers"]?.DeepClone() ?? new JsonArray());
            };
            // Msg = [enemy]
            map["GuildAcross.GetEnemy"] = (s, p) =>
            {
                Me(s);
                var enemies = state.Root["GuildAcrossPlayers"]?.AsArray();
                if (enemies == null || enemies.Count == 0)
                    throw new ActionError("暂无对手");
                return new JsonArray(enemies[new Random().Next(enemies.Count)].DeepClone());
            };
            // P = [enemyID, enemyGuildID]; Msg = [winCount, todayFightTimes]
            map["GuildAcross.Win"] = (s, p) =>
            {
                var player = Me(s);
                var g = Obj(player, "GuildAcross");
                var today = Obj(Obj(player, "Today"), "GuildAcross");
                int wins = ((int?)g["WinCount"] ?? 0) + 1;
                int fights = ((int?)today["FightTimes"] ?? 0) + 1;
                g["WinCount"] = wins;
                g["Score"] = ((int?)g["Score"] ?? 0) + (int)state.Config["GuildAcross"]["WinScore"];
                today["FightTimes"] = fights;
                AddGuildAcrossLog(state, g, p, true);
                return new JsonArray(wins, fights);
            };
            // P = [enemyID, enemyGuildID]; Msg = [todayFailedTimes, todayFightTimes]
            map["GuildAcross.Fail"] = (s, p) =>
            {
                var player = Me(s);
                var today = Obj(Obj(player, "Today"), "GuildAcross");
                int fails = ((int?)today["FailedTimes"] ?? 0) + 1;
                int fights = ((int?)today["FightTimes"] ?? 0) + 1;
                today["FailedTimes"] = fails;
                today["FightTimes"] = fights;
                var war = Obj(player, "GuildAcross");
                war["Score"] = ((int?)war["Score"] ?? 0) + (int)state.Config["GuildAcross"]["FailScore"];
                AddGuildAcrossLog(state, war, p, false);
                return new JsonArray(fails, fights);
            };
            // Msg = [[log, ...]]
            map["GuildAcross.GetMyFightLog"] = (s, p) => new JsonArray(Arr(Obj(Me(s), "GuildAcross"), "Logs").DeepClone());
            map["GuildAcross.GetFightLog"] = (s, p) => new JsonArray(Arr(Obj(Me(s), "GuildAcross"), "Logs").DeepClone());
        }

        // the team's life lost kept after a conquest fight
        private static JsonObject ConquestEnd(JsonObject player, JsonArray p)
        {
            var c = Obj(player, "Conquest");
            foreach (var el in p[1]?.AsArray() ?? new JsonArray())
                Obj(c, "Damage")[el[0].ToString()] = (float)el[1];
            return c;
        }

        // {ID, State, EnemyInfo: {Nickname, Team, Damage}}
        private static JsonObject ConquestFloor(ServerState state, JsonObject c, int id)
        {
            var damage = Obj(c, "Enemies")[id.ToString()]?.DeepClone() ?? new JsonArray(0f, 0f, 0f);
            return new JsonObject
            {
                ["ID"] = id,
                ["State"] = (int?)Obj(c, "States")[id.ToString()] ?? 0,
                ["EnemyInfo"] = new JsonObject
                {
                    ["Nickname"] = "远古守卫" + id,
                    ["Team"] = state.Root["ConquestEnemyTeam"]?.DeepClone() ?? new JsonArray(),
                    ["Damage"] = damage,
                },
            };
        }

        private static void AddGuildAcrossLog(ServerState state, JsonObject g, JsonArray p, bool win)
        {
            // the enemy as the match gave him (name, guild), else what the client said
            JsonNode enemy = null;
            foreach (var el in state.Root["GuildAcrossPlayers"]?.AsArray() ?? new JsonArray())
            {
                if (el["Player"]?["ID"]?.ToString() == p[0]?.ToString())
                    enemy = el["Player"].DeepClone();
            }
            Arr(g, "Logs").Add(new JsonObject
            {
                ["Enemy"] = enemy ?? new JsonObject { ["ID"] = p[0]?.ToString(), ["GuildID"] = p[1]?.ToString(), ["AvatarID"] = 1, ["Nickname"] = p[0]?.ToString(), ["Level"] = 1 },
                ["Time"] = ServerState.Now,
                ["Win"] = win,
            });
        }
    }
}
