/*
 * Loads the "Intensify" table into a lookup keyed first by the row's Rank, then by Level, and
 * resolves rune stone IDs through the item catalog. InitData clears and refills the lookup, and
 * ResetData empties it.
 */
using System.Collections.Generic;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class ModRuneStone : ClientModule
    {
        protected SortedList<int, SortedList<int, RuneStoneLevelData>> intensifyList;  // KEY1:符文等阶 KEY2:升级等级  VALUE:当前等级信息

        public ModRuneStone()
        {
            intensifyList = new SortedList<int, SortedList<int, RuneStoneLevelData>>();
        }

        /// <summary>
        /// Returns null when the ID names an item that is not a RuneStone.
        /// </summary>
        public RuneStone this[int runeStoneID] { get { return Client.Item[runeStoneID] as RuneStone; } }

        public SystemFunc GetIntensifyFunc()
        {
            return Client.FuncMgr.GetFunc("Intensify");
        }

        public SortedList<int, RuneStoneLevelData> GetIntensifyData(int rating)
        {
            // An unknown rank throws KeyNotFoundException.
            return intensifyList[rating];
        }

        public override void InitData(XPlugin.Data.SQLite.DbAccess db)
        {
            intensifyList.Clear();
            Mono.Data.Sqlite.SqliteDataReader reader = db.ReadFullTable("Intensify");
            {
                while (reader.Read())
                {
                    int rating = (int)reader.GetValue("Rank");
                    if (!intensifyList.ContainsKey(rating))
                        intensifyList.Add(rating, new SortedList<int, RuneStoneLevelData>());
                    RuneStoneLevelData levelData = new RuneStoneLevelData(reader);
                    int level = (int)reader.GetValue("Level");
                    // A repeated (Rank, Level) pair makes SortedList.Add throw ArgumentException
                    // and stops the load.
                    intensifyList[rating].Add(level, levelData);
                }
            }

        }

        public override void ResetData()
        {
            intensifyList.Clear();
        }
    }
}
