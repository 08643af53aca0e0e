/*
 * Skill module holding all skill rows, combo skills and the combo upgrade level table, loaded from
 * the database by InitData and emptied by ResetData. Lookups by ID return null for unknown keys
 * rather than throwing. Combo skills can also be found by their exact hero trio or by any one
 * member hero. The level table is handed out as the live SortedList, which ComboSkillLevel and the
 * intensifier read for exp thresholds and level caps.
 */
using XPlugin.Data.SQLite;
using System.Collections.Generic;
using XPlugin.Data.Json;
using UnityEngine;
namespace GameClient
{
    /// <summary>
    /// 技能模块
    /// </summary>
    public class ModSkill : ClientModule
    {
        /// <summary>
        /// 空技能, 其中没有任何数据, 在需要的时候创建
        /// </summary>
        public SkillData NullSkill;

        /// <summary>
        /// 技能字典, 根据唯一标识索引, 可以用于遍历
        /// </summary>
        protected Dictionary<int, SkillData> skillList;

        //合体技字典
        protected Dictionary<int, ComboSkillData> comboSkillDatas;

        //合体技强化等级表
        protected SortedList<int, ComboSkillLevelData> comboSkillLevelDatas;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ModSkill()
        {
            skillList = new Dictionary<int, SkillData>();
            comboSkillDatas = new Dictionary<int, ComboSkillData>();
            comboSkillLevelDatas = new SortedList<int, ComboSkillLevelData>();
        }

        /// <summary>
        /// 获取技能升级的功能点
        /// </summary>
        /// <returns></returns>
        public SystemFunc GetUpgradeFunc()
        {
            return Client.FuncMgr.GetFunc("Hero.UpgradeSkill");
        }

        /// <summary>
        /// 根据技能ID获取技能数据
        /// </summary>
        /// <param name="skillID">技能ID</param>
        /// <returns></returns>
        public SkillData this[int skillID]
        {
            get
            {
                SkillData skill = null;
                // TryGetValue leaves skill null for an unknown ID.
                skillList.TryGetValue(skillID, out skill);
                return skill;
            }
        }

        /// <summary>
        /// 根据英雄信息获取合体技
        /// </summary>
        /// <param name="heros"></param>
        /// <returns></returns>
        public ComboSkillData GetComboSkill(List<HeroInfo> heros)
        {
            // Only exactly three non-null heroes are looked up, and any null entry returns null.
            if (heros == null || heros.Count != 3)
            {
                return null;
            }

            List<int> heroID = new List<int>();

            foreach (var h in heros)
            {
                if (h == null) return null;
                heroID.Add(h.Data.ID);
            }

            return GetComboSkill(heroID);
        }

        /// <summary>
        /// 根据英雄信息获取合体技
        /// </summary>
        /// <param name="heros"></param>
        /// <returns></returns>
        public ComboSkillData GetComboSkill(List<HeroData> heros)
        {
            // Here the count is not checked; a list of another size builds a key that no
            // three-hero combo matches.
            List<int> heroID = new List<int>();

            foreach (var h in heros)
            {
                if (h == null) return null;
                heroID.Add(h.ID);
            }

            return GetComboSkill(heroID);
        }

        /// <summary>
        /// 根据英雄ID获取合体技
        /// </summary>
        /// <param name="heroID"></param>
        /// <returns></returns>
        public ComboSkillData GetComboSkill(List<int> heroID)
        {
            // Sorts the caller's list in place. The scan returns the first combo whose key
            // matches, or null if none does.
            heroID.Sort();
            ComboSkillData cd = null;

            foreach (var kvp in comboSkillDatas)
            {
                if (kvp.Value.CheckHeros(heroID))
                {
                    cd = kvp.Value;
                    break;
                }
            }

            return cd;
        }

        /// <summary>
        /// 根据合体技ID获取合体技数据
        /// </summary>
        /// <param name="skillId"></param>
        /// <returns></returns>
        public ComboSkillData GetComboSkillData(int skillId)
        {
            ComboSkillData cd = null;
            comboSkillDatas.TryGetValue(skillId, out cd);
            return cd;
        }

        /// <summary>
        /// 获取合体技数据
        /// </summary>
        /// <returns></returns>
        public List<ComboSkillData> GetComboSkillDatas()
        {
            // Returns a new list, so callers can change it without touching the dictionary.
            return new List<ComboSkillData>(comboSkillDatas.Values);
        }

        /// <summary>
        /// 获取含有指定英雄的所有合体技
        /// </summary>
        /// <param name="heroId">英雄ID</param>
        /// <returns></returns>
        public List<ComboSkillData> GetComboSkillDatas(int heroId)
        {
            List<ComboSkillData> comboSkills = new List<ComboSkillData>();
            foreach (var kv in comboSkillDatas)
            {
                if (kv.Value.CheckHero(heroId))
                {
                    comboSkills.Add(kv.Value);
                }
            }

            return comboSkills;
        }

        /// <summary>
        /// 获取合体技强化等级表
        /// </summary>
        /// <returns></returns>
        public SortedList<int, ComboSkillLevelData> GetIntensifyData()
        {
            // The same instance is returned, so callers see later loads and clears.
            return comboSkillLevelDatas;
        }

        internal IEnumerable<SkillData> GetEnumerator()
        {
            return skillList.Values;
        }

        public override void InitData(DbAccess db)
        {
            // NullSkill is created once and is not cleared by ResetData.
            if (NullSkill == null)
            {
                NullSkill = SkillData.CreateDefault();
            }

            // ComboSkillData resolves its SkillID through Client.Skill's indexer while being
            // built, so skills are loaded before the ComboSkill table.
            var reader = db.ReadFullTable("HeroSkill");

            while (reader.Read())
            {
                SkillData skill = new SkillData(reader);
                // Dictionary.Add throws on a duplicate ID, which stops the load.
                skillList.Add(skill.ID, skill);
            }

            //合体技强化等级表
            reader = db.ReadFullTable("ComboSkillLevel");
            while (reader.Read())
            {
                var sld = new ComboSkillLevelData(reader);
                // SortedList keeps the levels ordered by key, which RefreshMaxLv relies on when
                // walking the table.
                comboSkillLevelDatas.Add(sld.Level, sld);
            }

            //合体技
            reader = db.ReadFullTable("ComboSkill");
            while (reader.Read())
            {
                var cld = new ComboSkillData(reader);
                comboSkillDatas.Add(cld.ID, cld);
            }


        }

        public override void ResetData()
        {
            // Clearing is needed before InitData runs again, since Add would throw on the IDs
            // already present.
            skillList.Clear();
            comboSkillDatas.Clear();
            comboSkillLevelDatas.Clear();
        }
    }
}
