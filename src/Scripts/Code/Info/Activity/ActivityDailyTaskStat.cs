/*
 * Supplies task progress for activity daily tasks: values live in the activity's DailyStatValue
 * dictionary as anti-cheat encoded longs, and each write is also queued to the server.
 */
using System.Collections.Generic;
using XPlugin.Security;
using XLua;
using XPlugin.Data.Json;

namespace GameClient
{
    public class ActivityDailyTaskStat : ITaskStat
    {
        public ActivityInfo Activity;

        public ActivityDailyTaskStat(ActivityInfo activity)
        {
            Activity = activity;
        }

        public Dictionary<string, AntiCheatValue.clong> Root
        {
            get { return Activity.DailyStatValue; }
        }

        public void SetStat(string key, object value)
        {
            var json = JToken.Create(value);
            Root[key] = AntiCheatValue.clong.Encode(System.Convert.ToInt64(value));
            // If an unsent SetDailyTaskStat pack for the same activity and key is still queued,
            // only its value is replaced, so setting a key to 3 and then 5 before sending yields
            // one pack carrying 5.
            var pack = WsClient.Ins.Find(el => el.M == "Activity" && el.A == "SetDailyTaskStat"
                                        && el.P[0] == Activity.ID && el.P[1] == key);
            if (pack != null)
            {
                pack.P[2] = json;
            }
            else
            {
                WsClient.Ins.AddPack(new PackItem()
                {
                    M = "Activity",
                    A = "SetDailyTaskStat",
                    P = new JArray { Activity.ID, key, json }
                }, false);
            }
        }

        public object GetStat(string key)
        {
            AntiCheatValue.clong val;
            if (Root.TryGetValue(key, out val))
            {
                return val.Value;
            }
            // Keys that were never set read as 0.
            return 0;
        }
    }
}
