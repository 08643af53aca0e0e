// Stand-in for the game's servers: the hero actions (summon, level, rank, rating, skills, combo skills, rune stones), the
// artifact actions (forge, breach, talents), the limited-hero event and the bag's item uses.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        private const string GoldID = "1";

        private static void AddHero(ServerState state, Dictionary<string, Func<Session, JsonArray, JsonArray>> map)
        {
            // P = [itemID, heroID, amount]; Msg = [hero level, items left, hero exp]
            map["Bag.UseExpPotion"] = (s, p) =>
            {
                var player = Me(s);
                var hero = MyHero(player, p[1]);
                int left = TakeItem(player, p[0].ToString(), (int)p[2]);
                var gained = AddHeroExp(state, player, hero, (int)((int)p[2] * (double)state.Row("Item", p[0])["ItemParam"]));
                return new JsonArray((int)gained[0], left, (int)gained[1]);
            };

            // P = [itemID, amount]; Msg = [items left, gold]
            map["Bag.SellItem"] = (s, p) =>
            {
                var player = Me(s);
                var item = state.Row("Item", p[0]);
                var price = item?["SellingPrice"];
                if (!((bool?)item?["CanSell"] ?? false) || price == null)
                    throw new ActionError("该物品不可出售");
                int left = TakeItem(player, p[0].ToString(), (int)p[1]);
                var bag = Obj(player, "Bag");
                bag[GoldID] = ((int?)bag[GoldID] ?? 0) + (int)price * (int)p[1];
                return new JsonArray(left, (int)bag[GoldID]);
            };

            // P = [itemID]; Msg = [amount of the fused item, gold]
            map["Bag.FuseItem"] = (s, p) =>
            {
                var player = Me(s);
                var fusion = state.Row("ItemFusion", p[0]);
                if (fusion == null)
                    throw new ActionError("该物品不可合成");
                int gold = Pay(player, GoldID, (int)fusion["GoldCost"], "金币不足，无法合成");
                for (int i = 1; i <= 3; i++)
                {
                    if (fusion["SubItem" + i + "_ID"] != null)
                        TakeItem(player, fusion["SubItem" + i + "_ID"].ToString(), (int)fusion["SubItem" + i + "_Amount"]);
                }
                var bag = Obj(player, "Bag");
                string id = p[0].ToString();
                bag[id] = ((int?)bag[id] ?? 0) + 1;
                return new JsonArray((int)bag[id], gold);
            };

            // P = [itemID]; Msg = [stamina, restore time, items left]
            map["Bag.UseStaPotion"] = (s, p) =>
            {
                var player = Me(s);
                int left = TakeItem(player, p[0].ToString(), 1);
                var stamina = Stamina(state, player);
                stamina["Value"] = (int)stamina["Value"] + (int)state.Row("Item", p[0])["ItemParam"];
                return new JsonArray((int)stamina["Value"], (long)stamina["Time"], left);
            };

            // P = [heroID, rating]; Msg = [soul stones, gold, rating]. Costs the hero's soul stones and gold by its
            // initial rank (the client's HeroRank row of the Hero row's InitRank) and gives back its soul-stone reward, which
            // the reveal announces; a hero already had rises to that rating and gets the reward too.
            map["Hero.UnlockHero"] = (s, p) =>
            {
                var player = Me(s);
                string id = p[0].ToString();
                var data = state.Row("Hero", p[0]);
                if (data == null || data["SoulStoneID"] == null)
                    throw new ActionError("英雄不存在");
                var rank = state.Row("HeroRank", "Rank", data["InitRank"]);
                int rating = (int)p[1];
                var heroes = Obj(player, "Hero");
                var hero = heroes[id]?.AsObject();
                if (hero != null && (int)hero["Rating"] >= rating)
                    throw new ActionError("已拥有此英雄");
                string stoneID = SoulStoneID(state, id, rating);
                int stones = TakeItem(player, stoneID, (int)rank["UnlockSoulStone"]);
                int gold = Pay(player, GoldID, (int)rank["UnlockGold"], "金币不足");
                if (hero != null)
                    hero["Rating"] = rating;
                else
                    heroes[id] = NewHero(int.Parse(id), (int)data["InitRank"], rating);
                Obj(player, "Bag")[stoneID] = stones += (int)rank["SoulStoneReward"];
                return new JsonArray(stones, gold, rating);
            };

            // P = [comboID, [[soulStoneID, amount], ...]]; Msg = [exp, gold, [[itemID, amount left], ...]]. A soul stone of
            // one of the combo's heroes gives more exp; the level stops where not every hero has the rating and rank.
            map["Hero.UpgradeComboSkill"] = (s, p) =>
            {
                var player = Me(s);
                var row = state.Row("ComboSkill", p[0]);
                if (row == null)
                    throw new ActionError("技能不存在");
                var heroIDs = new JsonArray(row["Hero1_ID"].DeepClone(), row["Hero2_ID"].DeepClone(), row["Hero3_ID"].DeepClone());
                var heroes = new List<JsonObject>();
                foreach (var id in heroIDs)
                    heroes.Add(MyHero(player, id));
                var levels = state.Table("ComboSkillLevel");
                int maxLevel = 0;
                while (maxLevel < levels.Count && heroes.TrueForAll(h => (int)h["Rating"] >= (int)levels[maxLevel]["Rating"] && (int)h["Rank"] >= (int)levels[maxLevel]["Rank"]))
                    maxLevel++;
                int maxExp = (int)levels[maxLevel - 1]["Exp"];
                var combo = Obj(Obj(player, "ComboSkill"), p[0].ToString());
                int exp = (int?)combo["Exp"] ?? 0;
                if (exp >= maxExp)
                    throw new ActionError("升级经验已满");
                int otherExp = int.Parse(state.Misc("Hero.AddComboSkillExp_a"));
                int ownExp = otherExp * int.Parse(state.Misc("Hero.AddComboSkillExp_b"));
                int matGold = int.Parse(state.Misc("Hero.UpgradeComboSkillCost"));
                var left = new JsonArray();
                int cost = 0;
                foreach (var mat in p[1].AsArray())
                {
                    string stoneID = mat[0].ToString();
                    bool own = false;
                    foreach (var id in heroIDs)
                        foreach (var key in new[] { "SoulStoneID", "SoulStonePurpleID", "SoulStoneOrangeID" })
                            own |= state.Row("Hero", id)[key]?.ToString() == stoneID;
                    left.Add(new JsonArray((int)mat[0], TakeItem(player, stoneID, (int)mat[1])));
                    exp += (int)mat[1] * (own ? ownExp : otherExp);
                    cost += (int)mat[1] * matGold;
                }
                int gold = Pay(player, GoldID, cost, "金币不足");
                exp = Math.Min(exp, maxExp);
                int lv = 1;
                while (lv < maxLevel && exp >= (int)levels[lv - 1]["Exp"])
                    lv++;
                combo["Exp"] = exp;
                combo["Level"] = lv;
                return new JsonArray(exp, gold, left);
            };

            // P = [artifactID, index, [[artifactID, index], ...]]; Msg = [level, exp, gold]. The materials go; each gives
            // its rating's base exp and part of its own exp, up to what the level holds (a breach raises the level).
            map["Artifact.Intensify"] = (s, p) =>
            {
                var player = Me(s);
                var target = MyArtifact(player, p[0], p[1]);
                int level = (int)target["Level"];
                int maxExp = (int)state.Row("ArtifactLevel", "Level", level)["Exp"];
                int exp = (int)target["Exp"];
                if (exp >= maxExp)
                    throw new ActionError("当前神器需要突破后才能继续铸造");
                int added = 0;
                foreach (var mat in p[2].AsArray())
                {
                    var artifact = MyArtifact(player, mat[0], mat[1]);
                    if (artifact == target)
                        throw new ActionError("不能用铸造目标作为材料");
                    var rating = ArtifactRating(state, artifact["ID"]);
                    added += (int)rating["ExpBase"] + (int)((int)artifact["Exp"] * (double)rating["ExpConvert"]);
                    Arr(player, "Artifacts").Remove(artifact);
                }
                int gold = Pay(player, GoldID, added * int.Parse(state.Misc("Artifact.GoldConvert")), "金币不足");
                target["Exp"] = Math.Min(exp + added, maxExp);
                return new JsonArray(level, (int)target["Exp"], gold);
            };

            // P = [artifactID, index, [locked slot, ...]]; Msg = [[talent, ...], gem, talent locks]. Each open slot not
            // locked draws the next talent of the pool (a running count keeps it predictable); the talent it had is kept
            // among the discarded ones. Costs the rating's gem price per slot drawn and one talent lock per locked slot.
            map["Artifact.ResetSkill"] = (s, p) =>
            {
                var player = Me(s);
                var artifact = MyArtifact(player, p[0], p[1]);
                var locked = new List<int>();
                foreach (var slot in p[2].AsArray())
                    locked.Add((int)slot);
                var skills = Arr(artifact, "Skill");
                var open = new List<int>();
                for (int i = 0; i < 3; i++) // the client's ArtifactInfo.SKILL_COUNT
                {
                    if ((int)artifact["Level"] >= int.Parse(state.Misc("Artifact.SkillUnlock_" + i)) && !locked.Contains(i))
                        open.Add(i);
                }
                if (open.Count == 0)
                    throw new ActionError("天赋已加锁无法洗炼");
                var rating = ArtifactRating(state, artifact["ID"]);
                int gem = Pay(player, FindItemByType(state, ItemTypeGem), open.Count * (int)rating["ResetCostGem"], "钻石不足");
                int locks = Pay(player, FindItemByType(state, ItemTypeTalentLock), locked.Count, "天赋锁不足");
                var pool = state.Table("ArtifactSkill");
                int draws = (int?)player["ArtifactSkillDraws"] ?? 0;
                var discarded = Arr(artifact, "Discarded");
                foreach (int slot in open)
                {
                    while (skills.Count <= slot)
                        skills.Add(null);
                    if (skills[slot] != null)
                        discarded.Add((int)skills[slot]);
                    skills[slot] = (int)pool[draws++ % pool.Count]["ID"];
                }
                player["ArtifactSkillDraws"] = draws;
                return new JsonArray(skills.DeepClone(), gem, locks);
            };

            // P = [artifactID, index, [ticketItemID, ...]]; Msg = [success, level, exp, breach stones, [[itemID, amount left], ...]].
            // Needs the exp full; costs the level's breach stones and the tickets. Whether it succeeds follows the level's
            // rate plus each ticket's (its Item row's ItemParam) through a running count (predictable: the first try succeeds).
            map["Artifact.Breach"] = (s, p) =>
            {
                var player = Me(s);
                var artifact = MyArtifact(player, p[0], p[1]);
                int level = (int)artifact["Level"];
                var levelRow = state.Row("ArtifactLevel", "Level", level);
                if (state.Row("ArtifactLevel", "Level", level + 1) == null)
                    throw new ActionError("神器已突破至最高等级");
                if ((int)artifact["Exp"] < (int)levelRow["Exp"])
                    throw new ActionError("经验未满，无法突破");
                int stones = TakeItem(player, FindItemByType(state, ItemTypeArtifactBreachMat), (int)levelRow["MatAmount"]);
                int rate = (int)levelRow["UpRate"];
                var left = new JsonArray();
                foreach (var ticket in p[2].AsArray())
                {
                    left.Add(new JsonArray((int)ticket, TakeItem(player, ticket.ToString(), 1)));
                    rate += (int?)state.Row("Item", ticket)?["ItemParam"] ?? 0;
                }
                int tries = (int?)player["ArtifactBreachTries"] ?? 0;
                player["ArtifactBreachTries"] = tries + 1;
                bool success = tries * 37 % 100 < rate;
                if (success)
                    artifact["Level"] = ++level;
                return new JsonArray(success, level, (int)artifact["Exp"], stones, left);
            };

            // The limited-hero event (Root.LimitHero): P = [id]; Msg = [gem, [[itemID, amount], ...], [[itemID, bagAmount], ...], score].
            // Each call draws the next of the event's Pool and adds CallScore to the player's score.
            map["Mall.Call_1"] = (s, p) => LimitHeroCall(state, Me(s), p[0], 1, "OnceCost");
            map["Mall.Call_10"] = (s, p) => LimitHeroCall(state, Me(s), p[0], 10, "TenCost");
            // P = [id]; Msg = [[{Ranking, ID, Nickname, Score}, ...], my score]
            map["Mall.GetLimitHeroRank"] = (s, p) =>
            {
                var me = Me(s);
                LimitHero(state, p[0]);
                var scores = new List<JsonObject>();
                foreach (var kv in state.Players)
                {
                    if (((int?)kv.Value["LimitHero"]?["Score"] ?? 0) > 0)
                        scores.Add(kv.Value.AsObject());
                }
                scores.Sort((l, r) => ((int)r["LimitHero"]["Score"]).CompareTo((int)l["LimitHero"]["Score"]));
                var rank = new JsonArray();
                for (int i = 0; i < scores.Count; i++)
                {
                    rank.Add(new JsonObject
                    {
                        ["Ranking"] = i + 1, ["ID"] = scores[i]["Player"]["ID"]?.DeepClone(),
                        ["Nickname"] = scores[i]["Player"]["Nickname"]?.DeepClone(), ["Score"] = (int)scores[i]["LimitHero"]["Score"],
                    });
                }
                return new JsonArray(rank, (int?)me["LimitHero"]?["Score"] ?? 0);
            };
            // P = [id]; Msg = [[[rewardID, state], ...]]: 1 can be taken (the score reached), 2 taken
            map["Mall.GetPackageRewardState"] = (s, p) =>
            {
                var mine = Obj(Me(s), "LimitHero");
                var states = new JsonArray();
                foreach (var reward in LimitHero(state, p[0])["Rewards"].AsArray())
                {
                    if (Arr(mine, "Rewarded").Contains((int)reward["ID"]))
                        states.Add(new JsonArray((int)reward["ID"], 2));
                    else if (((int?)mine["Score"] ?? 0) >= (int)reward["Score"])
                        states.Add(new JsonArray((int)reward["ID"], 1));
                }
                return new JsonArray(states);
            };
            // P = [id, rewardID]; Msg = [[[itemID, bagAmount], ...]]
            map["Mall.GetLimitHeroReward"] = (s, p) =>
            {
                var player = Me(s);
                var mine = Obj(player, "LimitHero");
                foreach (var reward in LimitHero(state, p[0])["Rewards"].AsArray())
                {
                    if ((int)reward["ID"] != (int)p[1])
                        continue;
                    var rewarded = Arr(mine, "Rewarded");
                    if (rewarded.Contains((int)reward["ID"]) || ((int?)mine["Score"] ?? 0) < (int)reward["Score"])
                        throw new ActionError("无法领取");
                    rewarded.Add((int)reward["ID"]);
                    return new JsonArray(AddItems(player, reward["Items"].AsArray()));
                }
                throw new ActionError("奖励不存在");
            };

            // P = [artifactID, index]; Msg = [[discarded talent, ...]]: the talents a reroll took off
            map["Artifact.GetReuseSkill"] = (s, p) => new JsonArray(Arr(MyArtifact(Me(s), p[0], p[1]), "Discarded").DeepClone());
            // P = [artifactID, index, slot, discarded index]; Msg = [[talent, ...], [discarded talent, ...], gem]: the slot's
            // talent and the discarded one change places, for the rating's exchange price in gems.
            map["Artifact.ExchangeSkill"] = (s, p) =>
            {
                var player = Me(s);
                var artifact = MyArtifact(player, p[0], p[1]);
                var skills = Arr(artifact, "Skill");
                var discarded = Arr(artifact, "Discarded");
                int slot = (int)p[2], index = (int)p[3];
                if (slot < 0 || slot >= skills.Count || skills[slot] == null || index < 0 || index >= discarded.Count)
                    throw new ActionError("请选择正确的组合置换");
                var rating = ArtifactRating(state, artifact["ID"]);
                int gem = Pay(player, FindItemByType(state, ItemTypeGem), (int)rating["ExchangeCostGem"], "钻石不足");
                int now = (int)skills[slot];
                skills[slot] = (int)discarded[index];
                discarded[index] = now;
                return new JsonArray(skills.DeepClone(), discarded.DeepClone(), gem);
            };

            // P = [heroID]; Msg = [rank, gold]. Needs the talents to hold the rank's soul stones.
            map["Hero.UpgradeRank"] = (s, p) =>
            {
                var player = Me(s);
                var hero = MyHero(player, p[0]);
                var rank = state.Row("HeroRank", "Rank", hero["Rank"]);
                if (rank == null || (int)rank["UpgradeSoulStone"] == 0)
                    throw new ActionError("已经进化至顶级");
                int used = 0;
                foreach (var talent in Arr(hero, "Talent"))
                    used += (int)state.Row("TalentLevel", "Level", talent)["Total"];
                if (used < (int)rank["UpgradeSoulStone"])
                    throw new ActionError("灵魂能量不足");
                int gold = Pay(player, GoldID, (int)rank["UpgradeGold"], "金币不足");
                hero["Rank"] = (int)hero["Rank"] + 1;
                return new JsonArray((int)hero["Rank"], gold);
            };

            // P = [heroID]; Msg = [rating, gold, returned itemID or 0, amount]. Needs all six rune stones equipped;
            // they come off (the next rating's suit goes on the slots).
            map["Hero.UpgradeRating"] = (s, p) =>
            {
                var player = Me(s);
                var hero = MyHero(player, p[0]);
                var rating = state.Row("HeroRating", "Rating", hero["Rating"]);
                if (state.Row("HeroRating", "Rating", (int)hero["Rating"] + 1) == null)
                    throw new ActionError("已进阶至最高品质");
                var equip = Arr(hero, "Equip");
                foreach (var slot in equip)
                {
                    if (slot == null)
                        throw new ActionError("符石未装备齐全");
                }
                int gold = Pay(player, GoldID, (int)rating["GoldCost"], "金币不足");
                hero["Rating"] = (int)hero["Rating"] + 1;
                for (int i = 0; i < equip.Count; i++)
                    equip[i] = null;
                return new JsonArray((int)hero["Rating"], gold, 0, 0);
            };

            // P = [heroID, slot]; Msg = [rune stones left]
            map["Hero.EquipRuneStone"] = (s, p) =>
            {
                var player = Me(s);
                var hero = MyHero(player, p[0]);
                int slot = (int)p[1];
                var equip = Arr(hero, "Equip");
                if (equip[slot] != null)
                    throw new ActionError("已装备");
                string stoneID = RuneStoneID(state, p[0], hero, slot);
                int left = TakeItem(player, stoneID, 1);
                equip[slot] = 0;
                return new JsonArray(left);
            };

            // P = [heroID, [slot, ...]]; Msg = [[rune stones left, ...]]
            map["Hero.OnekeyEquipRuneStone"] = (s, p) =>
            {
                var player = Me(s);
                var hero = MyHero(player, p[0]);
                var equip = Arr(hero, "Equip");
                var left = new JsonArray();
                foreach (var slot in p[1].AsArray())
                {
                    if (equip[(int)slot] != null)
                        throw new ActionError("已装备");
                    left.Add(TakeItem(player, RuneStoneID(state, p[0], hero, (int)slot), 1));
                    equip[(int)slot] = 0;
                }
                return new JsonArray(left);
            };

            // P = [heroID, slot, [[itemID, amount], ...]]; Msg = [stone exp, gold, [[itemID, amount left], ...]]
            map["Hero.IntensifyRuneStone"] = (s, p) =>
            {
                var player = Me(s);
                var hero = MyHero(player, p[0]);
                int slot = (int)p[1];
                var equip = Arr(hero, "Equip");
                if (equip[slot] == null)
                    throw new ActionError("未装备符石");
                int exp = 0, cost = 0;
                var left = new JsonArray();
                foreach (var mat in p[2].AsArray())
                {
                    var item = state.Row("Item", mat[0]);
                    if (item == null || (int)item["IntensifyExp"] <= 0)
                        throw new ActionError("不能用作强化材料");
                    left.Add(new JsonArray((int)mat[0], TakeItem(player, mat[0].ToString(), (int)mat[1])));
                    exp += (int)item["IntensifyExp"] * (int)mat[1];
                    cost += (int)item["IntensifyGold"] * (int)mat[1];
                }
                int gold = Pay(player, GoldID, cost, "金币不足");
                equip[slot] = (int)equip[slot] + exp;
                return new JsonArray((int)equip[slot], gold, left);
            };

            // Msg = [times bought today, gem, skill points, restore time]; the price doubles every Cost_b buys
            map["Hero.BuySkillPoint"] = (s, p) =>
            {
                var player = Me(s);
                int amount = int.Parse(state.Misc("Hero.SpRechargeAmount"));
                var today = Obj(player, "Today");
                int times = (int?)today["BuySkillPoint"] ?? 0;
                var sp = SkillPoint(state, player);
                if ((int)sp["Value"] + amount > (int)Vip(state, player, "SkillPointMax"))
                    throw new ActionError("剩余技能点过多，请多消耗一些技能点");
                int price = int.Parse(state.Misc("Hero.SpRechargeGemCost_a")) << (times / int.Parse(state.Misc("Hero.SpRechargeGemCost_b")));
                int gem = Pay(player, FindItemByType(state, ItemTypeGem), price, "钻石不足");
                today["BuySkillPoint"] = ++times;
                sp["Value"] = (int)sp["Value"] + amount;
                return new JsonArray(times, gem, (int)sp["Value"], (long)sp["Time"]);
            };

            // P = [heroID, skillIndex]: the skill the hero casts when he fights beside the leader
            map["Hero.SetMainSkill"] = (s, p) =>
            {
                MyHero(Me(s), p[0])["MainSkill"] = (int)p[1];
                return new JsonArray();
            };

            // P = [heroID, skillIndex, times]; Msg = [skill level, gold, skill points, restore time]
            map["Hero.UpgradeSkill"] = (s, p) =>
            {
                var player = Me(s);
                var hero = MyHero(player, p[0]);
                int index = (int)p[1], times = (int)p[2];
                var sp = SkillPoint(state, player);
                if ((int)sp["Value"] < times)
                    throw new ActionError("技能点数不足");
                var skills = Arr(hero, "Skill");
                int level = (int)skills[index];
                var skillID = state.Row("Hero", p[0])["Skill" + (index + 1) + "_ID"];
                var costs = state.Row("HeroSkill", skillID)["UpgradeGoldCost"].ToString().Split('|');
                int cost = 0;
                for (int i = 0; i < times; i++)
                    cost += int.Parse(costs[0]) + (level + i - 1) * int.Parse(costs[1]);
                int gold = Pay(player, GoldID, cost, "金币不足");
                sp["Value"] = (int)sp["Value"] - times;
                skills[index] = level + times;
                return new JsonArray(level + times, gold, (int)sp["Value"], (long)sp["Time"]);
            };
        }

        private static JsonObject MyHero(JsonObject player, JsonNode heroID)
        {
            var hero = Obj(player, "Hero")[heroID.ToString()]?.AsObject();
            if (hero == null)
                throw new ActionError("英雄不存在");
            return hero;
        }

        /// <summary>
        /// The soul stone of a hero at a rating, as the client's HeroData.GetSoulStone takes it from the Hero row: the
        /// purple (7) or orange (11) one, else the hero's own.
        /// </summary>
        private static string SoulStoneID(ServerState state, string heroID, int rating)
        {
            var hero = state.Row("Hero", heroID);
            return (rating == 7 ? hero["SoulStonePurpleID"] : rating == 11 ? hero["SoulStoneOrangeID"] : hero["SoulStoneID"]).ToString();
        }

        /// <summary>The client's ArtifactRating row of an artifact's rating (its Artifact row).</summary>
        private static JsonNode ArtifactRating(ServerState state, JsonNode artifactID)
        {
            return state.Row("ArtifactRating", "Rating", state.Row("Artifact", artifactID)["Rating"]);
        }

        /// <summary>The rune stone of a slot at a hero's rating: the client's HeroRatingSuit row of the Hero row's RatingsID.</summary>
        private static string RuneStoneID(ServerState state, JsonNode heroID, JsonNode hero, int slot)
        {
            var suits = state.Row("Hero", heroID)["RatingsID"];
            foreach (var row in state.Table("HeroRatingSuit"))
            {
                if ((int)row["ID"] == (int)suits && (int)row["Rating"] == (int)hero["Rating"])
                    return row["RuneStone" + (slot + 1) + "_ID"].ToString();
            }
            throw new ActionError("符石不存在");
        }

        /// <summary>
        /// Adds drawn items as AddItems does, except hero cards (the client's Item rows of type RewardHero, 33: the hero is
        /// the ItemParam, the rating follows the ID as RewardHero reads it): the first of a hero not had yet brings the hero
        /// and the soul-stone reward the reveal announces (HeroRank.SoulStoneReward), each other one the soul stones of the
        /// card's rating (HeroRank.SoulStoneConvert), by the hero's initial rank; their entry, one a card, is
        /// [cardID, cards drawn, soul stones].
        /// </summary>
        private static JsonArray AddItems(ServerState state, JsonObject player, JsonArray items)
        {
            var rest = new JsonArray();
            var cards = new Dictionary<string, JsonArray>();
            foreach (var item in items)
            {
                int days = MonthCardDays(state, item[0]);
                if (days > 0)
                {
                    cards[item[0].ToString()] = new JsonArray((int)item[0], (int)item[1], ExtendMonthCard(player, days * (int)item[1]));
                    continue;
                }
                var card = state.Row("Item", item[0]);
                if (card == null || (int)card["ItemType"] != ItemTypeRewardHero)
                {
                    rest.Add(item.DeepClone());
                    continue;
                }
                string heroID = ((int)card["ItemParam"]).ToString();
                string cardID = item[0].ToString();
                int rating = cardID.Length <= 4 ? 1 : int.Parse(cardID.Substring(4, 2));
                var initRank = state.Row("Hero", heroID)["InitRank"];
                var rank = state.Row("HeroRank", "Rank", initRank);
                string stoneID = SoulStoneID(state, heroID, rating);
                var heroes = Obj(player, "Hero");
                var bag = Obj(player, "Bag");
                for (int i = 0; i < (int)item[1]; i++)
                {
                    var hero = heroes[heroID];
                    if (hero == null)
                    {
                        heroes[heroID] = NewHero(int.Parse(heroID), (int)initRank, rating);
                        bag[stoneID] = ((int?)bag[stoneID] ?? 0) + (int)rank["SoulStoneReward"];
                    }
                    else
                    {
                        hero["Rating"] = Math.Max((int)hero["Rating"], rating);
                        bag[stoneID] = ((int?)bag[stoneID] ?? 0) + (int)rank["SoulStoneConvert"];
                    }
                }
                int drawn = cards.TryGetValue(item[0].ToString(), out var entry) ? (int)entry[1] : 0;
                cards[item[0].ToString()] = new JsonArray((int)item[0], drawn + (int)item[1], (int?)bag[stoneID] ?? 0);
            }
            var changed = AddItems(player, rest);
            foreach (var card in cards.Values)
                changed.Add(card);
            return changed;
        }

        private static JsonObject NewHero(int id, int rank, int rating)
        {
            return new JsonObject
            {
                ["ID"] = id, ["Rank"] = rank, ["Rating"] = rating, ["Level"] = 1, ["Exp"] = 0,
                ["Skill"] = new JsonArray(1, 1, 1, 1), ["Equip"] = new JsonArray(null, null, null, null, null, null),
                ["Talent"] = new JsonArray(0, 0, 0),
            };
        }

        private static JsonObject LimitHero(ServerState state, JsonNode id)
        {
            var info = state.Root["LimitHero"]?.AsObject();
            if (info == null || (int)info["ID"] != (int)id)
                throw new ActionError("活动不存在");
            return info;
        }

        private static JsonArray LimitHeroCall(ServerState state, JsonObject player, JsonNode id, int count, string costKey)
        {
            var info = LimitHero(state, id);
            long now = ServerState.Now;
            if (now < (long)info["StartTime"] || ((long)info["EndTime"] != 0 && now >= (long)info["EndTime"]))
                throw new ActionError("活动未开启");
            int gem = Pay(player, FindItemByType(state, ItemTypeGem), (int)info[costKey], "钻石不足");
            var pool = info["Pool"].AsArray();
            var mine = Obj(player, "LimitHero");
            int n = (int?)mine["Draws"] ?? 0;
            var items = new JsonArray();
            for (int i = 0; i < count; i++, n++)
                items.Add(pool[n % pool.Count].DeepClone());
            mine["Draws"] = n;
            mine["Score"] = ((int?)mine["Score"] ?? 0) + count * (int)info["CallScore"];
            return new JsonArray(gem, items, AddItems(state, player, items), (int)mine["Score"]);
        }

        private static JsonObject MyArtifact(JsonObject player, JsonNode id, JsonNode index)
        {
            foreach (var artifact in Arr(player, "Artifacts"))
            {
                if ((int)artifact["ID"] == (int)id && ((int?)artifact["Index"] ?? 0) == (int)index)
                    return artifact.AsObject();
            }
            throw new ActionError("神器不存在");
        }

        /// <summary>Takes amount of an item from the bag; the amount left.</summary>
        private static int TakeItem(JsonObject player, string itemID, int amount)
        {
            return Pay(player, itemID, amount, "道具数量不足");
        }

        private static int Pay(JsonObject player, string itemID, int amount, string lack)
        {
            var bag = Obj(player, "Bag");
            int have = (int?)bag[itemID] ?? 0;
            if (amount < 0 || have < amount)
                throw new ActionError(lack);
            bag[itemID] = have - amount;
            return have - amount;
        }

        /// <summary>
        /// The player's skill points {Value, Time} as the client reckons them (ModHero.SkillPoint): up to the VIP level's
        /// SkillPointMax, a point back every Hero.SpRestoreTime seconds (times the VIP rate); full when never used.
        /// </summary>
        private static JsonObject SkillPoint(ServerState state, JsonObject player)
        {
            return Restored(player, "SkillPoint", (int)Vip(state, player, "SkillPointMax"),
                (int)(int.Parse(state.Misc("Hero.SpRestoreTime")) * Vip(state, player, "SpRestoreRate")));
        }

        /// <summary>
        /// Exp to a hero, as the client's HeroLevel takes it: up to the hero level cap (the team level, at least 10), his level
        /// raised as his exp passes each level's total (the client's HeroLevel rows); [level, exp]
        /// </summary>
        private static JsonArray AddHeroExp(ServerState state, JsonObject player, JsonNode hero, int exp)
        {
            int maxLevel = Math.Max((int)player["Player"]["Level"], 10);
            int total = Math.Min(((int?)hero["Exp"] ?? 0) + exp, (int)state.Row("HeroLevel", "Level", maxLevel)["Exp"]);
            int level = (int)hero["Level"];
            while (level < maxLevel && total >= (int)state.Row("HeroLevel", "Level", level)["Exp"])
                level++;
            hero["Exp"] = total;
            hero["Level"] = level;
            return new JsonArray(level, total);
        }
    }
}
