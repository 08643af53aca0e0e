using UnityEngine;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 合体技信息
    /// </summary>
    public class ComboSkillInfo
    {
        /// <summary>
        /// 对应的合体技数据
        /// </summary>
        public ComboSkillData Data;

        /// <summary>
        /// 合体技技能
        /// </summary>
        public SkillInfo Skill;

        /// <summary>
        /// 合体技等级
        /// </summary>
        public ComboSkillLevel Level;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="data"></param>
        public ComboSkillInfo(ComboSkillData data, int level = 1, int exp = 0)
        {
            Data = data;
            // The skill level set here is replaced on the next line and then kept in step by
            // OnLevelChange.
            Skill = new SkillInfo(null, Data.Skill, 0);
            var heros = Data.GetHeroDatas();
            Level = new ComboSkillLevel(heros, level, exp);
            Skill.Level = Level.Level;
            // The subscription keeps Skill.Level equal to the combo level after every SetExp or
            // SetValue.
            Level.OnLevelChange += OnLevelChange;
        }

        /// <summary>
        /// 通过合体技ID构建
        /// </summary>
        /// <param name="comboId"></param>
        public ComboSkillInfo(int comboId, int level = 1, int exp = 0):this(Client.Skill.GetComboSkillData(comboId),level,exp)
        {
        }

        /// <summary>
        /// 从Json构建
        /// </summary>
        /// <param name="json"></param>
        public ComboSkillInfo(JObject json):this(int.Parse(json.Name),json["Level"].AsInt(),json["Exp"].AsInt())
        {
        }

        /// <summary>
        /// 获取强化器
        /// </summary>
        /// <returns></returns>
        public ComboSkillIntensifier GetIntensifier()
        {
            return new ComboSkillIntensifier(this);
        }

        /// <summary>
        /// 当合体技等级发生改变
        /// </summary>
        /// <param name="old"></param>
        /// <param name="now"></param>
        void OnLevelChange(int old,int now)
        {
            // This reads Level.Level rather than the now argument.
            Skill.Level = Level.Level;
        }
    }
}
