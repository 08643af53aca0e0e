// Stand-in for the game's servers: the mercenary actions (send heroes away, extend, recall, collect, buy energy).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        // Player "Mercenary": [{ID, Team, BattlePoint, StartTime, EndTime}]; energy is the bag's item Config "Mercenary".EnergyItemID;
        // Config "Mercenary": {EnergyItemID, EnergyCost (a minute), EnergyRate (a stamina), GoldPerMinute}
        private static void AddMercenary(ServerState state, Dictionary<string, Func<Session, JsonArray, JsonArray>> map)
        {
            // P = [id, [heroID, ...], minutes, battlePoint]; Msg = [energy, startTime, endTime]
            map["Mercenary.Start"] = (s, p) =>
            {
                var player = Me(s);
                var list = Arr(player, "Mercenary");
                if (Mercenary(list, p[0]) != null)
                    throw new ActionError("佣兵已派出");
                int minutes = (int)p[2];
                int energy = PayEnergy(state, player, minutes * (int)state.Config["Mercenary"]["EnergyCost"]);
                long now = ServerState.Now;
                list.Add(new JsonObject
                {
                    ["ID"] = (int)p[0],
                    ["Team"] = p[1]?.DeepClone() ?? new JsonArray(),
                    ["BattlePoint"] = (int)p[3],
                    ["StartTime"] = now,
                    ["EndTime"] = now + minutes * 60,
                });
                return new JsonArray(energy, now, now + minutes * 60);
            };
            // P = [id, minutes]; Msg = [endTime, energy]
            map["Mercenary.AddTime"] = (s, p) =>
            {
                var player = Me(s);
                var m = Mercenary(Arr(player, "Mercenary"), p[0]);
                if (m == null || (long)m["EndTime"] <= ServerState.Now)
                    throw new ActionError("佣兵未在工作中");
                int energy = PayEnergy(state, player, (int)p[1] * (int)state.Config["Mercenary"]["EnergyCost"]);
                m["EndTime"] = (long)m["EndTime"] + (int)p[1] * 60;
                return new JsonArray((long)m["EndTime"], energy);
            };
            // P = [id]; Msg = [[[itemID, amount], ...] got, [[itemID, bagAmount], ...], energy returned, energy]:
            // pay for the minutes worked, half the energy of the rest comes back
            map["Mercenary.EndWorking"] = (s, p) =>
            {
                var player = Me(s);
                var list = Arr(player, "Mercenary");
                var m = Mercenary(list, p[0]);
                long now = ServerState.Now;
                if (m == null || (long)m["EndTime"] <= now)
                    throw new ActionError("佣兵未在工作中");
                int back = (int)(((long)m["EndTime"] - now) / 60) * (int)state.Config["Mercenary"]["EnergyCost"] / 2;
                int energy = PayEnergy(state, player, -back);
                var got = MercenaryPay(state, m, now);
                list.Remove(m);
                return new JsonArray(got, AddItems(player, got), back, energy);
            };
            // P = [id]; Msg = [[[itemID, amount], ...] got, [[itemID, bagAmount], ...]]
            map["Mercenary.GetReward"] = (s, p) =>
            {
                var player = Me(s);
                var list = Arr(player, "Mercenary");
                var m = Mercenary(list, p[0]);
                if (m == null || (long)m["EndTime"] > ServerState.Now)
                    throw new ActionError("佣兵尚未归来");
                var got = MercenaryPay(state, m, (long)m["EndTime"]);
                list.Remove(m);
                return new JsonArray(got, AddItems(player, got));
            };
            // P = [stamina]; Msg = [stamina, staminaTime, energy]
            map["Mercenary.BuyEnergy"] = (s, p) =>
            {
                var player = Me(s);
                var stamina = SpendStamina(state, player, (int)p[0]);
                int energy = PayEnergy(state, player, -(int)p[0] * (int)state.Config["Mercenary"]["EnergyRate"]);
                return new JsonArray((int)stamina["Value"], (long)stamina["Time"], energy);
            };
        }

        private static JsonNode Mercenary(JsonArray list, JsonNode id)
        {
            foreach (var m in list)
            {
                if ((int)m["ID"] == (int)id)
                    return m;
            }
            return null;
        }

        private static int PayEnergy(ServerState state, JsonObject player, int cost)
        {
            var bag = Obj(player, "Bag");
            string id = state.Config["Mercenary"]["EnergyItemID"].ToString();
            int energy = ((int?)bag[id] ?? 0) - cost;
            if (energy < 0)
                throw new ActionError("精力不足");
            bag[id] = energy;
            return energy;
        }

        /// <summary>The gold the heroes earned from the start to <paramref name="until"/>.</summary>
        private static JsonArray MercenaryPay(ServerState state, JsonNode m, long until)
        {
            int minutes = (int)((until - (long)m["StartTime"]) / 60);
            return new JsonArray(new JsonArray(int.Parse(FindItemByType(state, ItemTypeGold)), minutes * (int)state.Config["Mercenary"]["GoldPerMinute"]));
        }
    }
}
