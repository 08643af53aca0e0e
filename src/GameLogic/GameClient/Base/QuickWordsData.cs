/*
 * Maps one QuickWords table row to its chat category and phrase text.
 */
using Mono.Data.Sqlite;
using System;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 常用语配置数据
    /// </summary>
    public class QuickWordsData
    {

        /// <summary>
        /// 常用语分类
        /// </summary>
        public QuickWordsType Type;

        /// <summary>
        /// 聊天内容
        /// </summary>
        public string Words;

        public QuickWordsData(SqliteDataReader reader)
        {

            // This unboxing cast needs the value boxed as the enum's underlying type, or it throws
            // InvalidCastException.
            this.Type = (QuickWordsType)reader.GetValue("Type");
            this.Words = (string)reader.GetValue("Words");

        }


    }
}
