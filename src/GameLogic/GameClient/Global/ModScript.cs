/*
 * Bridges Lua scripts to the client's event manager and to per-script values that are stored in
 * JSON and sent to the server. Scripts are grouped by their Class field, which defaults to
 * "Global". Each group shares one event delegate and a count of its registrations. InitInfo must
 * run before GetValue or SetValue, because both index ScriptValue. ResetInfo drops all stored
 * values and the listener bookkeeping.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;
using XPlugin.Common;
using XPlugin.Data.Json;
using XPlugin.Security;
using XPlugin.XLua;

namespace GameClient
{
    public class ModScript : ClientModule
    {
        protected JObject ScriptValue;
        protected Dictionary<string, Action<EventEnum, object[]>> EventListener = new Dictionary<string, Action<EventEnum, object[]>>();
        private Dictionary<string, int> TriggerCount = new Dictionary<string, int>();

        public void RegisterTrigger(EventEnum eventType, LuaTable script)
        {
            // Only a string Class counts; a missing or non-string value gives the "Global" key.
            string key = script["Class"] as string ?? "Global";

            Action<EventEnum, object[]> action;
            this.EventListener.TryGetValue(key, out action);
            if (action == null)
            {
                // The delegate captures this first script, so every later registration under the
                // same Class dispatches to this first table's OnEvent; OnEvent is looked up at
                // each event, so it may be defined after registration.
                action = (evtType, args) =>
                {
                    LuaFunction fn = script["OnEvent"] as LuaFunction;
                    if (fn != null)
                        fn.Call<LuaTable, EventEnum, object[]>(script, evtType, args);
                    else
                        Debug.LogError(script + " OnEvent not found!");
                };
                this.EventListener.Add(key, action);
            }

            // The shared delegate is added once per call, so registering two event types under one
            // Class gives a count of 2 and listens on both events.
            Client.EventMgr.AddListener(eventType, action);
            int count;
            this.TriggerCount.TryGetValue(key, out count);
            this.TriggerCount[key] = count + 1;
        }

        public void RemoveTrigger(EventEnum eventType, LuaTable script)
        {
            string key = script["Class"] as string ?? "Global";

            Action<EventEnum, object[]> action;
            this.EventListener.TryGetValue(key, out action);
            if (action != null)
            {
                int count;
                this.TriggerCount.TryGetValue(key, out count);
                // A count of 2 becomes 1, and the next removal then deletes the group's delegate
                // and count; the listener is removed from the event in both cases.
                if (count <= 1)
                {
                    this.EventListener.Remove(key);
                    this.TriggerCount.Remove(key);
                }
                else
                    this.TriggerCount[key] = count - 1;
                Client.EventMgr.RemoveListener(eventType, action);
            }
        }

        public object GetValue(LuaTable script, string key)
        {
            string name = script["Class"] as string ?? "Global";
            JObject json = this.ScriptValue[name].GetObject();
            if (json != null)
                return json[key].GetValue();

            return null;
        }

        public void SetValue(LuaTable script, string key, object value)
        {
            string name = script["Class"] as string ?? "Global";

            JObject json = this.ScriptValue[name].GetObject();
            if (json == null)
                this.ScriptValue[name] = json = new JObject();

            // When the stored token and the new one are equal by JToken's != operator, nothing is
            // sent; otherwise the value is stored and queued as SetScriptValue under a "Class.key"
            // name such as "Global.score".
            JToken val = JToken.Create<object>(value);
            if (json[key] != val)
            {
                json[key] = val;
                string scriptValueKey = name + "." + key;
                JToken scriptValue = val;
                WsClient.Ins.AddPack(new PackItem()
                {
                    M = "System",
                    A = "SetScriptValue",
                    P = new JArray()
                    {
                        scriptValueKey,
                        scriptValue
                    }
                }, false);
            }
        }

        public void SyncValue(Action<bool> onDone = null)
        {
        }

        public bool IsScriptRunning
        {
            get
            {
                return LuaApp.Ins.GetCoroutinesCount()>0;
            }
        }

        public override void InitInfo(JObject json)
        {
            this.ScriptValue = json["ScriptValue"].OptObject();
        }

        public override void InitEnd()
        {
            LuaApp.Ins.Init();
            LuaAssembly.Load("LuaScript");
        }

        public override void ResetInfo()
        {
            this.ScriptValue = new JObject();
            this.EventListener.Clear();
            this.TriggerCount.Clear();
        }
    }
}
