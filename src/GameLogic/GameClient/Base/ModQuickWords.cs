/*
 * Keeps the quick chat phrases loaded from the QuickWords table and returns the ones that fit a
 * chat category. InitData appends one QuickWordsData per row and ResetData empties the list, so
 * loading again without a reset first would duplicate every phrase.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using XPlugin.Data;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;


namespace GameClient
{
    /// <summary>
    /// 常用语管理
    /// </summary>
    public class ModQuickWords : ClientModule
    {
        /// <summary>
        /// 常用语列表
        /// </summary>
        private List<QuickWordsData> QuickWords = new List<QuickWordsData>();

        /// <summary>
        /// 根据分类拿常用语
        /// </summary>
        public List<QuickWordsData> GetQuickWorlds(QuickWordsType Type)
        {
            // Returns a new list, in table order, holding the phrases of the requested type plus
            // every Common phrase.
            return this.QuickWords.Where((QuickWordsData item) => item.Type == Type || item.Type == QuickWordsType.Common).ToList();
        }


        public override void InitData(DbAccess db)
        {
            SqliteDataReader sqliteDataReader = db.ReadFullTable("QuickWords");
            while (sqliteDataReader.Read())
            {
                this.QuickWords.Add(new QuickWordsData(sqliteDataReader));
            }
        }

        public override void ResetData()
        {
            this.QuickWords.Clear();
        }
    }
}
