/*
 * Holds one row of the combo-skill upgrade table: the experience for that level and the minimum
 * rating and rank each hero in the combo must have.
 */
using Mono.Data.Sqlite;
using System.Collections.Generic;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 合体技强化等级数据
    /// </summary>
    public class ComboSkillLevelData
    {
        //强化等级
        public int Level;
        //强化到该级所需经验值
        public int Exp;
        //达到该等级需要的套装英雄最小星级
        public int Rating;
        //达到该等级需要的套装英雄最小进阶
        public int Rank;

        public ComboSkillLevelData(SqliteDataReader reader)
        {
            Level = reader.GetValue<int>("Level");
            Exp = reader.GetValue<int>("Exp");
            Rating = reader.GetValue<int>("Rating");
            Rank = reader.GetValue<int>("Rank");
        }

        /// <summary>
        /// 能否强化到该等级
        /// </summary>
        /// <param name="heros"></param>
        /// <returns></returns>
        public bool CanUpgrade(List<HeroData> heros)
        {
            // Heroes the player does not own fail the test, and an empty list passes, since
            // TrueForAll returns true with no elements.
            return heros.TrueForAll(h => h.MyInfo != null && h.MyInfo.Rating >= Rating && h.MyInfo.Rank >= Rank);
        }
    }
}
