/*
 * Loads talent definitions from the HeroTalent table into a dictionary keyed by ID, and per-level
 * rows from the TalentLevel table into a list sorted by level. InitData adds rows without clearing
 * first, so ResetData must run before loading again, because Add throws on a duplicate ID or
 * level. The indexer returns null for unknown IDs. NullTalent is a default placeholder created
 * once and kept across resets.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;
using XLua;
using XPlugin.Data.SQLite;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    public class ModTalent : ClientModule
    {
        protected Dictionary<int, TalentData> talentList;
        /// <summary>
        /// Keyed by each row's Level column, so enumeration runs from the lowest level up.
        /// </summary>
        public SortedList<int, TalentLevelData> Levels;

        public TalentData NullTalent;

        public ModTalent()
        {
            talentList = new Dictionary<int, TalentData>();
            Levels = new SortedList<int, TalentLevelData>();
        }

        public SystemFunc GetUpgradeFunc()
        {
            return Client.FuncMgr.GetFunc("Hero.UpgradeTalent");
        }

        /// <summary>
        /// TryGetValue leaves r null on a miss, so callers get null rather than an exception, and
        /// NullTalent is not substituted.
        /// </summary>
        public TalentData this[int talentID]
        {
            get
            {
                TalentData r = null;
                talentList.TryGetValue(talentID, out r);
                return r;
            }
        }

        internal IEnumerable<TalentData> GetEnumerator()
        {
            return talentList.Values;
        }


        public override void InitData(XPlugin.Data.SQLite.DbAccess db)
        {
            if (NullTalent == null)
            {
                NullTalent = TalentData.CreateDefault();
            }

            SqliteDataReader reader;
            reader = db.ReadFullTable("HeroTalent");
            while (reader.Read())
            {
                TalentData talentData = new TalentData(reader);
                talentList.Add(talentData.ID, talentData);
            }

            reader = db.ReadFullTable("TalentLevel");
            while (reader.Read())
            {
                int level = (int)reader.GetValue("Level");
                TalentLevelData talentLevel = new TalentLevelData(reader);
                Levels.Add(level, talentLevel);
            }
        }
        public override void ResetData()
        {
            talentList.Clear();
            Levels.Clear();
        }
    }
}
