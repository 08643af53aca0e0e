/*
 * Holds one row of VIP level configuration, built directly from an open SQLite reader that is
 * positioned on that row. The constructor copies each named column into the field of the same
 * name. It then parses the Buff column into BuffInfo entries, each with its level. The type has no
 * methods beyond the constructor, so a caller creates one instance per row while iterating the
 * reader.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using XPlugin.Data.SQLite;


namespace GameClient
{


    /// <summary>
    /// VIP等级数据
    /// </summary>
    public class VIPLevelData
    {

        /// <summary>
        /// 需要付费的钻石数量
        /// </summary>
        public int PaidGem;

        /// <summary>
        /// 技能点数上限
        /// </summary>
        public int SkillPointMax;

        /// <summary>
        /// 技能点数恢复加成万分比
        /// </summary>
        public float SpRestoreRate;

        /// <summary>
        /// 炼金次数上限
        /// </summary>
        public int LimitAlchemy;

        /// <summary>
        /// 购买历练上限次数
        /// </summary>
        public int LimitBuyStamina;

        /// <summary>
        /// 历练值上限
        /// </summary>
        public float MaxStamina;

        /// <summary>
        /// 历练值恢复加成
        /// </summary>
        public float StaRestoreRate;

        /// <summary>
        /// 普通副本掉落加成
        /// </summary>
        public float CampaignDropRate;

        /// <summary>
        /// 精英上限重置次数
        /// </summary>
        public int LimitResetElite;

        /// <summary>
        /// 精英掉落加成
        /// </summary>
        public float EliteDrop;

        /// <summary>
        /// 限时挑战重置次数
        /// </summary>
        public int LimitResetConquest;

        /// <summary>
        /// 购买竞技场挑战券上限
        /// </summary>
        public int LimitBuyArenaTicket;

        /// <summary>
        /// 购买限时挑战讨伐卷上限
        /// </summary>
        public int LimitBuyGloryTicket;

        /// <summary>
        /// 免费复活次数
        /// </summary>
        public int FreeMeleeRevive;

        /// <summary>
        /// 试炼1日次数
        /// </summary>
        public int Trial1_Enter;

        /// <summary>
        /// 试炼2日次数
        /// </summary>
        public int Trial2_Enter;

        /// <summary>
        /// 雇佣小队据点数目上限
        /// </summary>
        public int MercenaryTeamCount;

        /// <summary>
        /// 玩家可拥有的增益
        /// </summary>
        public List<BuffInfo> Buffs = new List<BuffInfo>();

        /// <summary>
        /// 苏醒描述
        /// </summary>
        public string Description;

        /// <summary>
        /// 每日战盟矿场可攻击次数
        /// </summary>
        public int MineAttackTimes;

        /// <summary>
        /// 每日战盟矿场可占领次数
        /// </summary>
        public int MineOccupyTimes;

        /// <summary>
        /// Reads from the reader's current row, so the caller must already have advanced it with
        /// Read; every column is looked up by name, so column order in the table does not matter.
        /// </summary>
        public VIPLevelData(SqliteDataReader reader)
        {
            // Each cast here unboxes, so the stored value must be boxed as exactly int (or float
            // for the float fields); a value boxed as another numeric type, such as long or
            // double, throws InvalidCastException instead of converting.
            PaidGem = (int)reader.GetValue("PaidGem");
            SkillPointMax = (int)reader.GetValue("SkillPointMax");
            SpRestoreRate = (float)reader.GetValue("SpRestoreRate");
            LimitAlchemy = (int)reader.GetValue("LimitAlchemy");
            LimitBuyStamina = (int)reader.GetValue("LimitBuyStamina");
            MaxStamina = (float)reader.GetValue("MaxStamina");
            StaRestoreRate = (float)reader.GetValue("StaRestoreRate");
            CampaignDropRate = (float)reader.GetValue("CampaignDropRate");
            LimitResetElite = (int)reader.GetValue("LimitResetElite");
            EliteDrop = (float)reader.GetValue("EliteDrop");
            LimitResetConquest = (int)reader.GetValue("LimitResetConquest");
            LimitBuyArenaTicket = (int)reader.GetValue("LimitBuyArenaTicket");
            LimitBuyGloryTicket = (int)reader.GetValue("LimitBuyGloryTicket");
            FreeMeleeRevive = (int)reader.GetValue("FreeMeleeRevive");
            Trial1_Enter = (int)reader.GetValue("Trial1_Enter");
            Trial2_Enter = (int)reader.GetValue("Trial2_Enter");
            MercenaryTeamCount = (int)reader.GetValue("MercenaryTeamCount");
            Description = (string)reader.GetValue("Description");
            MineAttackTimes = (int)reader.GetValue("MineAttackTimes");
            MineOccupyTimes = (int)reader.GetValue("MineOccupyTimes");

            // The Buff column holds comma-separated entries of the form id|level; for example
            // "101|2,205|1" yields two buffs, id 101 at level 2 and id 205 at level 1, while a
            // null or empty string leaves Buffs as the empty list it started as.
            string strBuff = (string)reader.GetValue("Buff");
            if (!string.IsNullOrEmpty(strBuff))
            {
                string[] tempEquipArr = strBuff.Split(',');
                foreach (string itemStr in tempEquipArr)
                {
                    // Each entry needs a '|' with integers on both sides: an entry with no level
                    // makes temp[1] throw IndexOutOfRangeException, and non-numeric or empty text
                    // (as from a trailing comma) makes int.Parse throw FormatException; duplicate
                    // ids are not merged and each becomes its own BuffInfo.
                    string[] temp = itemStr.Split('|');
                    int id = int.Parse(temp[0]);
                    int level = int.Parse(temp[1]);
                    BuffInfo buff = new BuffInfo(id);
                    buff.Level = level;
                    Buffs.Add(buff);
                }
            }
        }
    }
}
