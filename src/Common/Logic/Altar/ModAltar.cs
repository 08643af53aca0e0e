/*
 * Loads altar records from the "Altar" table and altar item settings from the "AltarItem" table
 * into two dictionaries keyed by ID. It then serves lookups by ID, an Index-sorted view and a
 * free-state refresh from those dictionaries. InitData must run before any lookup returns data,
 * and ResetData empties both dictionaries and replaces the notify mark. RefreshAllAltars queues a
 * free-state request for each altar that has a free chance, then registers onDone with
 * WsClient.Ins.AddBatchCallback.
 */
using XPlugin.Data.SQLite;
using Mono.Data.Sqlite;

namespace GameClient
{
    /// <summary>
    /// 神坛系统
    /// </summary>
    public class ModAltar : ClientModule
    {
        // 通知标记
        public NotifyMark NotifyMark = new NotifyMark();

        // 祭坛数据
        protected System.Collections.Generic.Dictionary<int, AltarInfo> altarList = new System.Collections.Generic.Dictionary<int, AltarInfo>();

        // 祭坛配置物品列表
        protected System.Collections.Generic.Dictionary<int, AltarItemData> altarItemList = new System.Collections.Generic.Dictionary<int, AltarItemData>();

        /// <summary>
        /// 通过ID获取当前神坛
        /// </summary>
        /// <param name="altarID">神坛ID</param>
        public AltarInfo this[int altarID]
        {
            get
            {
                // TryGetValue leaves altar null for an unknown ID, so the indexer returns null
                // instead of throwing.
                AltarInfo altar = null;
                altarList.TryGetValue(altarID, out altar);
                return altar;
            }
        }

        /// <summary>
        /// 是否隐藏神坛
        /// </summary>
        public bool HideAltar
        {
            get
            {
                // Convert.ToBoolean on a string accepts only "True" or "False", ignoring case, and
                // throws FormatException for any other config text.
                return System.Convert.ToBoolean(Client.Config.GetValue("HideAltar", "false"));
            }
        }


        /// <summary>
        /// 刷新该类型所有神坛免费剩余次数和状态
        /// </summary>
        /// <param name="onDone">处理完成回调</param>
        public void RefreshAllAltars(System.Action<bool> onDone = null)
        {
            foreach (AltarInfo altarInfo in altarList.Values)
            {
                // Only altars with a free chance are queried, and the null callback means no
                // single result is observed here.
                if (altarInfo.HasFreeChance)
                    altarInfo.GetFreeState(null);
            }

            WsClient.Ins.AddBatchCallback(onDone);
        }


        /// <summary>
        /// 获取该类型神坛列表
        /// </summary>
        public System.Collections.Generic.SortedList<int, AltarInfo> GetAllAltars()
        {
            // A new SortedList is built on every call, so callers may change it without touching
            // altarList.
            System.Collections.Generic.SortedList<int, AltarInfo> altars = new System.Collections.Generic.SortedList<int, AltarInfo>();
            foreach (AltarInfo altarInfo in altarList.Values)
            {
                // The list is keyed by Data.Index, not ID, so two altars with the same Index make
                // Add throw ArgumentException.
                altars.Add(altarInfo.Data.Index, altarInfo);
            }
            return altars;
        }

        /// <summary>
        /// 获取祭坛物品列表
        /// </summary>
        public System.Collections.Generic.IEnumerable<AltarItemData> GetAltarItemEnumrator()
        {
            // This returns the dictionary's live value collection, so a later ResetData or
            // InitData changes what callers see.
            return altarItemList.Values;
        }


        /// <summary>
        /// 数据初始化
        /// </summary>
        /// <param name="db"></param>
        public override void InitData(DbAccess db)
        {
            // The mark is linked to the system root here, which is also what re-links the fresh
            // mark that ResetData creates.
            NotifyMark.SetParentNotify(Client.System.NotifyMarkRoot);

            // 读取祭坛数据
            SqliteDataReader reader = db.ReadFullTable("Altar");
            while (reader.Read())
            {
                AltarData data = new AltarData(reader);

                AltarInfo altar = new AltarInfo(data);
                // Dictionary.Add throws on a repeated ID, so InitData cannot run twice without
                // ResetData in between.
                altarList.Add(altar.Data.ID, altar);
            }

            // 获取祭坛物品列表
            reader = db.ReadFullTable("AltarItem");
            while (reader.Read())
            {
                AltarItemData data = new AltarItemData(reader);
                // Item settings are keyed by their own ID, and a repeated ID throws in the same
                // way.
                altarItemList.Add(data.ID, data);
            }
        }

        /// <summary>
        /// 数据清除
        /// </summary>
        public override void ResetData()
        {
            // The mark is replaced rather than cleared, and the new one has no parent until
            // InitData runs again.
            NotifyMark = new NotifyMark();

            altarList.Clear();
            altarItemList.Clear();
        }
    }
}
