// Stand-in for the game's servers: the campaign battle actions (enter a level, report its win).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        private static void AddBattle(ServerState state, Dictionary<string, Func<Session, JsonArray, JsonArray>> map)
        {
            // Player "Stamina": {Value, Time}; P = [mapID]; Msg = [stamina, staminaTime]
            map["Campaign.Start"] = (s, p) =>
            {
                var stamina = Stamina(state, Me(s));
                return new JsonArray((int)stamina["Value"], (long)stamina["Time"]);
            };
            // Player "Campaign": {Info: {mapID: {ClearRank}}}; P = [mapID, clearRank, gold, [[itemID, amount], ...]]
            // Msg = [stamina, staminaTime, level, exp, [[heroLevel, heroExp] per team hero], gold, [[itemID, amount], ...], todayPlayed]
            map["Campaign.GameWin"] = (s, p) =>
            {
                var player = Me(s);
                string mapID = p[0].ToString();
                var info = Obj(Obj(Obj(player, "Campaign"), "Info"), mapID);
                int rank = (int)p[1];
                if (rank > ((int?)info["ClearRank"] ?? 0))
                    info["ClearRank"] = rank;

                var bag = Obj(player, "Bag");
                string goldID = ((int?)state.Config["GoldItemID"] ?? 1).ToString();
                bag[goldID] = ((int?)bag[goldID] ?? 0) + (int)p[2];
                var items = new JsonArray();
                foreach (var item in p[3]?.AsArray() ?? new JsonArray())
                {
                    string id = item[0].ToString();
                    bag[id] = ((int?)bag[id] ?? 0) + (int)item[1];
                    items.Add(new JsonArray((int)item[0], (int)bag[id]));
                }

                var today = Obj(player, "Today");
                int played = ((int?)today["Campaign_" + mapID + "_Played"] ?? 0) + 1;
                today["Campaign_" + mapID + "_Played"] = played;

                var heroLevels = new JsonArray();
                var heroes = Obj(player, "Hero");
                foreach (var id in Arr(Obj(player, "Campaign"), "Team"))
                {
                    var hero = id == null ? null : heroes[id.ToString()];
                    heroLevels.Add(new JsonArray((int?)hero?["Level"] ?? 1, (int?)hero?["Exp"] ?? 0));
                }
                var stamina = Stamina(state, player);
                var me = player["Player"];
                return new JsonArray((int)stamina["Value"], (long)stamina["Time"], (int)me["Level"], (int)me["Exp"],
                    heroLevels, (int)bag[goldID], items, played);
            };
        }

        private static JsonObject Stamina(ServerState state, JsonObject player)
        {
            var stamina = player["Stamina"]?.AsObject();
            if (stamina == null)
                player["Stamina"] = stamina = new JsonObject { ["Value"] = (int?)state.Config["InitStamina"] ?? 60, ["Time"] = ServerState.Now };
            return stamina;
        }
    }
}
