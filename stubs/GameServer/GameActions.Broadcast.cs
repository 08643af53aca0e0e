// Stand-in for the game's servers: the system broadcasts the main menu scrolls (seed.json's Broadcast list).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static partial class GameActions
    {
        private static void AddBroadcast(ServerState state, Dictionary<string, Func<Session, JsonArray, JsonArray>> map)
        {
            // Msg = [[{ID, Type, Msg, Interval, StartTime, EndTime}, ...]]: the system messages, each scrolled every Interval
            // seconds between its start and end time
            map["Broadcast.GetMsg"] = (s, p) =>
            {
                Me(s);
                return new JsonArray(state.Root["Broadcast"]?.DeepClone() ?? new JsonArray());
            };
        }
    }
}
