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
            var cfg = state.Config;

            // P = [heroID]; Msg = [gem, soul stones]. The talents' soul stones come back for gems; the hero
            // goes back to its first rank (every hero's InitRank is 1).
            map["Hero.ResetTalent"] = (s, p) =>
            {
                var player = Me(s);
                var hero = MyHero(player, p[0]);
                var totals = cfg["TalentLevelTotal"].AsArray();
                var talents = Arr(hero, "Talent");
                int used = 0;
                foreach (var talent in talents)
                    used += (int)totals[(int)talent];
                if (used == 0)
                    throw new ActionError("天赋未升级，不用重置");
                int gem = Pay(player, FindItemByType(state, ItemTypeGem), (int)cfg["ResetTalentGemCost"], "钻石不足");
                for (int i = 0; i < talents.Count; i++)
                    talents[i] = 0;
                hero["Rank"] = 1;
                var bag = Obj(player, "Bag");
                string stoneID = state.Row("Hero", p[0])["SoulStoneID"].ToString();
                int stones = ((int?)bag[stoneID] ?? 0) + used;
                bag[stoneID] = stones;
                return new JsonArray(gem, stones);
            };

            // Msg = [today's paid revives, gem]. The heroes dead in today's melee come back for gems; the cost
            // doubles every MeleeReviveGemCost[1] paid revives.
            map["Melee.ReviveHeros"] = (s, p) =>
            {
                var player = Me(s);
                var today = Obj(player, "Today");
                if (Arr(today, "Melee_DeadHeros").Count == 0)
                    throw new ActionError("没有阵亡的英雄");
                int paid = (int?)today["Melee_PayRevive"] ?? 0;
                var cost = cfg["MeleeReviveGemCost"];
                int gem = Pay(player, FindItemByType(state, ItemTypeGem), (int)cost[0] << (paid / (int)cost[1]), "钻石不足");
                today["Melee_DeadHeros"] = new JsonArray();
                today["Melee_PayRevive"] = paid + 1;
                return new JsonArray(paid + 1, gem);
            };
            // Msg = [today's free revives]. The heroes dead in today's melee come back free as many times a day as the
            // VIP level gives (MeleeFreeRevive by VIP level, the VIP table's FreeMeleeRevive).
            map["Melee.ReviveHerosFree"] = (s, p) =>
            {
                var player = Me(s);
                var today = Obj(player, "Today");
                if (Arr(today, "Melee_DeadHeros").Count == 0)
                    throw new ActionError("没有阵亡的英雄");
                var limits = cfg["MeleeFreeRevive"].AsArray();
                int free = (int?)today["Melee_FreeRevive"] ?? 0;
                if (free >= (int)limits[Math.Min((int?)player["Player"]["VipLevel"] ?? 0, limits.Count - 1)])
                    throw new ActionError("免费复活次数不足");
                today["Melee_DeadHeros"] = new JsonArray();
                today["Melee_FreeRevive"] = free + 1;
                return new JsonArray(free + 1);
            };
        }
    }
}
