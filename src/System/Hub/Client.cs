/*
 * Hosts the client modules on one MonoBehaviour and runs their login-time setup. EventMgr, Config
 * and Network are static objects that are recreated or reloaded in Awake. Every other module is a
 * ClientModule component on the same GameObject, which GetModule finds and caches per type.
 * SetInfoJson stores the login reply. StartInit then passes the config database to each InitData,
 * the login JSON to each InitInfo, and finally calls InitEnd on every module. Reset undoes only
 * the steps recorded as done.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 客户端：各模块挂在同一对象上，登陆游戏服务器后按顺序初始化
    /// （配置表 InitData → 登陆数据 InitInfo → InitEnd），登出时重置
    /// </summary>
    public partial class Client : MonoBehaviour
    {
        public const string ConfigSqlFile = "Config.sql";
        public const string ConfigDbFile = "Config.db";

        public static Client Ins { get; private set; }

        public static bool IsInited
        {
            get { return Ins != null && Ins.Inited; }
        }

        private static ModEventManager eventMgr = new ModEventManager();
        public static ModEventManager EventMgr
        {
            get { return eventMgr; }
        }

        private static readonly ModConfig config = new ModConfig();
        public static ModConfig Config
        {
            get { return config; }
        }

        private static ModNetwork network = new ModNetwork();
        public static ModNetwork Network
        {
            get { return network; }
        }

        public static ModFuncManager FuncMgr
        {
            get { return GetModule<ModFuncManager>(); }
        }

        public bool Inited { get; private set; }

        protected JObject infoJson;
        protected Dictionary<Type, ClientModule> modules = new Dictionary<Type, ClientModule>();
        // 已载入配置表（InitData）和登陆数据（InitInfo）的模块：重置时只重置这些
        protected HashSet<ClientModule> dataInited = new HashSet<ClientModule>();
        protected HashSet<ClientModule> infoInited = new HashSet<ClientModule>();

        /// <summary>
        /// Relies on Ins having been set by Awake; the first GetComponent result for a type is
        /// cached, so later calls skip the search.
        /// </summary>
        protected static T GetModule<T>() where T : ClientModule
        {
            ClientModule module;
            if (!Ins.modules.TryGetValue(typeof(T), out module))
            {
                module = Ins.GetComponent<T>();
                Ins.modules[typeof(T)] = module;
            }
            return (T)module;
        }

        void Awake()
        {
            Ins = this;
            // 新的客户端（启动时）从空的事件和网络状态开始
            eventMgr = new ModEventManager();
            network = new ModNetwork();
            // Config keeps its instance and only re-reads Config.json, so its fields are reloaded
            // from the file on each Awake.
            Config.Load();
        }

        /// <summary>
        /// 设置登陆游戏服务器返回的数据
        /// </summary>
        public void SetInfoJson(JObject json)
        {
            // Call this before StartInit; otherwise InitInfo receives the previous object or null.
            infoJson = json;
        }

        /// <summary>
        /// 初始化所有模块
        /// </summary>
        public void StartInit(Action<Exception> onDone)
        {
            try
            {
                ClientModule[] all = GetComponents<ClientModule>();
                // The connection is disposed when the data pass ends, so modules must read what
                // they need inside InitData.
                using (DbAccess db = OpenConfigDb())
                {
                    foreach (var module in all)
                    {
                        module.InitData(db);
                        // A module is recorded only after its step returns, so if one throws,
                        // Reset later undoes just the modules that got through.
                        dataInited.Add(module);
                    }
                }
                foreach (var module in all)
                {
                    module.InitInfo(infoJson);
                    infoInited.Add(module);
                }
                foreach (var module in all)
                    module.InitEnd();
                // 系统广播：注册推送和计时，取正在播的广播
                new Broadcast().GetMsg();
                Inited = true;
            }
            catch (Exception e)
            {
                // The failure is reported once through onDone; Inited stays false and no
                // System_ClientInited event is sent.
                onDone(e);
                return;
            }
            Debug.Log("[Client] Inited");
            EventMgr.SendEvent(EventEnum.System_ClientInited);
            onDone(null);
        }

        /// <summary>
        /// 重置已初始化的模块（登出或重新初始化）：未进入游戏时没有要重置的
        /// </summary>
        public void Reset()
        {
            Inited = false;
            foreach (var module in GetComponents<ClientModule>())
            {
                // Login data is reset before config data, the reverse of the init order; removing
                // from the sets makes a repeated Reset skip modules already reset.
                if (infoInited.Remove(module))
                    module.ResetInfo();
                if (dataInited.Remove(module))
                    module.ResetData();
            }
            // Only ordinary listeners are dropped; system listeners carry over to the next login.
            EventMgr.Reset();
        }

        /// <summary>
        /// 打开配置表数据库：随包的SQL文本（StreamingAssets/Config.sql）比数据库新时重新生成
        /// </summary>
        protected DbAccess OpenConfigDb()
        {
            string sqlPath = Path.Combine(Application.streamingAssetsPath, ConfigSqlFile);
            string dbPath = Path.Combine(Application.persistentDataPath, ConfigDbFile);
            // A missing Config.db, or one written before the current Config.sql, triggers a
            // rebuild; otherwise the existing file is opened as is.
            if (!File.Exists(dbPath) || File.GetLastWriteTimeUtc(dbPath) < File.GetLastWriteTimeUtc(sqlPath))
            {
                // The script is run into a temporary file first, so if it throws, the existing
                // Config.db is left untouched.
                string tmpPath = dbPath + ".tmp";
                if (File.Exists(tmpPath)) File.Delete(tmpPath);
                using (var conn = new SqliteConnection("Data Source=" + tmpPath))
                {
                    conn.Open();
                    using (var tx = conn.BeginTransaction())
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.Transaction = tx;
                        cmd.CommandText = File.ReadAllText(sqlPath);
                        cmd.ExecuteNonQuery();
                        tx.Commit();
                    }
                }
                // Releases pooled connections so the temporary file is no longer held open when it
                // is copied and deleted.
                SqliteConnection.ClearAllPools();
                File.Copy(tmpPath, dbPath, true);
                File.Delete(tmpPath);
            }
            // The caller owns the returned DbAccess and must dispose it, as StartInit does with
            // using.
            return new DbAccess(dbPath);
        }
    }
}
