// Stand-in for the game's servers: the game server's actions, answering from and changing the state.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        public static Dictionary<string, Func<Session, JsonArray, JsonArray>> Create(ServerState state)
        {
            var map = new Dictionary<string, Func<Session, JsonArray, JsonArray>>();

            // P = [serverUUID, userID, token, version, access, ptype]; Msg = [login JSON]
            map["System.Login"] = (s, p) =>
            {
                Bind(state, s, p);
                var player = s.Player;
                NewDay(state, player);
                var today = player["Today"]?.AsObject();
                if (today == null)
                    player["Today"] = today = new JsonObject();
                today["LoginTime"] = ServerState.Now;
                var answer = player.DeepClone().AsObject();
                answer["Player"] = PlayerInfo(player);
                return new JsonArray(answer);
            };
            // P = [serverUUID, userID, token]
            map["System.ReConnect"] = (s, p) =>
            {
                Bind(state, s, p);
                return new JsonArray();
            };
            map["System.TimeStamp"] = (s, p) => new JsonArray(ServerState.Now);
            // P = ["<Class>.<key>", value]; kept as ScriptValue[Class][key], as the login JSON gives it back
            map["System.SetScriptValue"] = (s, p) =>
            {
                string[] path = p[0].ToString().Split('.', 2);
                Obj(Obj(Me(s), "ScriptValue"), path[0])[path[1]] = p[1]?.DeepClone();
                return new JsonArray();
            };

            // P = [name]; Msg = [gem]
            map["Player.ChangeName"] = (s, p) =>
            {
                var info = Me(s)["Player"];
                string name = p[0]?.ToString();
                if (string.IsNullOrEmpty(name))
                    throw new ActionError("名字不能为空");
                var bag = Obj(s.Player, "Bag");
                string gemID = FindItemByType(state, ItemTypeGem);
                int gem = (int?)bag[gemID] ?? 0;
                if (!string.IsNullOrEmpty(info["Nickname"]?.ToString()))
                {
                    int cost = int.Parse(state.Misc("Player.RenameGemCost"));
                    if (gem < cost)
                        throw new ActionError("钻石不足");
                    gem -= cost;
                    bag[gemID] = gem;
                }
                info["Nickname"] = name;
                return new JsonArray(gem);
            };
            // P = [avatarID]
            map["Player.ChangeAvatar"] = (s, p) =>
            {
                Me(s)["Player"]["AvatarID"] = (int)p[0];
                return new JsonArray();
            };

            // P = [version, year, month]; Msg = [] unchanged, [null] none, [list]: the seed's rows, one a day of this month
            map["SignIn.GetData"] = (s, p) =>
            {
                Me(s);
                var list = state.Root["SignIn"]?.DeepClone().AsObject();
                if (list == null)
                    return new JsonArray((JsonNode)null);
                var now = SignInDay(state);
                list["List"] = SignInDays(state, now);
                list["Year"] = now.Year;
                list["Month"] = now.Month;
                if ((int)p[0] == (int)list["Version"] && (int)p[1] == now.Year && (int)p[2] == now.Month)
                    return new JsonArray();
                return new JsonArray(list);
            };
            // Msg = [month, signInCount, normalSigned, vipSigned]
            map["SignIn.RefreshSignIn"] = (s, p) =>
            {
                var player = Me(s);
                var today = Obj(player, "Today");
                var day = SignInDay(state);
                return new JsonArray(day.Month, SignInCount(player, day),
                    (bool?)today["SignIn_Normal"] ?? false, (bool?)today["SignIn_VIP"] ?? false);
            };

            // P = [shopID]; Msg = [lastRefreshTime]: when the goods on sale were drawn
            map["Shop.GetLastRefreshTime"] = (s, p) =>
                new JsonArray((long?)Obj(Me(s), "Shops")[p[0].ToString()]?["LastTime"] ?? 0L);

            // Msg = [hasNewMail]
            map["Mail.CheckNewMail"] = (s, p) =>
            {
                bool hasNew = false;
                foreach (var mail in Arr(Me(s), "Mail"))
                    hasNew |= !((bool?)mail["IsRead"] ?? false);
                return new JsonArray(hasNew);
            };

            // Msg = [{bossID: time}, nextCanOpenTime, currentBossID or null, closeTime]
            map["GuildBoss.GetBossState"] = (s, p) =>
            {
                var boss = Obj(Me(s), "GuildBoss");
                return new JsonArray(Obj(boss, "History").DeepClone(), (long?)boss["NextCanOpenTime"] ?? 0L,
                    boss["BossID"]?.DeepClone(), (long?)boss["CloseTime"] ?? 0L);
            };

            // Msg = [[mercenary, ...]]
            map["Mercenary.GetState"] = (s, p) => new JsonArray(Arr(Me(s), "Mercenary").DeepClone());

            // P = [[[id, version(, true)], ...]]; Msg = [{id: activity or null}, {id: task state}]
            map["Activity.QueryActivity"] = (s, p) =>
                new JsonArray(SyncList(state.Root["Activities"]?.AsArray(), p[0]?.AsArray()), Obj(Me(s), "ActivityTasks").DeepClone());
            // P = [activityID, key, value]
            map["Activity.SetTaskStat"] = (s, p) => SetStat(Obj(Obj(Obj(Me(s), "ActivityTasks"), p[0].ToString()), "Stat"), p[1].ToString(), p[2]);
            map["Activity.SetDailyTaskStat"] = (s, p) => SetStat(Obj(Obj(Obj(Obj(Me(s), "Today"), "Activity"), p[0].ToString()), "Stat"), p[1].ToString(), p[2]);

            // P = [] or [id, version]; Msg = [] unchanged, [null] none, [info]
            map["Mall.InitLimitHero"] = (s, p) =>
            {
                Me(s);
                var info = state.Root["LimitHero"];
                if (info == null)
                    return new JsonArray((JsonNode)null);
                if (p.Count >= 2 && (int)p[0] == (int)info["ID"] && (int)p[1] == (int)info["Version"])
                    return new JsonArray();
                return new JsonArray(info.DeepClone());
            };

            // P = [[] or [id, version(, true)]]; Msg = [carnival or {} if unchanged, {Stat, Reward}, exists]
            map["Carnival.GetCarnival"] = (s, p) =>
            {
                var player = Me(s);
                var carnival = state.Root["Carnival"];
                if (carnival == null)
                    return new JsonArray(new JsonObject(), new JsonObject(), false);
                var known = p[0]?.AsArray();
                bool same = known != null && known.Count == 2 && (int)known[0] == (int)carnival["ID"] && (int)known[1] == (int)carnival["Version"];
                return new JsonArray(same ? new JsonObject() : carnival.DeepClone(), Obj(player, "CarnivalTasks").DeepClone(), true);
            };
            // P = [carnivalID, day, key, value]
            map["Carnival.SetTaskStat"] = (s, p) => SetStat(Obj(Obj(Obj(Me(s), "CarnivalTasks"), "Stat"), p[1].ToString()), p[2].ToString(), p[3]);

            // P = [[[id, version], ...]]; Msg = [{id: shop or null}]
            map["ActivityShop.QueryShop"] = (s, p) =>
            {
                Me(s);
                return new JsonArray(SyncList(state.Root["ActivityShops"]?.AsArray(), p[0]?.AsArray()));
            };

            // P = [[[id, version], ...]]; Msg = [{id: package or null}, {id: buy times}]
            map["GiftPackage.GetList"] = (s, p) =>
                new JsonArray(SyncList(state.Root["GiftPackages"]?.AsArray(), p[0]?.AsArray()), Obj(Me(s), "GiftBuyTimes").DeepClone());

            // P = [] or [id, version]; Msg = [turntable, null if none or {} if unchanged, buy times]
            map["Turn.GetTurntable"] = (s, p) =>
            {
                var turn = state.Root["Turntable"];
                if (turn == null)
                    return new JsonArray(null, 0);
                bool same = p.Count >= 2 && (int)p[0] == (int)turn["ID"] && (int)p[1] == (int)turn["Version"];
                return new JsonArray(same ? new JsonObject() : turn.DeepClone(), TurnTimes(Me(s), turn));
            };
            // P = [id]; Msg = [currency amount, [prizeID, amount], [[itemID, amount], ...], buy times]
            map["Turn.Turn"] = (s, p) =>
            {
                var player = Me(s);
                var turn = state.Root["Turntable"];
                if (turn == null || (int)turn["ID"] != (int)p[0])
                    throw new ActionError("活动不存在");
                int times = TurnTimes(player, turn);
                var costs = turn["Cost"].AsArray();
                if (times >= costs.Count)
                    throw new ActionError("次数已用完");
                var bag = Obj(player, "Bag");
                string currency = costs[times][0].ToString();
                int amount = ((int?)bag[currency] ?? 0) - (int)costs[times][1];
                if (amount < 0)
                    throw new ActionError("货币不足");
                bag[currency] = amount;
                return Spin(player, turn, amount);
            };

            // P = [orderID]; Msg = [cpOrderID, price, ext]. The order is paid only when the pay channel says so
            // (a test marks Orders.<cpOrderID>.Paid) or when cash tickets pay it.
            map["Pay.RequestOrder"] = (s, p) =>
            {
                var order = state.Row("IAP", p[0]);
                if (order == null)
                    throw new ActionError("订单不存在");
                string cpOrderID = Guid.NewGuid().ToString("N");
                Obj(Me(s), "Orders")[cpOrderID] = new JsonObject { ["ID"] = (int)p[0], ["Paid"] = false };
                return new JsonArray(cpOrderID, (int)order["Price"], new JsonObject());
            };
            // P = [cpOrderID]; Msg = [cash tickets]
            map["Pay.ConsumeCashTicket"] = (s, p) =>
            {
                var player = Me(s);
                var order = Obj(player, "Orders")[p[0].ToString()];
                if (order == null || (bool)order["Paid"])
                    throw new ActionError("订单不存在");
                var bag = Obj(player, "Bag");
                string ticketID = FindItemByType(state, ItemTypeCashTicket);
                int tickets = ((int?)bag[ticketID] ?? 0) - (int)state.Row("IAP", order["ID"])["Price"];
                if (tickets < 0)
                    throw new ActionError("点券不足");
                bag[ticketID] = tickets;
                order["Paid"] = true;
                return new JsonArray(tickets);
            };
            // Msg = [[[orderID, paidTimes], ...], vipLevel, vipPaidGem, [[itemID, amount], ...], cashConsume] for the
            // paid orders not yet rewarded; the first purchase of an IsDouble order gives double
            map["Pay.GetReward"] = (s, p) =>
            {
                var player = Me(s);
                var info = player["Player"];
                var bag = Obj(player, "Bag");
                var iapList = Obj(Obj(player, "IAP"), "IAPList");
                var paid = new JsonArray();
                var amounts = new JsonArray();
                foreach (var kv in Obj(player, "Orders"))
                {
                    if (!(bool)kv.Value["Paid"] || ((bool?)kv.Value["Rewarded"] ?? false) || kv.Value["Package"] != null || kv.Value["Turntable"] != null)
                        continue;
                    kv.Value["Rewarded"] = true;
                    string id = kv.Value["ID"].ToString();
                    var order = state.Row("IAP", kv.Value["ID"]);
                    string itemID = order["Item"].ToString();
                    int times = ((int?)Obj(iapList, id)["Ticket"] ?? 0) + 1;
                    bool first = times == 1 && ((bool?)order["IsDouble"] ?? false);
                    bag[itemID] = ((int?)bag[itemID] ?? 0) + (int)order["Amount"] * (first ? 2 : 1);
                    amounts.Add(new JsonArray(int.Parse(itemID), (int)bag[itemID]));
                    iapList[id]["Ticket"] = times;
                    paid.Add(new JsonArray(int.Parse(id), times));
                    if (itemID == FindItemByType(state, ItemTypeGem))
                        info["VipPaidGem"] = ((int?)info["VipPaidGem"] ?? 0) + (int)order["Amount"];
                    // a VIP level's PaidGem (the client's VIP row) is the paid gems that leave it, up to the last level
                    var vips = state.Table("VIP");
                    for (int level = 0; level < vips.Count - 1; level++)
                    {
                        if ((int)info["VipPaidGem"] >= (int)vips[level]["PaidGem"])
                            info["VipLevel"] = Math.Max((int?)info["VipLevel"] ?? 0, level + 1);
                    }
                    player["CashConsume"] = ((int?)player["CashConsume"] ?? 0) + (int)order["Price"];
                }
                return new JsonArray(paid, (int?)info["VipLevel"] ?? 0, (int?)info["VipPaidGem"] ?? 0, amounts, (int?)player["CashConsume"] ?? 0);
            };

            // P = [n]; Msg = [today used times, gem, gold, [[gemCost, goldReward, crit], ...]]: a use is a crit (its gold times
            // Alchemy.CritTimes, else crit 0) at the rate Alchemy.CritRate (the stand-in's, which no client row holds); its costs
            // and gold are the client's Misc Alchemy.* rows
            map["Alchemy.UseAlchemy"] = (s, p) =>
            {
                var player = Me(s);
                var cfg = state.Config["Alchemy"];
                double critRate = (double)cfg["CritRate"];
                int critTimes = (int)cfg["CritTimes"];
                int costA = int.Parse(state.Misc("Alchemy.GemCost_a")), costB = int.Parse(state.Misc("Alchemy.GemCost_b"));
                int costMax = int.Parse(state.Misc("Alchemy.GemCost_Max")), goldReward = int.Parse(state.Misc("Alchemy.GoldReward"));
                var today = Obj(player, "Today");
                var bag = Obj(player, "Bag");
                string gemID = FindItemByType(state, ItemTypeGem);
                string goldID = FindItemByType(state, ItemTypeGold);
                int used = (int?)today["Alchemy"] ?? 0;
                int gem = (int?)bag[gemID] ?? 0;
                int gold = (int?)bag[goldID] ?? 0;
                var logs = new JsonArray();
                for (int i = 0; i < (int)p[0]; i++, used++)
                {
                    int cost = (int)Math.Min(costMax, costA * Math.Pow(2, used / costB));
                    if (gem < cost)
                        throw new ActionError("钻石不足");
                    gem -= cost;
                    int crit = Random.Shared.NextDouble() < critRate ? critTimes : 0;
                    int got = goldReward * Math.Max(crit, 1);
                    gold += got;
                    logs.Add(new JsonArray(cost, got, crit));
                }
                today["Alchemy"] = used;
                bag[gemID] = gem;
                bag[goldID] = gold;
                return new JsonArray(used, gem, gold, logs);
            };

            // Msg = [canSync]
            map["Judge.GetState"] = (s, p) => new JsonArray((bool?)Me(s)["JudgeState"] ?? false);
            map["Judge.SyncInfo"] = (s, p) =>
            {
                Me(s)["JudgeState"] = true;
                return new JsonArray();
            };

            // P = [heroID, talentIndex, times]; Msg = [talent level, soul stones left]
            map["Hero.UpgradeTalent"] = (s, p) =>
            {
                var player = Me(s);
                var hero = Obj(player, "Hero")[p[0].ToString()]?.AsObject();
                if (hero == null)
                    throw new ActionError("英雄不存在");
                var talents = Arr(hero, "Talent");
                int index = (int)p[1];
                while (talents.Count <= index)
                    talents.Add(0);
                int level = (int)talents[index];
                int newLevel = level + (int)p[2];
                var total = state.Row("TalentLevel", "Level", newLevel);
                if (total == null)
                    throw new ActionError("天赋已满级");
                var bag = Obj(player, "Bag");
                string stoneID = SoulStoneID(state, p[0].ToString(), (int)hero["Rating"]);
                int stones = (int?)bag[stoneID] ?? 0;
                int cost = (int)total["Total"] - (int)state.Row("TalentLevel", "Level", level)["Total"];
                if (stones < cost)
                    throw new ActionError("灵魂石数量不足");
                bag[stoneID] = stones - cost;
                talents[index] = newLevel;
                return new JsonArray(newLevel, stones - cost);
            };

            // P = [altarID]; Msg = [free calls used today, next free time]
            map["Altar.GetFreeState"] = (s, p) =>
            {
                var altar = FindAltar(state, p[0]);
                return new JsonArray(AltarFreeTimes(Me(s), altar), AltarNextFree(Me(s), altar));
            };
            // P = [altarID]; Msg = [[[itemID, amount]], [[itemID, bagAmount]], free calls used today, next free time]
            map["Altar.FreeCall"] = (s, p) =>
            {
                var player = Me(s);
                var altar = FindAltar(state, p[0]);
                int freeLimit = (int)altar["FreeLimit"];
                int times = AltarFreeTimes(player, altar);
                if ((int)altar["FreeCD"] <= 0 || AltarNextFree(player, altar) > ServerState.Now || (freeLimit > 0 && times >= freeLimit))
                    throw new ActionError("免费次数不足");
                Obj(Obj(player, "Today"), "AltarFree")[altar["ID"].ToString()] = times + 1;
                Obj(player, "AltarNextFree")[altar["ID"].ToString()] = ServerState.Now + (int)altar["FreeCD"];
                var items = AltarDraw(state, player, altar, 1);
                return new JsonArray(items, AddItems(state, player, items), times + 1, AltarNextFree(player, altar));
            };
            // P = [altarID]; Msg = [currency left, [[itemID, amount], ...], [[itemID, bagAmount], ...]]
            map["Altar.Call_1"] = (s, p) => AltarCall(state, Me(s), p[0], 1, "Call1");
            map["Altar.Call_10"] = (s, p) => AltarCall(state, Me(s), p[0], 10, "Call10");

            // P = [artifactID, index]: the main artifact (Player.Artifact) becomes that one of Artifacts, named by its ID
            // and Index (its one record stays in Artifacts, which forge, breach and talents change; see PlayerInfo)
            map["Artifact.SetMain"] = (s, p) =>
            {
                var player = Me(s);
                MyArtifact(player, p[0], p[1]);
                player["Player"]["Artifact"] = new JsonObject { ["ID"] = (int)p[0], ["Index"] = (int)p[1] };
                return new JsonArray();
            };
            // P = [battlePower]
            map["Artifact.SyncBattlePower"] = (s, p) =>
            {
                Me(s)["Player"]["ArtifactBattlePower"] = (int)p[0];
                return new JsonArray();
            };
            // Msg = [my ranking or 0, [card + Ranking, with its main Artifact's BattlePower, ...]] by the synced battle power
            map["Artifact.GetBattlePowerBoard"] = (s, p) => RankPlayers(state, s,
                player => player["Player"]["Artifact"] == null ? null : (int?)player["Player"]["ArtifactBattlePower"] ?? 0,
                (card, player, power) => card["Artifact"]["BattlePower"] = power);

            // P = [amount]; Msg = [gem, talentLock]
            map["Artifact.BuyTalentLock"] = (s, p) =>
            {
                var bag = Obj(Me(s), "Bag");
                int amount = (int)p[0];
                string gemID = FindItemByType(state, ItemTypeGem);
                string lockID = FindItemByType(state, ItemTypeTalentLock);
                int gem = (int?)bag[gemID] ?? 0;
                int cost = amount * int.Parse(state.Misc("Artifact.TalentLockPrice"));
                if (amount <= 0 || gem < cost)
                    throw new ActionError("钻石不足");
                bag[gemID] = gem - cost;
                bag[lockID] = ((int?)bag[lockID] ?? 0) + amount;
                return new JsonArray(gem - cost, (int)bag[lockID]);
            };

            // P = [heroID]; Msg = [[hot judge, ...], [judge, ...]]
            map["Judge.GetJudge"] = (s, p) =>
            {
                Me(s);
                var all = new List<JsonNode>(Arr(Obj(state.Root, "Judges"), p[0].ToString()));
                all.Sort((l, r) => ((long)r["Timestamp"]).CompareTo((long)l["Timestamp"]));
                var hot = all.FindAll(j => (int)j["PraiseCount"] > 0);
                hot.Sort((l, r) => ((int)r["PraiseCount"]).CompareTo((int)l["PraiseCount"]));
                var hotArr = new JsonArray();
                for (int i = 0; i < hot.Count && i < 3; i++)
                    hotArr.Add(hot[i].DeepClone());
                var newArr = new JsonArray();
                foreach (var j in all)
                    newArr.Add(j.DeepClone());
                return new JsonArray(hotArr, newArr);
            };
            // P = [heroID, judgement]; Msg = [times judged today]
            map["Judge.Judge"] = (s, p) =>
            {
                var player = Me(s);
                var info = player["Player"];
                Arr(Obj(state.Root, "Judges"), p[0].ToString()).Add(new JsonObject
                {
                    ["Player"] = new JsonObject { ["ID"] = info["ID"]?.DeepClone(), ["AvatarID"] = info["AvatarID"]?.DeepClone(), ["Nickname"] = info["Nickname"]?.DeepClone(), ["Level"] = info["Level"]?.DeepClone() },
                    ["Judgement"] = p[1]?.ToString(),
                    ["PraiseCount"] = 0,
                    ["Timestamp"] = ServerState.Now,
                });
                var today = Obj(Obj(player, "Today"), "Judge");
                string key = "Hero_" + p[0];
                today[key] = ((int?)today[key] ?? 0) + 1;
                return new JsonArray((int)today[key]);
            };
            // P = [playerID, heroID, timestamp]
            map["Judge.Praise"] = (s, p) =>
            {
                Me(s);
                foreach (var j in Arr(Obj(state.Root, "Judges"), p[1].ToString()))
                {
                    if (j["Player"]["ID"]?.ToString() == p[0]?.ToString() && (long)j["Timestamp"] == (long)p[2])
                    {
                        j["PraiseCount"] = (int)j["PraiseCount"] + 1;
                        return new JsonArray();
                    }
                }
                throw new ActionError("评价不存在");
            };

            AddModes(state, map);
            AddSocial(map, state);
            AddCore(map, state);
            AddHero(state, map);
            AddLua(state, map);
            AddEconomy(state, map);
            AddBosses(state, map);
            AddMelee(state, map);
            AddBroadcast(state, map);
            return map;
        }

        private static void Bind(ServerState state, Session s, JsonArray p)
        {
            var server = p.Count < 3 ? null : state.FindServer(p[0]?.ToString());
            if (server == null)
                throw new ActionError("服务器不存在");
            int userID;
            if (!int.TryParse(p[1]?.ToString(), out userID) || !state.CheckToken(userID, p[2]?.ToString()))
                throw new ActionError("登录验证失败，请重新登录", 4);
            s.UserID = userID;
            s.ServerID = (int)server["ID"];
            s.Player = state.Player(userID);
        }

        /// <summary>
        /// One paid turn: a random prize into the bag and one more turn counted.
        /// Msg = [currency amount, [prizeID, amount], [[prizeID, bagAmount]], buy times]
        /// </summary>
        private static JsonArray Spin(JsonObject player, JsonNode turn, int currencyAmount)
        {
            var bag = Obj(player, "Bag");
            var items = turn["Items"].AsArray();
            var prize = items[Random.Shared.Next(items.Count)];
            string prizeID = prize[0].ToString();
            bag[prizeID] = ((int?)bag[prizeID] ?? 0) + (int)prize[1];
            int times = TurnTimes(player, turn) + 1;
            if ((int?)turn["LimitType"] == 1)
                Obj(player, "Today")["Turn"] = times;
            else
                Obj(player, "Turntable")[turn["ID"].ToString()] = times;
            return new JsonArray(currencyAmount, prize.DeepClone(),
                new JsonArray(new JsonArray((int)prize[0], (int)bag[prizeID])), times);
        }

        private static int TurnTimes(JsonObject player, JsonNode turn)
        {
            if ((int?)turn["LimitType"] == 1)
                return (int?)Obj(player, "Today")["Turn"] ?? 0;
            return (int?)Obj(player, "Turntable")[turn["ID"].ToString()] ?? 0;
        }

        /// <summary>
        /// A new Today (the new player's, fresh counts) when the player's falls before the last day line (Misc DaytimeLine,
        /// the hour the client's day changes at); a Today without a time is the seed's, this day's.
        /// </summary>
        public static void NewDay(ServerState state, JsonObject player)
        {
            long time = (long?)player["Today"]?["LoginTime"] ?? 0;
            DateTime now = ServerState.LocalNow;
            DateTime line = now.Date.AddHours(int.Parse(state.Misc("DaytimeLine")));
            if (now < line)
                line = line.AddDays(-1);
            if (time == 0 || time >= new DateTimeOffset(line).ToUnixTimeSeconds())
                return;
            // the day's melee high score and its live ranking become yesterday's, as the melee board shows them
            var melee = Obj(player, "Melee");
            melee["YesterdayHighScore"] = (int?)player["Today"]["Melee_HighScore"] ?? 0;
            melee["YesterdayRanking"] = MeleeRanked(state).IndexOf(player["Player"]["ID"].ToString()) + 1;
            var today = state.Root["NewPlayer"]["Today"].DeepClone();
            today["LoginTime"] = ServerState.Now;
            player["Today"] = today;
        }

        /// <summary>The day the player's Today counts: the date of the last day line (Misc DaytimeLine); its month is the sign-in month.</summary>
        private static DateTime SignInDay(ServerState state)
        {
            return ServerState.LocalNow.AddHours(-int.Parse(state.Misc("DaytimeLine"))).Date;
        }

        /// <summary>The sign-in rows of the day's month: the seed's SignIn rows, one a day of that month.</summary>
        private static JsonArray SignInDays(ServerState state, DateTime day)
        {
            var days = new JsonArray();
            foreach (var d in state.Root["SignIn"]["List"].AsArray())
            {
                if ((int)d[0] <= DateTime.DaysInMonth(day.Year, day.Month))
                    days.Add(d.DeepClone());
            }
            return days;
        }

        /// <summary>The player's sign-ins in the day's month: the count is kept with its month and starts again in a new one.</summary>
        private static int SignInCount(JsonObject player, DateTime day)
        {
            var signIn = Obj(player, "SignIn");
            if ((int?)signIn["Year"] != day.Year || (int?)signIn["Month"] != day.Month)
                return 0;
            return (int?)signIn["Count"] ?? 0;
        }

        private static JsonObject Me(Session s)
        {
            if (s.Player == null)
                throw new ActionError("未登录", 4);
            return s.Player;
        }

        private static JsonObject Obj(JsonObject parent, string key)
        {
            var node = parent[key]?.AsObject();
            if (node == null)
                parent[key] = node = new JsonObject();
            return node;
        }

        private static JsonArray Arr(JsonObject parent, string key)
        {
            var node = parent[key]?.AsArray();
            if (node == null)
                parent[key] = node = new JsonArray();
            return node;
        }

        /// <summary>
        /// A copy of the player's Player fields, as the login answer and the cards others see give them: the main
        /// artifact is the record of Artifacts that Player.Artifact names (or Player.Artifact itself where none is).
        /// </summary>
        private static JsonObject PlayerInfo(JsonObject player)
        {
            var info = player["Player"].DeepClone().AsObject();
            var main = info["Artifact"];
            foreach (var artifact in main == null ? new JsonArray() : player["Artifacts"]?.AsArray() ?? new JsonArray())
            {
                if ((int)artifact["ID"] == (int)main["ID"] && ((int?)artifact["Index"] ?? 0) == ((int?)main["Index"] ?? 0))
                    info["Artifact"] = artifact.DeepClone();
            }
            return info;
        }

        /// <summary>The altar's row of the client's Altar table.</summary>
        private static JsonObject FindAltar(ServerState state, JsonNode id)
        {
            var altar = state.Row("Altar", id);
            if (altar == null)
                throw new ActionError("祭坛不存在");
            return altar.AsObject();
        }

        private static int AltarFreeTimes(JsonObject player, JsonObject altar)
        {
            return (int?)Obj(Obj(player, "Today"), "AltarFree")[altar["ID"].ToString()] ?? 0;
        }

        private static long AltarNextFree(JsonObject player, JsonObject altar)
        {
            return (long?)Obj(player, "AltarNextFree")[altar["ID"].ToString()] ?? 0L;
        }

        /// <summary>
        /// Draws count items from the altar's pool (its rows of the client's AltarItem table) in turn (a running count per
        /// player keeps it predictable).
        /// </summary>
        private static JsonArray AltarDraw(ServerState state, JsonObject player, JsonObject altar, int count)
        {
            var pool = new JsonArray();
            foreach (var row in state.Table("AltarItem"))
            {
                if ((int)row["AltarID"] == (int)altar["ID"])
                    pool.Add(new JsonArray(row["ItemID"].DeepClone(), row["Amount"].DeepClone()));
            }
            var draws = Obj(player, "AltarDraws");
            string key = altar["ID"].ToString();
            int n = (int?)draws[key] ?? 0;
            var items = new JsonArray();
            for (int i = 0; i < count; i++, n++)
                items.Add(pool[n % pool.Count].DeepClone());
            draws[key] = n;
            return items;
        }

        private static JsonArray AddItems(JsonObject player, JsonArray items)
        {
            var bag = Obj(player, "Bag");
            var changed = new JsonArray();
            var seen = new HashSet<string>();
            foreach (var item in items)
            {
                string id = item[0].ToString();
                bag[id] = ((int?)bag[id] ?? 0) + (int)item[1];
                seen.Add(id);
            }
            foreach (var id in seen)
                changed.Add(new JsonArray(int.Parse(id), (int)bag[id]));
            return changed;
        }

        /// <summary>
        /// A call of the altar at the price its row gives the call ("Call1"/"Call10": CallCost, at Discount tenths when not 0,
        /// as the client's AltarCallData.GetDiscountCost).
        /// </summary>
        private static JsonArray AltarCall(ServerState state, JsonObject player, JsonNode altarID, int count, string call)
        {
            var altar = FindAltar(state, altarID);
            var bag = Obj(player, "Bag");
            string currency = altar["CurrencyID"].ToString();
            int have = (int?)bag[currency] ?? 0;
            int cost = (int)altar[call + "Cost"], discount = (int?)altar[call + "Discount"] ?? 0;
            if (discount > 0)
                cost = cost * discount / 10;
            if (have < cost)
                throw new ActionError("货币不足");
            bag[currency] = have - cost;
            var items = AltarDraw(state, player, altar, count);
            return new JsonArray(have - cost, items, AddItems(state, player, items));
        }

        private static JsonArray SetStat(JsonObject stats, string key, JsonNode value)
        {
            stats[key] = value?.DeepClone();
            return new JsonArray();
        }

        /// <summary>
        /// The versioned-list answer: each item ("ID", "Version") the client lacks or has in another
        /// version (or asks for with a third element), and null for each id the server no longer has.
        /// </summary>
        private static JsonObject SyncList(JsonArray items, JsonArray known)
        {
            // known = [[id, version(, true: its state is wanted too, which goes with the state list)], ...]
            var versions = new Dictionary<int, int>();
            foreach (var idVersion in known ?? new JsonArray())
                versions[(int)idVersion[0]] = (int)idVersion[1];
            var result = new JsonObject();
            foreach (var item in items ?? new JsonArray())
            {
                int id = (int)item["ID"];
                int version;
                if (!versions.TryGetValue(id, out version) || version != (int)item["Version"])
                    result[id.ToString()] = item.DeepClone();
                versions.Remove(id);
            }
            foreach (var id in versions.Keys)
                result[id.ToString()] = null;
            return result;
        }
    }
}
