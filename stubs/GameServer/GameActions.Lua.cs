// Stand-in for the game's servers: the actions behind the lua area's screens (talent reset, melee revive for gems or free).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        private static void AddLua(ServerState state, Dictionary<string, Func<Session, JsonArray, JsonArray>> map)
        {
            // P = [heroID]; Msg = [gem, soul stones]. The talents' soul stones come back for gems as the Hero row's
            // SoulStoneID, the stone the client sets; the hero goes back to its first rank (its Hero row's InitRank).
            map["Hero.ResetTalent"] = (s, p) =>
            {
                var player = Me(s);
                var hero = MyHero(player, p[0]);
                var talents = Arr(hero, "Talent");
                int used = 0;
                foreach (var talent in talents)
                    used += (int)state.Row("TalentLevel", "Level", talent)["Total"];
                if (used == 0)
                    throw new ActionError("天赋未升级，不用重置");
                int gem = Pay(player, FindItemByType(state, ItemTypeGem), int.Parse(state.Misc("Hero.ResetTalentGemCost")), "钻石不足");
                for (int i = 0; i < talents.Count; i++)
                    talents[i] = 0;
                var row = state.Row("Hero", p[0]);
                hero["Rank"] = (int)row["InitRank"];
                var bag = Obj(player, "Bag");
                string stoneID = row["SoulStoneID"].ToString();
                int stones = ((int?)bag[stoneID] ?? 0) + used;
                bag[stoneID] = stones;
                return new JsonArray(gem, stones);
            };

            // Msg = [today's paid revives, gem]. The heroes dead in today's melee come back for gems; the cost
            // doubles every Misc Melee.ReviveGemCost_b paid revives (the client's ModMelee.ReviveGemCost).
            map["Melee.ReviveHeros"] = (s, p) =>
            {
                var player = Me(s);
                var today = Obj(player, "Today");
                if (Arr(today, "Melee_DeadHeros").Count == 0)
                    throw new ActionError("没有阵亡的英雄");
                int paid = (int?)today["Melee_PayRevive"] ?? 0;
                int gem = Pay(player, FindItemByType(state, ItemTypeGem), int.Parse(state.Misc("Melee.ReviveGemCost_a")) << (paid / int.Parse(state.Misc("Melee.ReviveGemCost_b"))), "钻石不足");
                today["Melee_DeadHeros"] = new JsonArray();
                today["Melee_PayRevive"] = paid + 1;
                return new JsonArray(paid + 1, gem);
            };
            // Msg = [today's free revives]. The heroes dead in today's melee come back free as many times a day as the
            // VIP level gives (the VIP row's FreeMeleeRevive).
            map["Melee.ReviveHerosFree"] = (s, p) =>
            {
                var player = Me(s);
                var today = Obj(player, "Today");
                if (Arr(today, "Melee_DeadHeros").Count == 0)
                    throw new ActionError("没有阵亡的英雄");
                int free = (int?)today["Melee_FreeRevive"] ?? 0;
                if (free >= (int)Vip(state, player, "FreeMeleeRevive"))
                    throw new ActionError("免费复活次数不足");
                today["Melee_DeadHeros"] = new JsonArray();
                today["Melee_FreeRevive"] = free + 1;
                return new JsonArray(free + 1);
            };
        }
    }
}
