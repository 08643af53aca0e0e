// Stand-in for the game's servers: the trial actions (team per chapter, start, win, sweep).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        // Player "Trial": {Team: {chapterID: [heroID, ...]}, Info: {mapID: {ClearRank}}}; today "Trial_<chapterID>_Played";
        // the client's Trial row (ChapterID, RewardPlayerExp, RewardHeroExp, SweepReward1/2), its TrialChapter row (EnterStamina, TrialType)
        // and the VIP row's Trial1_Enter / Trial2_Enter (the tries a day by the chapter's TrialType)
        private static void AddTrial(ServerState state, Dictionary<string, Func<Session, JsonArray, JsonArray>> map)
        {
            // P = [chapterID, [heroID, ...]]
            map["Trial.SetTeam"] = (s, p) =>
            {
                Obj(Obj(Me(s), "Trial"), "Team")[p[0].ToString()] = p[1]?.DeepClone() ?? new JsonArray();
                return new JsonArray();
            };
            // P = [mapID]; Msg = [stamina, staminaTime]
            map["Trial.Start"] = (s, p) =>
            {
                var player = Me(s);
                var cfg = TrialConfig(state, p[0]);
                TrialPlayed(state, player, cfg, 1, false);
                int enter = (int)state.Row("TrialChapter", cfg["ChapterID"])["EnterStamina"];
                if ((int)Stamina(state, player)["Value"] < enter)
                    throw new ActionError("体力不足");
                var stamina = SpendStamina(state, player, enter - WinStamina(enter));
                return new JsonArray((int)stamina["Value"], (long)stamina["Time"]);
            };
            // P = [mapID, clearRank, gold, [[itemID, amount], ...]];
            // Msg = [stamina, staminaTime, level, exp, [[heroLevel, heroExp] or null per team slot], gold, [[itemID, amount], ...], todayPlayed]
            map["Trial.GameWin"] = (s, p) =>
            {
                var player = Me(s);
                var cfg = TrialConfig(state, p[0]);
                int played = TrialPlayed(state, player, cfg, 1, true);
                var stamina = SpendStamina(state, player, WinStamina((int)state.Row("TrialChapter", cfg["ChapterID"])["EnterStamina"]));
                var info = Obj(Obj(Obj(player, "Trial"), "Info"), p[0].ToString());
                info["ClearRank"] = Math.Max((int?)info["ClearRank"] ?? 0, (int)p[1]);
                var me = AddPlayerExp(state, player, (int)cfg["RewardPlayerExp"]);
                var heroLevels = RewardHeroExp(state, player, Obj(Obj(player, "Trial"), "Team")[cfg["ChapterID"].ToString()]?.AsArray() ?? new JsonArray(), (int)cfg["RewardHeroExp"]);
                int gold = AddGold(player, (int)p[2]);
                var items = AddItems(player, p[3]?.AsArray() ?? new JsonArray());
                return new JsonArray((int)stamina["Value"], (long)stamina["Time"], (int)me["Level"], (int)me["Exp"], heroLevels, gold, items, played);
            };
            // P = [mapID, count, gold, [[itemID, amount], ...]]; Msg = [stamina, staminaTime, level, exp, gold, [[itemID, amount], ...], tickets or gem, todayPlayed]
            map["Trial.Sweep"] = (s, p) => TrialSweep(state, s, p, false);
            map["Trial.GemSweep"] = (s, p) => TrialSweep(state, s, p, true);
        }

        private static JsonArray TrialSweep(ServerState state, Session s, JsonArray p, bool useGem)
        {
            var player = Me(s);
            var cfg = TrialConfig(state, p[0]);
            int count = (int)p[1];
            if (((int?)Obj(Obj(Obj(player, "Trial"), "Info"), p[0].ToString())["ClearRank"] ?? 0) < 3)
                throw new ActionError("三星通关后才能扫荡");
            TrialPlayed(state, player, cfg, count, false);
            var bag = Obj(player, "Bag");
            string ticketID = FindItemByType(state, ItemTypeSweepTicket);
            int paid = useGem ? PayGem(state, player, int.Parse(state.Misc("Campaign.GemSweepCost")) * count) : ((int?)bag[ticketID] ?? 0) - count;
            if (paid < 0)
                throw new ActionError("扫荡券不足");
            var stamina = SpendStamina(state, player, (int)state.Row("TrialChapter", cfg["ChapterID"])["EnterStamina"] * count);
            if (!useGem)
                bag[ticketID] = paid;
            var me = AddPlayerExp(state, player, (int)cfg["RewardPlayerExp"] * count);
            var items = p[3]?.AsArray().DeepClone().AsArray() ?? new JsonArray();
            int gold = AddGold(player, SweepRewards(state, cfg, count, (int)p[2], items));
            var changed = AddItems(player, items);
            int played = TrialPlayed(state, player, cfg, count, true);
            return new JsonArray((int)stamina["Value"], (long)stamina["Time"], (int)me["Level"], (int)me["Exp"], gold, changed, paid, played);
        }

        private static JsonNode TrialConfig(ServerState state, JsonNode mapID)
        {
            var cfg = state.Row("Trial", mapID);
            if (cfg == null)
                throw new ActionError("关卡不存在");
            return cfg;
        }

        /// <summary>The chapter's tries today after <paramref name="count"/> more (counted when <paramref name="add"/>); refuses past the limit.</summary>
        private static int TrialPlayed(ServerState state, JsonObject player, JsonNode cfg, int count, bool add)
        {
            var today = Obj(player, "Today");
            string key = "Trial_" + cfg["ChapterID"] + "_Played";
            int played = ((int?)today[key] ?? 0) + count;
            int limit = (int)Vip(state, player, "Trial" + state.Row("TrialChapter", cfg["ChapterID"])["TrialType"] + "_Enter");
            if (limit > 0 && played > limit)
                throw new ActionError("今日挑战次数已用完");
            if (add)
                today[key] = played;
            return played;
        }
    }
}
