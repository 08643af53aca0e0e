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
            // Player "Conquest": {Current, States: {id: 0 unpassed / 1 passed / 2 rewarded}, Damage: {heroID: lost}, Team, Enemies: {id: [lost, ...]}};
            // the chest: the client's Conquest row's Gold and ConquestCoin; Root "ConquestEnemyTeam": the guards' heroes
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
            // P = [id]; Msg = [[[itemID, amount], ...], [[itemID, amount now], ...]]: a passed floor's chest (the Conquest row's Gold and ConquestCoin)
            map["Conquest.GetReward"] = (s, p) =>
            {
                var player = Me(s);
                var states = Obj(Obj(player, "Conquest"), "States");
                if (((int?)states[p[0].ToString()] ?? 0) != 1)
                    throw new ActionError("该关卡奖励不可领取");
                states[p[0].ToString()] = 2;
                var row = state.Row("Conquest", p[0]);
                var items = new JsonArray(new JsonArray(int.Parse(FindItemByType(state, ItemTypeGold)), (int)row["Gold"]), new JsonArray(int.Parse(FindItemByType(state, ItemTypeConquestCoin)), (int)row["ConquestCoin"]));
                return new JsonArray(items.DeepClone(), AddItems(player, items));
            };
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

            // Player "EvilArena": {IsChampion, PlayTimes, Team, ComboSkill}; "EvilArenaDefender" and "EvilArenaChampion": {Player fields, ReignTime(, Team)}
            // Msg = [isChampion, playTimes, previous champion, [{IsChampion, PlayTimes}, ...] of every player who took part]
            map["EvilArena.GetState"] = (s, p) =>
            {
                var e = Obj(Me(s), "EvilArena");
                var challengers = new JsonArray();
                foreach (var player in state.Players)
                {
                    var other = player.Value["EvilArena"];
                    if (other != null)
                        challengers.Add(new JsonObject { ["IsChampion"] = (bool?)other["IsChampion"] ?? false, ["PlayTimes"] = (int?)other["PlayTimes"] ?? 3 });
                }
                return new JsonArray((bool?)e["IsChampion"] ?? false, (int?)e["PlayTimes"] ?? 3, state.Root["EvilArenaChampion"].DeepClone(), challengers);
            };
            // Msg = [[defender]]
            map["EvilArena.RefreshEnemy"] = (s, p) =>
            {
                Me(s);
                return new JsonArray(new JsonArray(state.Root["EvilArenaDefender"].DeepClone()));
            };
            // P = [type]; Msg = [[champion, ...]]: the previous champion and the players who are champions now
            map["EvilArena.GetLeaderBoard"] = (s, p) =>
            {
                Me(s);
                var list = new JsonArray(state.Root["EvilArenaChampion"].DeepClone());
                foreach (var player in state.Players)
                {
                    if ((bool?)player.Value["EvilArena"]?["IsChampion"] ?? false)
                        list.Add(PlayerInfo(player.Value.AsObject()));
                }
                return new JsonArray(list);
            };
            // P = [enemyID]; Msg = [playTimes]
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

            // Player "GuildAcross": {IsPromoted, Score, WinCount, FailCount, Scores: [by stage], Team, Logs}; today "GuildAcross":
            // {SignedUp, FightTimes, FailedTimes}. "GuildAcrossGuilds": the guilds in the war, Scores [by stage reached], a guild
            // of this server under its own ID (Count: its members signed up today); "GuildAcrossPlayers": the other servers'
            // players ("s<zone>_<id>"), matched as enemies.
            // A guild and its members fight in the last stage the guild has reached.
            // Msg = [info]
            map["GuildAcross.GetInfo"] = (s, p) =>
            {
                var player = Me(s);
                var g = Obj(player, "GuildAcross");
                var today = Obj(Obj(player, "Today"), "GuildAcross");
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
                    ["Guilds"] = WarGuilds(state, WarStage(WarGuild(state, player))),
                    ["Players"] = SignedUpMembers(state, player["Player"]["Guild"]?["ID"]?.ToString()),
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
            // P = [stage]; Msg = [[guild, ...], [player, ...]]: those that reached the stage, by their score in it
            map["GuildAcross.GetLeaderBoard"] = (s, p) =>
            {
                Me(s);
                int stage = (int)p[0];
                var players = new List<JsonObject>();
                foreach (var el in state.Root["GuildAcrossPlayers"]?.AsArray() ?? new JsonArray())
                {
                    if (InStage(el, stage))
                        players.Add(el.DeepClone().AsObject());
                }
                foreach (var kv in state.Players)
                {
                    var war = kv.Value["GuildAcross"]?.AsObject();
                    var guild = WarGuild(state, kv.Value.AsObject());
                    if (war == null || guild == null || !InStage(war, stage))
                        continue;
                    var card = Card(state, kv.Key);
                    card["GuildID"] = guild["ID"]?.DeepClone();
                    card["GuildName"] = guild["Name"]?.DeepClone();
                    players.Add(new JsonObject
                    {
                        ["Player"] = card, ["ZoneID"] = guild["ZoneID"]?.DeepClone(), ["WinCount"] = (int?)war["WinCount"] ?? 0,
                        ["FailCount"] = (int?)war["FailCount"] ?? 0, ["Scores"] = war["Scores"].DeepClone(),
                    });
                }
                return new JsonArray(WarGuilds(state, stage), RankByStage(players, stage));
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
                var g = GuildAcrossResult(state, Me(s), p, true);
                return new JsonArray((int)g["WinCount"], (int)s.Player["Today"]["GuildAcross"]["FightTimes"]);
            };
            // P = [enemyID, enemyGuildID]; Msg = [todayFailedTimes, todayFightTimes]
            map["GuildAcross.Fail"] = (s, p) =>
            {
                GuildAcrossResult(state, Me(s), p, false);
                var today = s.Player["Today"]["GuildAcross"];
                return new JsonArray((int)today["FailedTimes"], (int)today["FightTimes"]);
            };
            // Msg = [[log, ...]]: mine; the guild's: every member's, with his PlayerID
            map["GuildAcross.GetMyFightLog"] = (s, p) => new JsonArray(Arr(Obj(Me(s), "GuildAcross"), "Logs").DeepClone());
            map["GuildAcross.GetFightLog"] = (s, p) =>
            {
                var logs = new JsonArray();
                foreach (var member in Obj(MyGuildOrError(state, s), "Members"))
                {
                    foreach (var log in state.Players[member.Key]?["GuildAcross"]?["Logs"]?.AsArray() ?? new JsonArray())
                    {
                        var el = log.DeepClone().AsObject();
                        el["PlayerID"] = member.Key;
                        logs.Add(el);
                    }
                }
                return new JsonArray(logs);
            };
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

        /// <summary>A fought match: the day's counts, the player's record and scores, his guild's score in its stage, the log.</summary>
        private static JsonObject GuildAcrossResult(ServerState state, JsonObject player, JsonArray p, bool win)
        {
            var g = Obj(player, "GuildAcross");
            var today = Obj(Obj(player, "Today"), "GuildAcross");
            string result = win ? "WinCount" : "FailCount";
            g[result] = ((int?)g[result] ?? 0) + 1;
            today["FightTimes"] = ((int?)today["FightTimes"] ?? 0) + 1;
            if (!win)
                today["FailedTimes"] = ((int?)today["FailedTimes"] ?? 0) + 1;
            int score = int.Parse(state.Misc(win ? "GuildAcross.WinScore" : "GuildAcross.FailScore"));
            g["Score"] = ((int?)g["Score"] ?? 0) + score;
            var guild = WarGuild(state, player);
            int stage = WarStage(guild);
            AddWarScore(g, stage, score);
            if (guild != null)
                AddWarScore(guild, stage, score);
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
            return g;
        }

        /// <summary>The war entry of the player's guild, or null when it is not in the war.</summary>
        private static JsonObject WarGuild(ServerState state, JsonObject player)
        {
            string id = player["Player"]["Guild"]?["ID"]?.ToString();
            foreach (var guild in state.Root["GuildAcrossGuilds"]?.AsArray() ?? new JsonArray())
            {
                if (id != null && guild["ID"]?.ToString() == id)
                    return guild.AsObject();
            }
            return null;
        }

        /// <summary>The stage a guild fights in: the last it has a score for.</summary>
        private static int WarStage(JsonObject guild)
        {
            return guild == null ? 0 : Math.Max(0, Arr(guild, "Scores").Count - 1);
        }

        private static void AddWarScore(JsonObject war, int stage, int score)
        {
            var scores = Arr(war, "Scores");
            while (scores.Count <= stage)
                scores.Add(null);
            scores[stage] = ((int?)scores[stage] ?? 0) + score;
        }

        /// <summary>Whether a guild or player has a score in the stage (has fought in it).</summary>
        private static bool InStage(JsonNode war, int stage)
        {
            var scores = war["Scores"]?.AsArray();
            return scores != null && scores.Count > stage && scores[stage] != null;
        }

        private static JsonArray WarGuilds(ServerState state, int stage)
        {
            var guilds = new List<JsonObject>();
            foreach (var el in state.Root["GuildAcrossGuilds"]?.AsArray() ?? new JsonArray())
            {
                if (!InStage(el, stage))
                    continue;
                var guild = el.DeepClone().AsObject();
                if (state.Root["Guilds"][guild["ID"].ToString()] != null)
                    guild["Count"] = SignedUpMembers(state, guild["ID"].ToString()).Count;
                guilds.Add(guild);
            }
            return RankByStage(guilds, stage);
        }

        /// <summary>The IDs of the members of a guild of this server who signed up for the war today.</summary>
        private static JsonArray SignedUpMembers(ServerState state, string guildID)
        {
            var list = new JsonArray();
            foreach (var kv in state.Root["Guilds"][guildID ?? string.Empty]?["Members"]?.AsObject() ?? new JsonObject())
            {
                if ((bool?)state.Players[kv.Key]?["Today"]?["GuildAcross"]?["SignedUp"] ?? false)
                    list.Add(kv.Key);
            }
            return list;
        }

        /// <summary>The entries with their Score in the stage and Ranking, best first.</summary>
        private static JsonArray RankByStage(List<JsonObject> entries, int stage)
        {
            foreach (var el in entries)
                el["Score"] = (int)el["Scores"][stage];
            entries.Sort((a, b) => ((int)b["Score"]).CompareTo((int)a["Score"]));
            var list = new JsonArray();
            foreach (var el in entries)
            {
                el["Ranking"] = list.Count + 1;
                list.Add(el);
            }
            return list;
        }
    }
}
