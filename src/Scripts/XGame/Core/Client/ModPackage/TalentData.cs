/*
 * Row models for talent tables. TalentData reads a HeroTalent row with its icon and per-level
 * attribute and buff bonuses, and CreateDefault builds an empty talent for heroes without one.
 * TalentLevelData reads a TalentLevel row with its cumulative soul stone total.
 */
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    /// <summary>
    /// 英雄天赋数据（HeroTalent表）
    /// </summary>
    public class TalentData
    {
        public int ID;
        public string Name;
        public SpriteData Icon;
        public string Description;
        /// <summary>
        /// 每级属性百分比加成
        /// </summary>
        public PrimaryAttr ExtraAttr = 0;
        /// <summary>
        /// 每级Buff百分比加成
        /// </summary>
        public ExtraBuff ExtraBuff = 0;

        public TalentData(SqliteDataReader reader)
        {
            ID = (int)reader.GetValue("ID");
            Name = (string)reader.GetValue("Name");
            // The icon column may be null; the nullable id goes to the Client.Icon indexer for
            // lookup.
            Icon = Client.Icon[reader.GetNullable<int>("Icon")];
            Description = reader.GetNullableString("Description");
            ExtraAttr = new PrimaryAttr(reader);
            ExtraBuff = new ExtraBuff(reader);
        }

        /// <summary>
        /// Leaves ID at 0, which IsNullTalent treats as the empty talent. Strings and icon are set
        /// non-null so the empty talent can still be displayed.
        /// </summary>
        protected TalentData()
        {
            Name = string.Empty;
            Icon = new SpriteData();
            Description = string.Empty;
        }

        public bool IsNullTalent { get { return ID == 0; } }

        /// <summary>
        /// 英雄没有配置天赋时的空天赋
        /// </summary>
        public static TalentData CreateDefault()
        {
            return new TalentData();
        }
    }

    /// <summary>
    /// 天赋等级数据（TalentLevel表）
    /// </summary>
    public class TalentLevelData
    {
        public int Level;
        /// <summary>
        /// 升到此级共需注入的灵魂石
        /// </summary>
        public cint Total;

        public TalentLevelData(SqliteDataReader reader)
        {
            Level = (int)reader.GetValue("Level");
            Total = (int)reader.GetValue("Total");
        }
    }
}
