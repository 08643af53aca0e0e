/*
 * Runs two timer schedules from Update, checking only after more than a second has passed and only
 * once the client is initialized. One-shot callbacks are keyed by an absolute timestamp compared
 * with Client.System.NowTimeStamp; repeating callbacks are keyed by an interval in seconds of
 * unscaled time. Callbacks that share a key are combined into one multicast delegate and are
 * removed together once it becomes empty or fires.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    public class UpdateTimer
    {
        /// <summary>
        /// Starts at 0, so the first call comes once unscaled time passes the interval.
        /// </summary>
        public float lastUpdateTime;
        public Action func;

        public UpdateTimer(Action act)
        {
            func = act;
        }
    }

    public class ModTimer : ClientModule
    {
        protected SortedList<long, Action> timerList = new SortedList<long, Action>();
        protected SortedList<float, UpdateTimer> updateTimerList = new SortedList<float, UpdateTimer>();
        float checkTime = 1f;
        private float lastUpdateTimer = 0;

        public void AddTimer(long date, Action act)
        {
            if (!timerList.ContainsKey(date))
            {
                timerList.Add(date, act);
            }
            else
            {
                // Actions registered for the same timestamp are merged and fire together.
                timerList[date] += act;
            }
        }

        public void RemoveTimer(long date, Action act)
        {
            if (!timerList.ContainsKey(date))
                return;

            timerList[date] -= act;
            // The key is dropped only once every combined action has been removed.
            if (timerList[date] == null)
            {
                timerList.Remove(date);
            }
        }

        private void CheckTimer()
        {
            long nowTimeStamp = Client.System.NowTimeStamp;
            // Iterates a copy so that removing entries, or callbacks that add or remove timers, do
            // not break the loop.
            foreach(var kv in new List<KeyValuePair<long, Action>>(timerList))
            {
                if(nowTimeStamp >= kv.Key)
                {
                    if (kv.Value != null)
                    {
                        kv.Value();
                    }
                    timerList.Remove(kv.Key);
                }
                else
                {
                    // Keys are sorted ascending, so the first future timestamp ends the scan.
                    break;
                }
            }
        }

        public void AddUpdateTimer(float time, Action act)
        {
            if (!updateTimerList.ContainsKey(time))
            {
                updateTimerList.Add(time, new UpdateTimer(act));
            }
            else
            {
                updateTimerList[time].func += act;
            }
        }

        public void RemoveUpdateTimer(float time, Action act)
        {
            if (!updateTimerList.ContainsKey(time))
                return;

            updateTimerList[time].func -= act;
            if (updateTimerList[time].func == null)
            {
                updateTimerList.Remove(time);
            }
        }

        private void CheckUpdateTimer()
        {
            float nowTime = Time.unscaledTime;
            foreach (var kv in new List<KeyValuePair<float, UpdateTimer>>(updateTimerList))
            {
                if (kv.Value.func != null)
                {
                    // Strict comparison; with a 2-second interval last fired at 10.0 and checks at
                    // 11.1 and 12.2, it fires at 12.2 because 2.2 > 2.
                    if (nowTime - kv.Value.lastUpdateTime > kv.Key)
                    {
                        kv.Value.lastUpdateTime = nowTime;
                        kv.Value.func();
                    }
                }
                else
                {
                    // Entries whose delegate became null are pruned here as well as in
                    // RemoveUpdateTimer.
                    updateTimerList.Remove(kv.Key);
                }
            }
        }

        void Update()
        {
            if (!Client.Ins.Inited)
            {
                return;
            }

            float nowTime = Time.unscaledTime;
            if (nowTime - lastUpdateTimer > checkTime)
            {
                lastUpdateTimer = nowTime;
                CheckTimer();
                CheckUpdateTimer();
            }
        }
        public override void ResetInfo()
        {
            // Also drops timers registered during InitData, such as ModSystem's daytime check.
            timerList.Clear();
            updateTimerList.Clear();
        }
    }
}
