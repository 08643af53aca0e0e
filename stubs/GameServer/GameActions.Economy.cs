// Stand-in for the game's servers: the economy actions (pay verification, shops, sign-in, tasks, activity rewards).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        private static void AddEconomy(ServerState state, Dictionary<string, Func<Session, JsonArray, JsonArray>> map)
        {
            // P = [channel, [[cpOrderID, productID], ...]] the pay channel's paid orders; Msg = [[[cpOrderID, productID], ...]]
            // those of this player's orders, now paid, for the client to consume
            map["Pay.VerifyOrder"] = (s, p) =>
            {
                var orders = Obj(Me(s), "Orders");
                var verified = new JsonArray();
                foreach (var kv in p[1].AsArray())
                {
                    var order = orders[kv[0].ToString()];
                    if (order == null || order["ID"].ToString() != kv[1]?.ToString())
                        continue;
                    order["Paid"] = true;
                    verified.Add(kv.DeepClone());
                }
                return new JsonArray(verified);
            };
            // Msg = [signInCount, normalSigned, vipSigned, [[itemID, bagAmount], ...]]: today's normal sign-in, and
            // the VIP double when the day asks a VIP level the player has
            map["SignIn.SignIn"] = (s, p) =>
            {
                var player = Me(s);
                var today = Obj(player, "Today");
                var signIn = Obj(player, "SignIn");
                int count = (int?)signIn["Count"] ?? 0;
                bool normal = (bool?)today["SignIn_Normal"] ?? false;
                bool vip = (bool?)today["SignIn_VIP"] ?? false;
                JsonNode day = null;
                foreach (var d in state.Root["SignIn"]["List"].AsArray())
                {
                    if ((int)d[0] == (normal ? count : count + 1))
                        day = d;
                }
                if (day == null)
                    throw new ActionError("本月签到已完成");
                var rewards = new JsonArray();
                if (!normal)
                {
                    signIn["Count"] = ++count;
                    today["SignIn_Normal"] = normal = true;
                    rewards.Add(new JsonArray((int)day[1], (int)day[2]));
                }
                if (!vip && (int)day[3] > 0 && ((int?)player["Player"]["VipLevel"] ?? 0) >= (int)day[3])
                {
                    today["SignIn_VIP"] = vip = true;
                    rewards.Add(new JsonArray((int)day[1], (int)day[2]));
                }
                if (rewards.Count == 0)
                    throw new ActionError("今日已签到");
                return new JsonArray(count, normal, vip, AddItems(player, rewards));
            };

            // P = [key, value]: task progress the client's checkers count
            map["Task.SetTaskStat"] = (s, p) => SetStat(Obj(Obj(Me(s), "Task"), "Stat"), p[0].ToString(), p[1]);
            map["Task.SetDailyTaskStat"] = (s, p) => SetStat(Obj(Obj(Obj(Me(s), "Today"), "DailyTask"), "Stat"), p[0].ToString(), p[1]);
            // P = [taskID]; Msg = [[[itemID, bagAmount], ...]]
            map["Task.GetTaskReward"] = (s, p) => TaskReward(state, Me(s), Obj(Me(s), "Task"), p[0]);
            map["Task.GetDailyTaskReward"] = (s, p) => TaskReward(state, Me(s), Obj(Obj(Me(s), "Today"), "DailyTask"), p[0]);

            // P = [activityID, taskID]; Msg = [[[itemID, bagAmount], ...]]
            map["Activity.GetTaskReward"] = (s, p) =>
            {
                var player = Me(s);
                JsonNode task = null;
                foreach (var activity in state.Root["Activities"]?.AsArray() ?? new JsonArray())
                {
                    if ((int)activity["ID"] == (int)p[0])
                        task = activity["Task"]?[p[1].ToString()];
                }
                if (task == null)
                    throw new ActionError("任务不存在");
                var rewarded = Obj(Obj(Obj(player, "ActivityTasks"), p[0].ToString()), "Reward");
                if ((bool?)rewarded[p[1].ToString()] ?? false)
                    throw new ActionError("奖励已领取");
                rewarded[p[1].ToString()] = true;
                return new JsonArray(AddItems(player, task["Reward"].DeepClone().AsArray()));
            };

            // P = [shopID]; Msg = [[[shopItemID, soldOut], ...], manual refreshes today, last refresh time]
            map["Shop.GetShopItem"] = (s, p) =>
            {
                var shop = PlayerShop(state, Me(s), p[0]);
                return new JsonArray(shop["Items"].DeepClone(), ManualRefreshes(Me(s), p[0]), (long)shop["LastTime"]);
            };
            // P = [shopID, index]; Msg = [currency left, [[itemID, bagAmount]]]
            map["Shop.Buy"] = (s, p) =>
            {
                var player = Me(s);
                var items = PlayerShop(state, player, p[0])["Items"].AsArray();
                int index = (int)p[1];
                if (index < 0 || index >= items.Count || (bool)items[index][1])
                    throw new ActionError("该物品已售罄");
                var row = state.Config["ShopItems"][items[index][0].ToString()];
                var bag = Obj(player, "Bag");
                string currency = row["CurrencyID"].ToString();
                int left = ((int?)bag[currency] ?? 0) - (int)row["CurrencyAmount"];
                if (left < 0)
                    throw new ActionError("货币不足");
                bag[currency] = left;
                items[index][1] = true;
                return new JsonArray(left, AddItems(player, new JsonArray(new JsonArray((int)row["ItemID"], (int)row["ItemAmount"]))));
            };
            // P = [shopID]; Msg = [currency left, [[shopItemID, soldOut], ...], manual refreshes today]
            map["Shop.RefreshShopItem"] = (s, p) =>
            {
                var player = Me(s);
                var cfg = state.Config["Shops"][p[0].ToString()];
                int times = ManualRefreshes(player, p[0]);
                int cost = (int)cfg["RefreshCost_a"] * (int)Math.Pow(2, times / (int)cfg["RefreshCost_b"]);
                var bag = Obj(player, "Bag");
                string currency = cfg["RefreshCurrency"].ToString();
                int left = ((int?)bag[currency] ?? 0) - cost;
                if (left < 0)
                    throw new ActionError("货币不足");
                bag[currency] = left;
                var shop = PlayerShop(state, player, p[0]);
                shop["Items"] = DrawShopItems(cfg, times + 1);
                Obj(Obj(player, "Today"), "ShopRefresh")[p[0].ToString()] = times + 1;
                return new JsonArray(left, shop["Items"].DeepClone(), times + 1);
            };
        }

        private static JsonArray TaskReward(ServerState state, JsonObject player, JsonObject tasks, JsonNode taskID)
        {
            var rewards = state.Config["TaskRewards"]?[taskID.ToString()];
            if (rewards == null)
                throw new ActionError("任务不存在");
            var rewarded = Obj(tasks, "Reward");
            if ((bool?)rewarded[taskID.ToString()] ?? false)
                throw new ActionError("奖励已领取");
            rewarded[taskID.ToString()] = true;
            return new JsonArray(AddItems(player, rewards.DeepClone().AsArray()));
        }

        private static int ManualRefreshes(JsonObject player, JsonNode shopID)
        {
            return (int?)Obj(Obj(player, "Today"), "ShopRefresh")[shopID.ToString()] ?? 0;
        }

        /// <summary>
        /// The player's goods of a shop, drawn anew when the last auto refresh hour ("AutoRefresh") has passed
        /// since they were drawn.
        /// </summary>
        private static JsonObject PlayerShop(ServerState state, JsonObject player, JsonNode shopID)
        {
            var cfg = state.Config["Shops"]?[shopID.ToString()];
            if (cfg == null)
                throw new ActionError("商店不存在");
            var shops = Obj(player, "Shops");
            var shop = shops[shopID.ToString()]?.AsObject();
            long last = ServerState.Now;
            var now = DateTimeOffset.FromUnixTimeSeconds(last).ToLocalTime();
            foreach (var hour in cfg["AutoRefresh"].AsArray())
            {
                var at = new DateTimeOffset(now.Year, now.Month, now.Day, (int)hour, 0, 0, now.Offset);
                if (at > now)
                    at = at.AddDays(-1);
                if (shop != null && (long)shop["LastTime"] < at.ToUnixTimeSeconds())
                    shop = null;
            }
            if (shop == null)
                shops[shopID.ToString()] = shop = new JsonObject { ["Items"] = DrawShopItems(cfg, 0), ["LastTime"] = last };
            return shop;
        }

        /// <summary>
        /// Slot goods from the shop's pool, starting at a place that moves with each draw.
        /// </summary>
        private static JsonArray DrawShopItems(JsonNode cfg, int draw)
        {
            var pool = cfg["Items"].AsArray();
            var items = new JsonArray();
            for (int i = 0; i < (int)cfg["Slot"] && i < pool.Count; i++)
                items.Add(new JsonArray((int)pool[(draw + i) % pool.Count], false));
            return items;
        }
    }
}
