/*
 * Loads one combo skill row, holding its skill and three hero IDs, which are sorted and joined
 * with underscores into a key such as "3_7_12". CheckHeros builds the same key from a caller's
 * list to test for the exact trio, and CheckHero tests single membership. MyInfo and GetHeroDatas
 * look up the player's progress and the hero records on demand rather than storing them.
 */
using Mono.Data.Sqlite;
using System.Collections.Generic;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 合体技数据
    /// </summary>
    public class ComboSkillData
    {
        //合体技ID
        public int ID;
        //技能
        public SkillData Skill;
        //英雄列表
        public List<int> ComboHeros;
        //英雄组合字符串, 用作Key
        public string StrHeros;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="reader"></param>
        public ComboSkillData(SqliteDataReader reader)
        {
            ID = reader.GetValue<int>("ID");
            Skill = Client.Skill[reader.GetValue<int>("SkillID")];

            ComboHeros = new List<int>();
            ComboHeros.Add(reader.GetValue<int>("Hero1_ID"));
            ComboHeros.Add(reader.GetValue<int>("Hero2_ID"));
            ComboHeros.Add(reader.GetValue<int>("Hero3_ID"));
            // Sorting makes the key independent of column order, so heroes 12, 3, 7 and 3, 7, 12
            // give the same string.
            ComboHeros.Sort();


            for (int i = 0; i < ComboHeros.Count; ++i)
            {
                // StrHeros begins null; string concatenation treats null as empty, so the key
                // starts directly with the first ID.
                StrHeros += ComboHeros[i].ToString();
                if (i < ComboHeros.Count - 1)
                {
                    StrHeros += "_";
                }
            }
        }

        /// <summary>
        /// 合体技拥有数据
        /// </summary>
        public ComboSkillInfo MyInfo
        {
            // Null means the player does not own this combo skill, which the intensifier reports
            // as Locked.
            get { return Client.Me.GetComboSkillInfo(ID); }
        }

        /// <summary>
        /// 判断当前合体技是否包含指定组合的英雄
        /// </summary>
        /// <param name="heros"></param>
        /// <returns></returns>
        public bool CheckHeros(List<int> heros)
        {
            // Sorts the caller's list in place. The keys match only when both lists hold the same
            // IDs with the same counts, in any order.
            heros.Sort();
            string strHeros = string.Empty;

            for (int i = 0; i < heros.Count; ++i)
            {
                strHeros += heros[i].ToString();
                if (i < heros.Count - 1)
                {
                    strHeros += "_";
                }
            }

            return StrHeros.Equals(strHeros);
        }

        /// <summary>
        /// 包含指定英雄
        /// </summary>
        /// <param name="heroId"></param>
        /// <returns></returns>
        public bool CheckHero(int heroId)
        {
            return ComboHeros.Contains(heroId);
        }

        /// <summary>
        /// 获取英雄列表
        /// </summary>
        /// <returns></returns>
        public List<HeroData> GetHeroDatas()
        {
            List<HeroData> heros = new List<HeroData>();
            foreach (var id in ComboHeros)
            {
                heros.Add(Client.Hero[id]);
            }

            return heros;
        }
    }
}
