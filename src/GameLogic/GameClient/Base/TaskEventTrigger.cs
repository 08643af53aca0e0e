/*
 * Lets a Lua table act as a task checker by forwarding each overridable TaskChecker member to a
 * Lua function of the same name, when the table defines one. The constructor looks the functions
 * up once and caches them, so functions added to the table later are never seen. Every call passes
 * the table itself as the first argument, so the Lua side can use it as self. Members the script
 * leaves out fall back to the base TaskChecker, except TaskProgress, which has no fallback.
 */
using System;
using UnityEngine;
using XLua;
using XPlugin.Data.Json;
using XPlugin.XLua;

namespace GameClient
{
    public class LuaTaskChecker : TaskChecker
    {
        private LuaTable script;
        private LuaFunction fnget_EventEnums;
        private LuaFunction fnget_TaskProgress;
        private LuaFunction fnget_ProgressStr;
        private LuaFunction fnSetTaskParam;
        private LuaFunction fnOnInitTaskInfo;
        private LuaFunction fnIsShow;
        private LuaFunction fnOnEvent;
        private LuaFunction fnOnEnable;
        private LuaFunction fnOnDisable;

        /// <summary>
        /// The 'as' casts give null for any name that is absent or not a function, and each member
        /// below tests for that null to choose the base behaviour.
        /// </summary>
        public LuaTaskChecker(LuaTable script)
        {
            this.script = script;
            this.fnget_EventEnums = script["get_EventEnums"] as LuaFunction;
            this.fnget_TaskProgress = script["get_TaskProgress"] as LuaFunction;
            this.fnget_ProgressStr = script["get_ProgressStr"] as LuaFunction;
            this.fnSetTaskParam = script["SetTaskParam"] as LuaFunction;
            this.fnOnInitTaskInfo = script["OnInitTaskInfo"] as LuaFunction;
            this.fnIsShow = script["IsShow"] as LuaFunction;
            this.fnOnEvent = script["OnEvent"] as LuaFunction;
            this.fnOnEnable = script["OnEnable"] as LuaFunction;
            this.fnOnDisable = script["OnDisable"] as LuaFunction;
        }

        protected override EventEnum[] EventEnums
        {
            get
            {
                if (this.fnget_EventEnums != null)
                    return (EventEnum[])this.fnget_EventEnums.Call<LuaTable>(this.script);
                return base.EventEnums;
            }
        }

        public override int TaskProgress
        {
            get
            {
                // Convert.ToInt32 converts the returned object whatever its numeric type, rounding
                // a fractional value to the nearest even integer (2.5 becomes 2); with no Lua
                // getter this throws NotImplementedException instead of falling back.
                if (this.fnget_TaskProgress != null)
                    return Convert.ToInt32(this.fnget_TaskProgress.Call<LuaTable>(this.script));
                throw new NotImplementedException();
            }
        }

        public override string ProgressStr
        {
            get
            {
                if (this.fnget_ProgressStr != null)
                    return (string)this.fnget_ProgressStr.Call<LuaTable>(this.script);
                return base.ProgressStr;
            }
        }

        public override void SetTaskParam(string paramStr)
        {
            if (this.fnSetTaskParam != null)
                this.fnSetTaskParam.Call<LuaTable, string>(this.script, paramStr);
            else
                base.SetTaskParam(paramStr);
        }

        public override void OnInitTaskInfo(TaskInfo info, JObject json)
        {
            if (this.fnOnInitTaskInfo != null)
                this.fnOnInitTaskInfo.Call<LuaTable, TaskInfo, JObject>(this.script, info, json);
            else
                base.OnInitTaskInfo(info, json);
        }

        public override bool IsShow(TaskInfo taskInfo)
        {
            // The Lua result is cast straight to bool, so the Lua IsShow must return a boolean for
            // the cast to succeed.
            if (this.fnIsShow != null)
                return (bool)this.fnIsShow.Call<LuaTable, TaskInfo>(this.script, taskInfo);
            return base.IsShow(taskInfo);
        }

        protected override void OnEvent(EventEnum eventType, params object[] args)
        {
            // The event arguments reach Lua as one object array, not spread into separate Lua
            // parameters.
            if (this.fnOnEvent != null)
                this.fnOnEvent.Call<LuaTable, EventEnum, object[]>(this.script, eventType, args);
            else
                base.OnEvent(eventType, args);
        }

        protected override void OnEnable()
        {
            if (this.fnOnEnable != null)
                this.fnOnEnable.Call<LuaTable>(this.script);
            else
                base.OnEnable();
        }

        protected override void OnDisable()
        {
            if (this.fnOnDisable != null)
                this.fnOnDisable.Call<LuaTable>(this.script);
            else
                base.OnDisable();
        }
    }
}
