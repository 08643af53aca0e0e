// Stand-in for the game's servers: the economy actions (pay verification, shops, sign-in, tasks, activity rewards and exchanges, growth fund, carnival, activity shops, reward boxes and month card tickets).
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
            // P = [turntableID]; Msg = [orderID, cpOrderID, price, ext]: an order for the turn that costs money
            map["Turn.RequestOrder"] = (s, p) =>
            {
                var turn = state.Root["Turntable"];
                if (turn == null || (int)turn["ID"] != (int)p[0])
                    throw new ActionError("活动不存在");
                var costs = turn["Cost"].AsArray();
                int times = TurnTimes(Me(s), turn);
                if (times >= costs.Count)
                    throw new ActionError("次数已用完");
                foreach (var row in state.Table("IAP"))
                {
                    if ((int)row["OrderType"] != OrderTypes["Turntable"] || (int)row["Price"] != (int)costs[times][1])
                        continue;
                    string cpOrderID = Guid.NewGuid().ToString("N");
                    Obj(Me(s), "Orders")[cpOrderID] = new JsonObject { ["ID"] = (int)row["ID"], ["Paid"] = false, ["Turntable"] = (int)p[0] };
                    return new JsonArray((int)row["ID"], cpOrderID, (int)row["Price"], new JsonObject());
                }
                throw new ActionError("该价格无可用的订单");
            };
            // Msg as Turn.Turn's, for a paid turn order not yet given
            map["Turn.GetReward"] = (s, p) =>
            {
                var player = Me(s);
                var turn = state.Root["Turntable"];
                foreach (var kv in Obj(player, "Orders"))
                {
                    var order = kv.Value;
                    if (order["Turntable"] == null || !(bool)order["Paid"] || ((bool?)order["Rewarded"] ?? false) || turn == null)
                        continue;
                    order["Rewarded"] = true;
                    return Spin(player, turn, (int?)Obj(player, "Bag")[turn["Cost"][TurnTimes(player, turn)][0].ToString()] ?? 0);
                }
                throw new ActionError("没有已支付的订单");
            };
            // Msg = [signInCount, normalSigned, vipSigned, [[itemID, bagAmount], ...]]: today's normal sign-in, and
            // the VIP double when the day asks a VIP level the player has; the count is this month's
            map["SignIn.SignIn"] = (s, p) =>
            {
                var player = Me(s);
                var today = Obj(player, "Today");
                var signIn = Obj(player, "SignIn");
                var month = SignInDay(state);
                int count = SignInCount(player, month);
                bool normal = (bool?)today["SignIn_Normal"] ?? false;
                bool vip = (bool?)today["SignIn_VIP"] ?? false;
                JsonNode day = null;
                foreach (var d in SignInDays(state, month))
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
                    signIn["Year"] = month.Year;
                    signIn["Month"] = month.Month;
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

            // P = [activityID, taskID]; Msg = [[[itemID, bagAmount], ...]]. Refused as the client's checkers refuse: before the
            // goal is reached (the player's level, or the count the task's checker keeps: TaskType, TaskType_TaskParam), and
            // in an activity with a growth fund, before the fund is bought.
            map["Activity.GetTaskReward"] = (s, p) =>
            {
                var player = Me(s);
                var task = FindActivityTask(state, p[0], p[1]);
                var tasks = Obj(Obj(player, "ActivityTasks"), p[0].ToString());
                var rewarded = Obj(tasks, "Reward");
                if ((bool?)rewarded[p[1].ToString()] ?? false)
                    throw new ActionError("奖励已领取");
                var stat = Obj(tasks, "Stat");
                foreach (var activity in state.Root["Activities"].AsArray())
                {
                    if ((int)activity["ID"] != (int)p[0])
                        continue;
                    foreach (var kv in activity["Task"].AsObject())
                    {
                        if (kv.Value["TaskType"].ToString() == "GrowthFund" && ((int?)stat[kv.Key + "_GrowthFund"] ?? 0) < (int)kv.Value["TaskGoal"])
                            throw new ActionError("请先购买成长基金");
                    }
                }
                // a NotOpen task has no checker that counts: the client completes it itself (the scan-code dialog)
                if (task["TaskType"].ToString() != "NotOpen" && TaskProgress(player, stat, task) < (int)task["TaskGoal"])
                    throw new ActionError("任务尚未完成");
                rewarded[p[1].ToString()] = true;
                return new JsonArray(AddItems(state, player, task["Reward"].DeepClone().AsArray()));
            };

            // P = [activityID, taskID]; Msg = [times exchanged, limit reached, [[costItemID, bagAmount], ...],
            // [[itemID, bagAmount], ...]]: the task's cost items (TaskParam) for its rewards, up to TaskGoal times
            // (a day for an activity daily task)
            map["Activity.Exchange"] = (s, p) =>
            {
                var player = Me(s);
                var task = FindActivityTask(state, p[0], p[1]);
                var owner = ((int?)task["TaskMode"] ?? 2) == 3 ? Obj(Obj(player, "Today"), "Activity") : Obj(player, "ActivityTasks");
                var stat = Obj(Obj(owner, p[0].ToString()), "Stat");
                string key = p[1] + "_Exchange";
                int times = (int?)stat[key] ?? 0;
                if (times >= (int)task["TaskGoal"])
                    throw new ActionError("已达兑换次数上限");
                var bag = Obj(player, "Bag");
                var costs = JsonNode.Parse(task["TaskParam"].ToString()).AsArray();
                foreach (var cost in costs)
                {
                    if (((int?)bag[cost[0].ToString()] ?? 0) < (int)cost[1])
                        throw new ActionError("所需物品不足");
                }
                var costAmounts = new JsonArray();
                foreach (var cost in costs)
                {
                    bag[cost[0].ToString()] = (int)bag[cost[0].ToString()] - (int)cost[1];
                    costAmounts.Add(new JsonArray((int)cost[0], (int)bag[cost[0].ToString()]));
                }
                stat[key] = ++times;
                return new JsonArray(times, times >= (int)task["TaskGoal"], costAmounts, AddItems(player, task["Reward"].DeepClone().AsArray()));
            };

            // P = [activityID, taskID]; Msg = [orderID, cpOrderID, price, ext]: the growth-fund order at the task's price,
            // paid only when the pay channel says so (Pay.VerifyOrder)
            map["Activity.RequestGrowthFundOrder"] = (s, p) => ActivityOrder(state, s, p, "GrowthFund");
            // Msg = [[[activityID, taskID, bought up], ...]] for the paid growth-fund orders not yet counted
            map["Activity.GetGrowthFundReward"] = (s, p) =>
            {
                var result = new JsonArray();
                CountActivityOrders(state, Me(s), "GrowthFund", (order, task, times) =>
                    result.Add(new JsonArray((int)order["Activity"], (int)order["Task"], times >= (int)task["TaskGoal"])));
                return new JsonArray(result);
            };

            // P = [activityID, taskID]; Msg as Activity.RequestGrowthFundOrder's: the order of an activity's gift package
            map["Activity.RequestGiftPackageOrder"] = (s, p) => ActivityOrder(state, s, p, "GiftPackage");
            // Msg = [{activityID: {taskID: [times bought, bought up]}}, [[itemID, bagAmount], ...]]: the paid gift-package
            // orders not yet counted, each giving its task's rewards
            map["Activity.GetGiftPackageReward"] = (s, p) =>
            {
                var player = Me(s);
                var bought = new JsonObject();
                var items = new JsonArray();
                CountActivityOrders(state, player, "GiftPackage", (order, task, times) =>
                {
                    Obj(bought, order["Activity"].ToString())[order["Task"].ToString()] = new JsonArray(times, times >= (int)task["TaskGoal"]);
                    foreach (var item in AddItems(player, task["Reward"].DeepClone().AsArray()))
                        items.Add(item.DeepClone());
                });
                return new JsonArray(bought, items);
            };

            // P = [carnivalID, day, activityID, taskID]; Msg = [[[itemID, bagAmount], ...]]: a carnival day task's reward,
            // kept as CarnivalTasks.Reward["day|activity|task"]
            map["Carnival.GetTaskReward"] = (s, p) =>
            {
                var player = Me(s);
                var carnival = state.Root["Carnival"];
                JsonNode task = null;
                foreach (var day in carnival?["Days"]?.AsArray() ?? new JsonArray())
                {
                    foreach (var activity in day["Activities"].AsArray())
                    {
                        if ((int)day["Day"] == (int)p[1] && (int)activity["ID"] == (int)p[2])
                            task = activity["Task"]?[p[3].ToString()];
                    }
                }
                if (task == null || (int)carnival["ID"] != (int)p[0])
                    throw new ActionError("任务不存在");
                var rewarded = Obj(Obj(player, "CarnivalTasks"), "Reward");
                string key = p[1] + "|" + p[2] + "|" + p[3];
                if ((bool?)rewarded[key] ?? false)
                    throw new ActionError("奖励已领取");
                rewarded[key] = true;
                return new JsonArray(AddItems(player, task["Reward"].DeepClone().AsArray()));
            };
            // P = [carnivalID]; Msg = [[[itemID, bagAmount]]]: the carnival's main reward, once it has ended and a day task
            // was claimed
            map["Carnival.GetMainReward"] = (s, p) =>
            {
                var player = Me(s);
                var carnival = state.Root["Carnival"];
                if (carnival == null || (int)carnival["ID"] != (int)p[0])
                    throw new ActionError("活动不存在");
                var rewarded = Obj(Obj(player, "CarnivalTasks"), "Reward");
                if ((bool?)rewarded["Main"] ?? false)
                    throw new ActionError("奖励已领取");
                if (ServerState.Now <= (long)carnival["EndTime"] || rewarded.Count == 0)
                    throw new ActionError("当前无奖励可以领取");
                rewarded["Main"] = true;
                var reward = carnival["Reward"];
                return new JsonArray(AddItems(player, new JsonArray(new JsonArray((int)reward[0], (int)reward[1]))));
            };

            // P = [shopID]; Msg = [last refresh time] of the player's goods in an activity shop
            map["ActivityShop.GetLastRefreshTime"] = (s, p) => new JsonArray((long)PlayerActivityShop(state, Me(s), p[0])["LastTime"]);
            // P = [shopID]; Msg = [[[itemID, amount, state, discount, totalBuyTimes, currencyID, currencyAmount, hasBuyTimes, needVip], ...],
            // last refresh time]
            map["ActivityShop.GetShopItem"] = (s, p) =>
            {
                var shop = PlayerActivityShop(state, Me(s), p[0]);
                return new JsonArray(shop["Items"].DeepClone(), (long)shop["LastTime"]);
            };
            // P = [shopID, slot]; Msg = [currency left, [[itemID, bagAmount]], buy times]
            map["ActivityShop.Buy"] = (s, p) =>
            {
                var player = Me(s);
                var cfg = FindActivityShop(state, p[0]);
                var items = PlayerActivityShop(state, player, p[0])["Items"].AsArray();
                int slot = (int)p[1];
                if (slot < 0 || slot >= items.Count)
                    throw new ActionError("商品不存在");
                var item = items[slot];
                if ((int)item[4] > 0 && (int)item[7] >= (int)item[4])
                    throw new ActionError("该物品已售罄");
                if (((int?)player["Player"]["VipLevel"] ?? 0) < (int)item[8])
                    throw new ActionError("VIP等级不足");
                string[] name = cfg["Name"].ToString().Split('|');
                if (name.Length == 2 && ((int?)player["CashConsume"] ?? 0) < int.Parse(name[1]))
                    throw new ActionError("累计充值不足");
                var bag = Obj(player, "Bag");
                string currency = item[5].ToString();
                int left = ((int?)bag[currency] ?? 0) - (int)item[6];
                if (left < 0)
                    throw new ActionError("货币不足");
                bag[currency] = left;
                item[7] = (int)item[7] + 1;
                return new JsonArray(left, AddItems(player, new JsonArray(new JsonArray((int)item[0], (int)item[1]))), (int)item[7]);
            };
            // P = [shopID]; Msg = [currency left, [[itemID, amount, ...], ...]]: new goods for the shop's refresh cost
            map["ActivityShop.RefreshShopItem"] = (s, p) =>
            {
                var player = Me(s);
                var cfg = FindActivityShop(state, p[0]);
                var bag = Obj(player, "Bag");
                string currency = cfg["CurrencyID"].ToString();
                int left = ((int?)bag[currency] ?? 0) - (int)cfg["CurrencyAmount"];
                if (left < 0)
                    throw new ActionError("货币不足");
                bag[currency] = left;
                var shop = PlayerActivityShop(state, player, p[0]);
                int draw = ((int?)shop["Draw"] ?? 0) + 1;
                shop["Draw"] = draw;
                shop["Items"] = DrawActivityShopItems(cfg, draw);
                return new JsonArray(left, shop["Items"].DeepClone());
            };

            // P = [boxID, amount]; Msg = [[[itemID, amount got], ...], [[itemID, bagAmount], ...], boxes left]: reward boxes
            // opened for their contents (Config.RewardBoxes)
            map["Bag.UseRewardBox"] = (s, p) =>
            {
                var player = Me(s);
                var contents = state.Config["RewardBoxes"]?[p[0].ToString()];
                var bag = Obj(player, "Bag");
                int n = (int)p[1], left = ((int?)bag[p[0].ToString()] ?? 0) - n;
                if (contents == null || n <= 0 || left < 0)
                    throw new ActionError("道具数量不足");
                bag[p[0].ToString()] = left;
                var got = new JsonArray();
                foreach (var item in contents.AsArray())
                    got.Add(new JsonArray((int)item[0], (int)item[1] * n));
                return new JsonArray(got, AddItems(player, got.DeepClone().AsArray()), left);
            };
            // P = [boxID]; as Bag.UseRewardBox for one box
            map["Bag.UseGiftBox"] = (s, p) => map["Bag.UseRewardBox"](s, new JsonArray((int)p[0], 1));
            // P = [ticketID]; Msg = [month card deadline, tickets left]: a ticket (ItemType MonthCardTicket in the client's Item
            // table) adds its days (its ItemParam) to the month card
            map["Bag.UseMonthCardTicket"] = (s, p) =>
            {
                var player = Me(s);
                var ticket = state.Row("Item", p[0]);
                var days = ticket != null && (int)ticket["ItemType"] == ItemTypeMonthCardTicket ? ticket["ItemParam"] : null;
                var bag = Obj(player, "Bag");
                int left = ((int?)bag[p[0].ToString()] ?? 0) - 1;
                if (days == null || left < 0)
                    throw new ActionError("道具数量不足");
                bag[p[0].ToString()] = left;
                return new JsonArray(ExtendMonthCard(player, (int)days), left);
            };

            // P = [buffType]; Msg = [[buff, ...]] the player's buffs (asked again when the VIP level rises)
            map["Buff.UpdateBuff"] = (s, p) => new JsonArray(Arr(Me(s), "Buff").DeepClone());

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
                var row = state.Row("ShopItem", items[index][0]);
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
                var cfg = state.Row("Shop", p[0]);
                int times = ManualRefreshes(player, p[0]);
                int cost = (int)cfg["RefreshCost_a"] * (int)Math.Pow(2, times / (int)cfg["RefreshCost_b"]);
                var bag = Obj(player, "Bag");
                string currency = cfg["RefreshCurrency"].ToString();
                int left = ((int?)bag[currency] ?? 0) - cost;
                if (left < 0)
                    throw new ActionError("货币不足");
                bag[currency] = left;
                var shop = PlayerShop(state, player, p[0]);
                shop["Items"] = DrawShopItems(state, cfg, times + 1);
                Obj(Obj(player, "Today"), "ShopRefresh")[p[0].ToString()] = times + 1;
                return new JsonArray(left, shop["Items"].DeepClone(), times + 1);
            };
        }

        // Each paid order of an activity not yet counted whose IAP row is of the kind's OrderType (GrowthFund, GiftPackage) is counted
        // once in its task's Stat "<task>_<kind>"; counted gets the order, its task and the times bought. (Pay.GetReward
        // gives the order's own amount apart.)
        private static void CountActivityOrders(ServerState state, JsonObject player, string kind, Action<JsonNode, JsonNode, int> counted)
        {
            foreach (var kv in Obj(player, "Orders"))
            {
                var order = kv.Value;
                if (order["Activity"] == null || !(bool)order["Paid"] || ((bool?)order["Counted"] ?? false)
                    || (int)state.Row("IAP", order["ID"])["OrderType"] != OrderTypes[kind])
                    continue;
                order["Counted"] = true;
                var stat = Obj(Obj(Obj(player, "ActivityTasks"), order["Activity"].ToString()), "Stat");
                string key = order["Task"] + "_" + kind;
                stat[key] = ((int?)stat[key] ?? 0) + 1;
                counted(order, FindActivityTask(state, order["Activity"], order["Task"]), (int)stat[key]);
            }
        }

        // P = [activityID, taskID]; Msg = [orderID, cpOrderID, price, ext]: the order (of the IAP rows of the kind's OrderType) at the
        // task's price, paid only when the pay channel says so (Pay.VerifyOrder)
        private static JsonArray ActivityOrder(ServerState state, Session s, JsonArray p, string kind)
        {
            var task = FindActivityTask(state, p[0], p[1]);
            foreach (var row in state.Table("IAP"))
            {
                if ((int)row["OrderType"] != OrderTypes[kind] || row["Price"].ToString() != task["TaskParam"]?.ToString())
                    continue;
                string cpOrderID = Guid.NewGuid().ToString("N");
                Obj(Me(s), "Orders")[cpOrderID] = new JsonObject { ["ID"] = (int)row["ID"], ["Paid"] = false, ["Activity"] = (int)p[0], ["Task"] = (int)p[1] };
                return new JsonArray((int)row["ID"], cpOrderID, (int)row["Price"], new JsonObject());
            }
            throw new ActionError("该价格无可用的订单");
        }

        private static JsonNode FindActivityTask(ServerState state, JsonNode activityID, JsonNode taskID)
        {
            foreach (var activity in state.Root["Activities"]?.AsArray() ?? new JsonArray())
            {
                if ((int)activity["ID"] == (int)activityID && activity["Task"]?[taskID.ToString()] != null)
                    return activity["Task"][taskID.ToString()];
            }
            throw new ActionError("任务不存在");
        }

        /// <summary>
        /// The days a month-card reward item (ItemType RewardMonthCard in the client's Item table) gives; 0 for another item.
        /// </summary>
        private static int MonthCardDays(ServerState state, JsonNode itemID)
        {
            var row = state.Row("Item", itemID);
            return row != null && (int)row["ItemType"] == ItemTypeRewardMonthCard ? (int)row["ItemParam"] : 0;
        }

        // the client's ItemType of the items it finds by type (ModItem.FindItemByType) or tells by type
        private const int ItemTypeGold = 1, ItemTypeGem = 2, ItemTypeMeleeCoin = 4, ItemTypeConquestCoin = 5, ItemTypeMineCoin = 7, ItemTypeCashTicket = 11,
            ItemTypeSweepTicket = 13, ItemTypeMonthCardTicket = 21, ItemTypeTalentLock = 27, ItemTypeArtifactBreachMat = 28, ItemTypeRewardHero = 33,
            ItemTypeRewardMonthCard = 35, ItemTypeRewardGuildExp = 40, ItemTypeRewardArtifact = 41;

        /// <summary>The ID of the first item of a type in the client's Item table, as the client's ModItem.FindItemByType finds it.</summary>
        private static string FindItemByType(ServerState state, int itemType)
        {
            return state.Row("Item", "ItemType", itemType)?["ID"].ToString();
        }

        // the client's OrderType of the IAP rows of each kind of order (the turntable's turns are the rows of type 7)
        private static readonly Dictionary<string, int> OrderTypes = new Dictionary<string, int>
        {
            ["GrowthFund"] = 4, ["GiftPackage"] = 5, ["MallPackage"] = 6, ["Turntable"] = 7,
        };

        /// <summary>
        /// Adds days to the player's month card, from now if it has run out; the new deadline.
        /// </summary>
        private static long ExtendMonthCard(JsonObject player, int days)
        {
            var card = Obj(player, "MonthCard");
            long deadLine = Math.Max((long?)card["DeadLine"] ?? 0, ServerState.Now) + days * 86400L;
            card["DeadLine"] = deadLine;
            return deadLine;
        }

        /// <summary>
        /// The reward of a row of the client's Task table, refused before its goal is reached.
        /// </summary>
        private static JsonArray TaskReward(ServerState state, JsonObject player, JsonObject tasks, JsonNode taskID)
        {
            JsonNode task = state.Row("Task", taskID);
            if (task == null)
                throw new ActionError("任务不存在");
            var rewarded = Obj(tasks, "Reward");
            if ((bool?)rewarded[taskID.ToString()] ?? false)
                throw new ActionError("奖励已领取");
            if (TaskProgress(player, Obj(tasks, "Stat"), task) < (int)task["TaskGoal"])
                throw new ActionError("任务尚未完成");
            rewarded[taskID.ToString()] = true;
            return new JsonArray(AddItems(state, player, JsonNode.Parse(task["Reward"].ToString()).AsArray()));
        }

        /// <summary>
        /// A task's progress as the client's checker of its TaskType counts it: from the player's state for the types that
        /// read it, else the count the checker keeps in <paramref name="stat"/> (TaskType, or TaskType_TaskParam).
        /// </summary>
        private static int TaskProgress(JsonObject player, JsonObject stat, JsonNode task)
        {
            string type = task["TaskType"].ToString(), param = task["TaskParam"]?.ToString();
            var info = player["Player"];
            int count = 0;
            switch (type)
            {
                case "PlayerLevel":
                    return (int)info["Level"];
                case "VIPLevel":
                    return (int?)info["VipLevel"] ?? 0;
                case "AtVIPLevel":
                    return ((int?)info["VipLevel"] ?? 0) == (int)task["TaskGoal"] ? (int)task["TaskGoal"] : 0;
                case "PayGem":
                    return (int?)info["VipPaidGem"] ?? 0;
                case "CashConsume":
                    return (int?)player["CashConsume"] ?? 0;
                case "MonthCard":
                case "ExtremeCard":
                    long left = ((long?)player[type]?["DeadLine"] ?? 0) - ServerState.Now;
                    return left > 0 ? (int)((left + 86399) / 86400) : 0;
                case "GatherItem":
                    return (int?)player["Bag"]?[param] ?? 0;
                case "GatherHero":
                    return Obj(player, "Hero").Count;
                case "HeroLevelCount":
                case "HeroRankCount":
                case "HeroRatingCount":
                    string key = type.Substring(4, type.Length - 9);
                    foreach (var hero in Obj(player, "Hero"))
                        count += (int)hero.Value[key] >= int.Parse(param) ? 1 : 0;
                    return count;
                case "FinishDailyTask":
                    foreach (var done in Obj(Obj(Obj(player, "Today"), "DailyTask"), "Reward"))
                        count += (bool)done.Value ? 1 : 0;
                    return count;
                case "TotalCampaignRank":
                    foreach (var level in Obj(Obj(player, "Campaign"), "Info"))
                        count += (int?)level.Value["ClearRank"] ?? 0;
                    return count;
                case "MeleeTotalScore":
                    return (int?)Obj(player, "Today")["Melee_TotalScore"] ?? 0;
            }
            return (int?)stat[string.IsNullOrEmpty(param) ? type : type + "_" + param] ?? 0;
        }

        private static int ManualRefreshes(JsonObject player, JsonNode shopID)
        {
            return (int?)Obj(Obj(player, "Today"), "ShopRefresh")[shopID.ToString()] ?? 0;
        }

        /// <summary>
        /// The player's goods of a shop (its row of the client's Shop table), drawn anew when the last auto refresh hour
        /// ("AutoRefresh" "h|h|...") has passed since they were drawn.
        /// </summary>
        private static JsonObject PlayerShop(ServerState state, JsonObject player, JsonNode shopID)
        {
            var cfg = state.Row("Shop", shopID);
            if (cfg == null)
                throw new ActionError("商店不存在");
            var shops = Obj(player, "Shops");
            var shop = shops[shopID.ToString()]?.AsObject();
            long last = ServerState.Now;
            var now = DateTimeOffset.FromUnixTimeSeconds(last).ToLocalTime();
            foreach (var hour in cfg["AutoRefresh"].ToString().Split('|'))
            {
                var at = new DateTimeOffset(now.Year, now.Month, now.Day, int.Parse(hour), 0, 0, now.Offset);
                if (at > now)
                    at = at.AddDays(-1);
                if (shop != null && (long)shop["LastTime"] < at.ToUnixTimeSeconds())
                    shop = null;
            }
            if (shop == null)
                shops[shopID.ToString()] = shop = new JsonObject { ["Items"] = DrawShopItems(state, cfg, 0), ["LastTime"] = last };
            return shop;
        }

        /// <summary>
        /// Slot goods from the shop's pool (its rows of the client's ShopItem table), starting at a place that moves with each draw.
        /// </summary>
        private static JsonArray DrawShopItems(ServerState state, JsonNode cfg, int draw)
        {
            var pool = new JsonArray();
            foreach (var row in state.Table("ShopItem"))
            {
                if ((int)row["ShopID"] == (int)cfg["ID"])
                    pool.Add((int)row["ID"]);
            }
            var items = new JsonArray();
            for (int i = 0; i < (int)cfg["Slot"] && i < pool.Count; i++)
                items.Add(new JsonArray((int)pool[(draw + i) % pool.Count], false));
            return items;
        }
        private static JsonNode FindActivityShop(ServerState state, JsonNode shopID)
        {
            foreach (var shop in state.Root["ActivityShops"]?.AsArray() ?? new JsonArray())
            {
                if ((int)shop["ID"] == (int)shopID)
                    return shop;
            }
            throw new ActionError("商店不存在");
        }

        /// <summary>
        /// The player's goods of an activity shop, drawn anew when a refresh hour ("RefreshTime" "h|h") has passed
        /// since they were drawn.
        /// </summary>
        private static JsonObject PlayerActivityShop(ServerState state, JsonObject player, JsonNode shopID)
        {
            var cfg = FindActivityShop(state, shopID);
            var shops = Obj(player, "ActivityShops");
            var shop = shops[shopID.ToString()]?.AsObject();
            var now = DateTimeOffset.FromUnixTimeSeconds(ServerState.Now).ToLocalTime();
            foreach (var hour in cfg["RefreshTime"].ToString().Split('|'))
            {
                var at = new DateTimeOffset(now.Year, now.Month, now.Day, int.Parse(hour), 0, 0, now.Offset);
                if (at > now)
                    at = at.AddDays(-1);
                if (shop != null && (long)shop["LastTime"] < at.ToUnixTimeSeconds())
                    shop = null;
            }
            if (shop == null)
                shops[shopID.ToString()] = shop = new JsonObject { ["Items"] = DrawActivityShopItems(cfg, 0), ["LastTime"] = ServerState.Now };
            return shop;
        }

        /// <summary>
        /// Slot goods from the shop's pool ([itemID, amount, discount, totalBuyTimes, currencyID, currencyAmount, needVip]),
        /// starting at a place that moves with each draw.
        /// </summary>
        private static JsonArray DrawActivityShopItems(JsonNode cfg, int draw)
        {
            var pool = cfg["Items"].AsArray();
            var items = new JsonArray();
            for (int i = 0; i < (int)cfg["Slot"] && i < pool.Count; i++)
            {
                var g = pool[(draw + i) % pool.Count];
                items.Add(new JsonArray((int)g[0], (int)g[1], 0, (int)g[2], (int)g[3], (int)g[4], (int)g[5], 0, (int)g[6]));
            }
            return items;
        }
    }
}
