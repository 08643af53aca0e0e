// Stand-in for the game's servers: the campaign actions (team, start, win, sweep, elite reset).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        // Player "Campaign": {Team, Info: {mapID: {ClearRank}}}; "Stamina": {Value, Time};
        // a level's stamina, exp and sweep rewards are its row of the client's Campaign table
        private static void AddCampaign(ServerState state, Dictionary<string, Func<Session, JsonArray, JsonArray>> map)
        {
            // P = [[heroID, ...]]
            map["Campaign.SetTeam"] = (s, p) =>
            {
                Obj(Me(s), "Campaign")["Team"] = p[0]?.DeepClone() ?? new JsonArray();
                return new JsonArray();
            };
            // P = [mapID]; Msg = [stamina, staminaTime]
            map["Campaign.Start"] = (s, p) =>
            {
                var player = Me(s);
                var cfg = CampaignConfig(state, p[0]);
                CheckPlayLimit(state, player, cfg, p[0], 1);
                int enter = (int?)cfg["EnterStamina"] ?? 0;
                if ((int)Stamina(state, player)["Value"] < enter)
                    throw new ActionError("体力不足");
                var stamina = SpendStamina(state, player, enter - WinStamina(enter));
                return new JsonArray((int)stamina["Value"], (long)stamina["Time"]);
            };
            // P = [mapID, clearRank, gold, [[itemID, amount], ...]];
            // Msg = [stamina, staminaTime, level, exp, [[heroLevel, heroExp], ...], gold, [[itemID, amount], ...], todayPlayed]
            map["Campaign.GameWin"] = (s, p) =>
            {
                var player = Me(s);
                var cfg = CampaignConfig(state, p[0]);
                var stamina = SpendStamina(state, player, WinStamina((int?)cfg["EnterStamina"] ?? 0));
                var info = Obj(Obj(Obj(player, "Campaign"), "Info"), p[0].ToString());
                info["ClearRank"] = Math.Max((int?)info["ClearRank"] ?? 0, (int)p[1]);
                var me = AddPlayerExp(state, player, (int?)cfg["RewardPlayerExp"] ?? 0);
                var heroLevels = RewardHeroExp(state, player, Arr(Obj(player, "Campaign"), "Team"), (int?)cfg["RewardHeroExp"] ?? 0);
                int gold = AddGold(player, (int)p[2]);
                var items = AddItems(player, p[3]?.AsArray() ?? new JsonArray());
                int played = AddPlayed(player, p[0], 1);
                return new JsonArray((int)stamina["Value"], (long)stamina["Time"], (int)me["Level"], (int)me["Exp"], heroLevels, gold, items, played);
            };
            // P = [mapID, count, gold, [[itemID, amount], ...]]; Msg = [stamina, staminaTime, level, exp, gold, [[itemID, amount], ...], tickets or gem, todayPlayed]
            map["Campaign.Sweep"] = (s, p) => Sweep(state, s, p, false);
            map["Campaign.GemSweep"] = (s, p) => Sweep(state, s, p, true);
            // P = [mapID]; Msg = [gem, todayResetTimes]
            map["Campaign.BuyEliteTicket"] = (s, p) =>
            {
                var player = Me(s);
                var today = Obj(player, "Today");
                string key = "Campaign_ResetElite_" + p[0];
                int times = (int?)today[key] ?? 0;
                int gem = PayGem(state, player, int.Parse(state.Misc("Campaign.Elite.ResetGemCost_a")) * (1 << (times / int.Parse(state.Misc("Campaign.Elite.ResetGemCost_b")))));
                today[key] = times + 1;
                today["Campaign_" + p[0] + "_Played"] = 0;
                return new JsonArray(gem, times + 1);
            };
            // Msg = [my ranking or 0, [card + Ranking, CampaignRank, ...]] by the stars of the cleared levels
            map["Campaign.GetLeaderBoard"] = (s, p) => RankPlayers(state, s, player =>
            {
                int stars = 0;
                foreach (var kv in player["Campaign"]?["Info"]?.AsObject() ?? new JsonObject())
                    stars += (int?)kv.Value["ClearRank"] ?? 0;
                return stars > 0 ? stars : (int?)null;
            }, (card, player, stars) => card["CampaignRank"] = stars);
        }

        private static JsonArray Sweep(ServerState state, Session s, JsonArray p, bool useGem)
        {
            var player = Me(s);
            var cfg = CampaignConfig(state, p[0]);
            int count = (int)p[1];
            if (((int?)Obj(Obj(Obj(player, "Campaign"), "Info"), p[0].ToString())["ClearRank"] ?? 0) < 3)
                throw new ActionError("三星通关后才能扫荡");
            CheckPlayLimit(state, player, cfg, p[0], count);
            var bag = Obj(player, "Bag");
            string ticketID = FindItemByType(state, ItemTypeSweepTicket);
            int paid;
            if (useGem)
            {
                paid = PayGem(state, player, int.Parse(state.Misc("Campaign.GemSweepCost")) * count);
            }
            else
            {
                paid = ((int?)bag[ticketID] ?? 0) - count;
                if (paid < 0)
                    throw new ActionError("扫荡券不足");
            }
            var stamina = SpendStamina(state, player, ((int?)cfg["EnterStamina"] ?? 0) * count);
            if (!useGem)
                bag[ticketID] = paid;
            var me = AddPlayerExp(state, player, ((int?)cfg["RewardPlayerExp"] ?? 0) * count);
            var items = p[3]?.AsArray().DeepClone().AsArray() ?? new JsonArray();
            int gold = AddGold(player, SweepRewards(state, cfg, count, (int)p[2], items));
            var changed = AddItems(player, items);
            int played = AddPlayed(player, p[0], count);
            return new JsonArray((int)stamina["Value"], (long)stamina["Time"], (int)me["Level"], (int)me["Exp"], gold, changed, paid, played);
        }

        private static JsonNode CampaignConfig(ServerState state, JsonNode mapID)
        {
            var cfg = state.Row("Campaign", mapID);
            if (cfg == null)
                throw new ActionError("关卡不存在");
            return cfg;
        }

        /// <summary>
        /// A sweep's rewards, count times the level row's SweepReward1/2 (Campaign or Trial): the gold added to the gold
        /// given, which it returns, the other items to items.
        /// </summary>
        private static int SweepRewards(ServerState state, JsonNode cfg, int count, int gold, JsonArray items)
        {
            for (int i = 1; i <= 2; i++)
            {
                var rewardID = cfg["SweepReward" + i + "_ID"];
                if (rewardID == null)
                    continue;
                int amount = (int)cfg["SweepReward" + i + "_Amount"];
                if (rewardID.ToString() == FindItemByType(state, ItemTypeGold))
                    gold += amount * count;
                else
                    items.Add(new JsonArray((int)rewardID, amount * count));
            }
            return gold;
        }

        /// <summary>
        /// Refuses more plays today than the level's limit, as the client's CampaignData.PlayLimit takes it by its chapter's
        /// type: elite (2) Misc Campaign.Elite.PlayLimit, guild (3) Campaign.Guild.PlayLimit, else none.
        /// </summary>
        private static void CheckPlayLimit(ServerState state, JsonObject player, JsonNode cfg, JsonNode mapID, int count)
        {
            int type = (int)state.Row("Chapter", cfg["ChapterID"])["ChapterType"];
            int limit = type == 2 ? int.Parse(state.Misc("Campaign.Elite.PlayLimit")) : type == 3 ? int.Parse(state.Misc("Campaign.Guild.PlayLimit")) : 0;
            if (limit > 0 && ((int?)Obj(player, "Today")["Campaign_" + mapID + "_Played"] ?? 0) + count > limit)
                throw new ActionError("今日挑战次数已用完");
        }

        private static int AddPlayed(JsonObject player, JsonNode mapID, int count)
        {
            var today = Obj(player, "Today");
            string key = "Campaign_" + mapID + "_Played";
            int played = ((int?)today[key] ?? 0) + count;
            today[key] = played;
            return played;
        }

        /// <summary>
        /// The player's stamina {Value, Time} as the client reckons it (MeInfo.Stamina): the team level's MaxStamina times the
        /// VIP level's rate, a point back every Stamina.RestoreTime seconds (times the VIP rate) below it; full when absent.
        /// </summary>
        private static JsonObject Stamina(ServerState state, JsonObject player)
        {
            var levels = state.Table("Player");
            int level = Math.Min((int)player["Player"]["Level"], levels.Count);
            return Restored(player, "Stamina", (int)((int)levels[level - 1]["MaxStamina"] * Vip(state, player, "MaxStamina")),
                (int)(int.Parse(state.Misc("Stamina.RestoreTime")) * Vip(state, player, "StaRestoreRate")));
        }

        /// <summary>
        /// Team exp to the player's "Player" {Level, Exp}, which it returns: the team levels up as its exp passes each level's
        /// total (the client's Player rows' Exp) and takes the StaminaReward of each level it reaches, over the new maximum, into
        /// its "Stamina" (the node that Stamina and SpendStamina gave the caller, so the answer's stamina carries it).
        /// </summary>
        private static JsonNode AddPlayerExp(ServerState state, JsonObject player, int exp)
        {
            var me = player["Player"];
            me["Exp"] = ((int?)me["Exp"] ?? 0) + exp;
            while (state.Row("Player", "Level", (int)me["Level"] + 1) != null && (int)me["Exp"] >= (int)state.Row("Player", "Level", me["Level"])["Exp"])
            {
                me["Level"] = (int)me["Level"] + 1;
                var stamina = Stamina(state, player);
                stamina["Value"] = (int)stamina["Value"] + (int)state.Row("Player", "Level", me["Level"])["StaminaReward"];
            }
            return me;
        }

        private static JsonObject SpendStamina(ServerState state, JsonObject player, int cost)
        {
            var stamina = Stamina(state, player);
            int value = (int)stamina["Value"] - cost;
            if (value < 0)
                throw new ActionError("体力不足");
            stamina["Value"] = value;
            return stamina;
        }

        /// <summary>
        /// A value that comes back a point every restoreTime seconds below max ({Value, Time}, as the client's AutoRestoreValue
        /// reads it), brought up to now: Time is when the last point came back, or now when full; full when absent.
        /// </summary>
        private static JsonObject Restored(JsonObject player, string key, int max, int restoreTime)
        {
            long now = ServerState.Now;
            var node = player[key]?.AsObject();
            if (node == null)
                player[key] = node = new JsonObject { ["Value"] = max, ["Time"] = now };
            int value = (int)node["Value"];
            long time = (long?)node["Time"] ?? now;
            if (value < max && restoreTime > 0)
            {
                long back = Math.Min((now - time) / restoreTime, max - value);
                value += (int)back;
                time += back * restoreTime;
            }
            node["Value"] = value;
            node["Time"] = value >= max ? now : time;
            return node;
        }

        /// <summary>The player's VIP level's value in a column of the client's VIP table.</summary>
        private static double Vip(ServerState state, JsonObject player, string column)
        {
            var rows = state.Table("VIP");
            return (double)rows[Math.Min((int?)player["Player"]["VipLevel"] ?? 0, rows.Count - 1)][column];
        }

        /// <summary>
        /// A won level's hero exp to each hero of the team, who levels up by it; [[heroLevel, heroExp] or null per team slot]
        /// </summary>
        private static JsonArray RewardHeroExp(ServerState state, JsonObject player, JsonArray team, int exp)
        {
            var heroLevels = new JsonArray();
            foreach (var id in team)
            {
                var hero = Obj(player, "Hero")[id?.ToString() ?? ""];
                heroLevels.Add(hero == null ? null : AddHeroExp(state, player, hero, exp));
            }
            return heroLevels;
        }

        /// <summary>
        /// The part of a level's stamina taken at the win, as the client takes it (CampaignInfo.GameWin); the rest is taken at the start.
        /// </summary>
        private static int WinStamina(int enterStamina)
        {
            return enterStamina * 5 / 6;
        }

        private static int AddGold(JsonObject player, int amount)
        {
            var bag = Obj(player, "Bag");
            int gold = ((int?)bag["1"] ?? 0) + amount;
            bag["1"] = gold;
            return gold;
        }

        private static int PayGem(ServerState state, JsonObject player, int cost)
        {
            var bag = Obj(player, "Bag");
            string gemID = FindItemByType(state, ItemTypeGem);
            int gem = ((int?)bag[gemID] ?? 0) - cost;
            if (gem < 0)
                throw new ActionError("钻石不足");
            bag[gemID] = gem;
            return gem;
        }
    }
}
