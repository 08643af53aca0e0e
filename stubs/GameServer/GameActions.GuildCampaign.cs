// Stand-in for the game's servers: the guild campaign actions (lock a level, start, game over, cancel).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        private const int PrepareNone = 0, PrepareInPrepare = 2, PrepareInPlay = 3;

        // Guild "Campaign" = the GetProgress answer [chapterID, mapID, [[[enemyID, life], ...] per wave], [box taken, ...], 0, difficulty, openStamp, nextBoxStar];
        // Guild "CampaignPrepare": {Player, State, Time} (the member who holds the level); Guild "CampaignDamage": {playerID: damage};
        // Player "Today" "GuildCampaign_Played"; Misc Campaign.Guild.PrepareTimeLimit, TimeLimit, PlayLimit, Cost; the guild chapters are the
        // client's Chapter rows of ChapterType 3; Config "GuildCampaign": {OpenTime, Boxes: {chapterID: [{Star, Reward}, ...]}}
        private static void AddGuildCampaign(ServerState state, Dictionary<string, Func<Session, JsonArray, JsonArray>> map)
        {
            // P = [chapterID (-1 when none is open), difficulty]; Msg = [chapterID, prestige]: an elder or the master opens the chapter again, for prestige
            map["GuildCampaign.OpenTeamCampaign"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                if (GuildDuty(guild, s) < GuildElder)
                    throw new ActionError("此操作需要更高权限");
                var progress = guild["Campaign"]?.AsArray();
                if (progress != null && (int)progress[0] != -1 && !GuildCampaignCleared(progress))
                    throw new ActionError("公会副本尚未通关");
                var cfg = state.Config["GuildCampaign"];
                int prestige = ((int?)guild["Prestige"] ?? 0) - int.Parse(state.Misc("Campaign.Guild.Cost"));
                if (prestige < 0)
                    throw new ActionError("公会声望不足");
                var chapter = state.Row("Chapter", p[0]);
                if (chapter == null || (int)chapter["ChapterType"] != 3)
                    chapter = state.Table("Chapter").First(row => (int)row["ChapterType"] == 3);
                int first = (int)state.Table("Campaign").First(row => (int)row["ChapterID"] == (int)chapter["ID"] && (int)row["IndexInChapter"] == 0)["ID"];
                var boxes = cfg["Boxes"][chapter["ID"].ToString()].AsArray();
                guild["Prestige"] = prestige;
                guild["Campaign"] = new JsonArray((int)chapter["ID"], first, new JsonArray(), new JsonArray(boxes.Select(box => (JsonNode)0).ToArray()), 0, (int)p[1],
                    ServerState.Now + (long)cfg["OpenTime"], (int)boxes[0]["Star"]);
                guild.Remove("CampaignPrepare");
                guild.Remove("CampaignDamage");
                return new JsonArray((int)chapter["ID"], prestige);
            };
            // P = [mapID]; Msg = [enemy life, prepare state (0 = the level is now the player's), the holder's card, prepare start]
            map["GuildCampaign.EnterPrepare"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                var progress = GuildCampaignAt(guild, p[0]);
                var holder = GuildCampaignHolder(state, guild);
                if (holder != null && holder["Player"].ToString() != s.UserID.ToString())
                    return new JsonArray(progress[2].DeepClone(), (int)holder["State"], Card(state, holder["Player"].ToString()), (long)holder["Time"]);
                guild["CampaignPrepare"] = new JsonObject { ["Player"] = s.UserID.ToString(), ["State"] = PrepareInPrepare, ["Time"] = ServerState.Now };
                return new JsonArray(progress[2].DeepClone(), PrepareNone, new JsonObject(), ServerState.Now);
            };
            // P = [mapID]; Msg = [stamina, staminaTime]: the holder starts the fight
            map["GuildCampaign.Start"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                GuildCampaignAt(guild, p[0]);
                var holder = GuildCampaignHolder(state, guild);
                if (holder == null || holder["Player"].ToString() != s.UserID.ToString())
                    throw new ActionError("准备时间已过，请重新进入");
                var player = Me(s);
                if (((int?)Obj(player, "Today")["GuildCampaign_Played"] ?? 0) >= int.Parse(state.Misc("Campaign.Guild.PlayLimit")))
                    throw new ActionError("剩余挑战次数不足");
                var stamina = Stamina(state, player);
                if ((int)stamina["Value"] < ((int?)CampaignConfig(state, p[0])["EnterStamina"] ?? 0))
                    throw new ActionError("体力不足");
                holder["State"] = PrepareInPlay;
                holder["Time"] = ServerState.Now;
                return new JsonArray((int)stamina["Value"], (long)stamina["Time"]);
            };
            // P = [mapID, clearRank, gold, [[itemID, amount], ...], enemy life ([] when all are dead), damage];
            // Msg = [stamina, staminaTime, level, exp, [[heroLevel, heroExp], ...], gold, [[itemID, amount], ...], todayPlayed]
            map["GuildCampaign.GameOver"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                var progress = GuildCampaignAt(guild, p[0]);
                var player = Me(s);
                var cfg = CampaignConfig(state, p[0]);
                var stamina = SpendStamina(state, player, (int?)cfg["EnterStamina"] ?? 0);
                var life = p[4]?.AsArray() ?? new JsonArray();
                if (life.Count == 0)
                {
                    // the level is cleared: on to the next level, or the last one stays with nobody alive
                    string next = ((int)p[0] + 1).ToString();
                    if (state.Row("Campaign", next) != null)
                    {
                        progress[1] = int.Parse(next);
                        progress[2] = new JsonArray();
                    }
                    else
                    {
                        progress[2] = new JsonArray(new JsonArray());
                    }
                }
                else
                {
                    progress[2] = life.DeepClone();
                }
                var damage = Obj(guild, "CampaignDamage");
                string me = s.UserID.ToString();
                damage[me] = ((long?)damage[me] ?? 0) + (long)p[5];
                guild.Remove("CampaignPrepare");
                var today = Obj(player, "Today");
                int played = ((int?)today["GuildCampaign_Played"] ?? 0) + 1;
                today["GuildCampaign_Played"] = played;
                var info = AddPlayerExp(state, player, (int?)cfg["RewardPlayerExp"] ?? 0);
                var heroLevels = RewardHeroExp(state, player, Arr(Obj(player, "Campaign"), "Team"), (int?)cfg["RewardHeroExp"] ?? 0);
                // the battle's coins and the damage's gold (Misc Campaign.Guild.DamageGoldRatio), as the client's result board shows them
                int gold = AddGold(player, (int)p[2] + (int)(float.Parse(state.Misc("Campaign.Guild.DamageGoldRatio")) * (long)p[5]));
                var items = AddItems(player, p[3]?.AsArray() ?? new JsonArray());
                return new JsonArray((int)stamina["Value"], (long)stamina["Time"], (int)info["Level"], (int)info["Exp"], heroLevels, gold, items, played);
            };
            // P = [box number from 1]; Msg = [[[itemID, amount], ...] won, [[itemID, bag amount], ...], the next box's star (0 = none left)]
            map["GuildCampaign.GetTeamReward"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                var progress = guild["Campaign"]?.AsArray();
                if (progress == null || (int)progress[0] == -1)
                    throw new ActionError("公会副本未开启");
                var cfg = state.Config["GuildCampaign"];
                var boxes = cfg["Boxes"][progress[0].ToString()].AsArray();
                var taken = progress[3].AsArray();
                int box = (int)p[0] - 1;
                if (box < 0 || box >= boxes.Count || (int)taken[box] >= 1)
                    throw new ActionError("宝箱已领取");
                int star = 3 * (int)state.Row("Campaign", progress[1])["IndexInChapter"] + (GuildCampaignCleared(progress) ? 3 : 0);
                if (star < (int)boxes[box]["Star"])
                    throw new ActionError("评分不足，无法领取");
                taken[box] = 1;
                var reward = boxes[box]["Reward"].AsArray();
                var items = AddItems(Me(s), reward);
                int next = box + 1 < boxes.Count ? (int)boxes[box + 1]["Star"] : 0;
                progress[7] = next;
                return new JsonArray(reward.DeepClone(), items, next);
            };
            // Msg = [the player's rank (0 = none), [card + {ranking, Damage}, ...] by damage]
            map["GuildCampaign.GetTeamLeaderBoard"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                var list = new JsonArray();
                int mine = 0;
                foreach (var pair in Obj(guild, "CampaignDamage").OrderByDescending(pair => (long)pair.Value))
                {
                    var card = Card(state, pair.Key);
                    card["ranking"] = list.Count + 1;
                    card["Damage"] = (long)pair.Value;
                    list.Add(card);
                    if (pair.Key == s.UserID.ToString())
                        mine = list.Count;
                }
                return new JsonArray(mine, list);
            };
            // the player gives the level back
            map["GuildCampaign.CancelPrepare"] = (s, p) =>
            {
                var guild = MyGuildOrError(state, s);
                if (guild["CampaignPrepare"]?["Player"]?.ToString() == s.UserID.ToString())
                    guild.Remove("CampaignPrepare");
                return new JsonArray();
            };
        }

        private static JsonArray GuildCampaignAt(JsonObject guild, JsonNode mapID)
        {
            var progress = guild["Campaign"]?.AsArray();
            if (progress == null || (int)progress[0] == -1)
                throw new ActionError("公会副本未开启");
            if ((int)progress[1] != (int)mapID)
                throw new ActionError("此关卡尚未解锁");
            return progress;
        }

        /// <summary>The last level is beaten: nobody alive in its one wave.</summary>
        private static bool GuildCampaignCleared(JsonArray progress)
        {
            var life = progress[2].AsArray();
            return life.Count == 1 && life[0].AsArray().Count == 0;
        }

        /// <summary>The member who holds the guild's level, or null when nobody does or his time is up.</summary>
        private static JsonObject GuildCampaignHolder(ServerState state, JsonObject guild)
        {
            var holder = guild["CampaignPrepare"]?.AsObject();
            if (holder == null)
                return null;
            int limit = int.Parse(state.Misc((int)holder["State"] == PrepareInPlay ? "Campaign.Guild.TimeLimit" : "Campaign.Guild.PrepareTimeLimit"));
            if (ServerState.Now - (long)holder["Time"] > limit)
            {
                guild.Remove("CampaignPrepare");
                return null;
            }
            return holder;
        }
    }
}
