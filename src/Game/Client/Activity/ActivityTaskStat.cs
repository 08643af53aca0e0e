/*
 * Stores task stats in the activity's StatValue and mirrors each change to the server with an
 * Activity SetTaskStat request.
 */
using XPlugin.Data.Json;
using XPlugin.Security;
using System;
using System.Collections.Generic;

namespace GameClient
{
    public class ActivityTaskStat : ITaskStat
    {
        public ActivityInfo Activity;
        
        public ActivityTaskStat(ActivityInfo activity)
        {
            Activity = activity;
        }

        /// <summary>
        /// Virtual so a subclass can keep its stats in another dictionary.
        /// </summary>
        public virtual Dictionary<string, AntiCheatValue.clong> Root
        {
            get { return Activity.StatValue; }
        }

        public virtual void SetStat(string key, object value)
        {
            JToken jValue = JToken.Create(value);

            // value must convert to long; the local copy is updated before any request is queued.
            Root[key] = AntiCheatValue.clong.Encode(Convert.ToInt64(value));

            // 搜索旧有请求
            PackItem pack = WsClient.Ins.Find(el => el.M == "Activity" && el.A == "SetTaskStat" && el.P[0] == Activity.ID && el.P[1] == key);

            // A still-queued request for the same activity and key gets the newest value instead
            // of a second request, so rapid updates send only one.
            if (pack != null)
            {
                pack.P[2] = jValue;
            }
            else
            {
                WsClient.Ins.AddPack(new PackItem()
                {
                    M = "Activity",
                    A = "SetTaskStat",
                    P = new JArray()
                    {
                        Activity.ID,
                        key,
                        jValue
                    },
                });
            }
        }

        public virtual object GetStat(string key)
        {
            AntiCheatValue.clong result;
            // A missing key reads as 0.
            if (Root.TryGetValue(key, out result))
                return result.Value;
            else
                return 0;
        }
    }
}
