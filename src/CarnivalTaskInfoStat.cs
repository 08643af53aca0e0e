/*
 * Keeps task statistics for one carnival task in the shared per-day table
 * `Client.Carnival.StatValue` and reports each change to the server as a queued
 * `Carnival`/`SetTaskStat` pack. Call `InitInfo` first, because `Root` and `SetStat` key on `day`,
 * `carnivalActivityID` and `taskId`, which stay 0 until it runs.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;
using XPlugin.Security;

namespace GameClient
{
    public class CarnivalTaskInfoStat : ActivityTaskStat
    {
        public int carnivalActivityID;
        public int day;
        public int index;
        public int taskId;
        
        public CarnivalTaskInfoStat(ActivityInfo activity) : base(activity)
        {
        }

        public void InitInfo(int carnivalID, int _day, int _index, int _taskid)
        {
            carnivalActivityID = carnivalID;
            day = _day;
            index = _index;
            taskId = _taskid;
        }

        public override Dictionary<string, AntiCheatValue.clong> Root
        {
            get
            {
                // Creates the day's table on first access, so reads and writes for a new day never
                // fail on a missing key.
                if (!Client.Carnival.StatValue.ContainsKey(day))
                {
                    Client.Carnival.StatValue.Add(day,new Dictionary<string, AntiCheatValue.clong>());
                }
                return Client.Carnival.StatValue[day];
            }
        }

        public override void SetStat(string key, object value)
        {
            JToken token = JToken.Create(value);

            // `Convert.ToInt64` throws for values that are not numeric, so `value` must be a
            // number or a numeric string.
            Root[key] = AntiCheatValue.clong.Encode(Convert.ToInt64(value));
            
            
            // A pack for the same activity, day and key that is still queued gets its value
            // overwritten rather than duplicated, so only the latest value is sent.
            PackItem pack = WsClient.Ins.Find((el) =>
            {
                return el.M == "Carnival" 
                       && el.A == "SetTaskStat" 
                       && el.P[0] == carnivalActivityID
                       && el.P[1] == day
                       && el.P[2] == key;
            });
            
            if (pack != null)
            {
                pack.P[3] = token;
            }
            else
            {
                WsClient.Ins.AddPack(new PackItem()
                {
                    M = "Carnival",
                    A = "SetTaskStat",
                    P = new JArray() {carnivalActivityID, day, key, token},
                    NotShowWaiting = true
                });
            }
        }

        public override object GetStat(string key)
        {
            AntiCheatValue.clong val;
            if (Root.TryGetValue(key, out val))
            {
                return val.Value;
            }
            // A key that was never set reads as 0.
            return 0;
        }
    }
}
