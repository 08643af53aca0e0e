/*
 * Loads the SystemFunc table into a map keyed by name and starts each function's checker once
 * login data is in. ResetInfo turns the checkers off and ResetData empties the map.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public partial class ModFuncManager
    {
        public const string TableName = "SystemFunc";

        protected Dictionary<string, SystemFunc> funcs = new Dictionary<string, SystemFunc>();

        public override void InitData(DbAccess db)
        {
            SqliteDataReader reader = db.ReadFullTable(TableName);
            while (reader.Read())
            {
                SystemFunc func = new SystemFunc(reader);
                // A row with the same FuncName as an earlier row overwrites it.
                funcs[func.FuncName] = func;
            }
        }

        /// <summary>
        /// 登陆数据都读完后开始检测各功能的开启条件（需要先开启的功能开启后再检测）
        /// </summary>
        public override void InitEnd()
        {
            // Every function runs Init before any checker is enabled, so RequireFunc is read only
            // after all Init calls.
            foreach (var func in funcs.Values)
                func.Init();
            foreach (var func in funcs.Values)
            {
                if (func.RequireFunc == null || func.RequireFunc.Unlocked)
                    func.Checker.Enabled = true;
            }
        }

        public override void ResetInfo()
        {
            // Only the checkers are turned off; the loaded table stays for the next login.
            foreach (var func in funcs.Values)
                func.Checker.Enabled = false;
        }

        public override void ResetData()
        {
            funcs.Clear();
        }

        public SystemFunc GetFunc(string funcName)
        {
            SystemFunc func;
            // A missing name is logged and null is returned.
            if (!funcs.TryGetValue(funcName, out func))
                Debug.LogError("SystemFunc not found: " + funcName);
            return func;
        }
    }
}
