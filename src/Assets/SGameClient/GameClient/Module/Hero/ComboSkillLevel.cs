/*
 * Level model for a combo skill whose experience thresholds come from the shared intensify table
 * and whose level cap depends on its heroes' rating and rank. The cap is computed on construction
 * and recomputed whenever any of the heroes raises OnUpdate. The display strings and NextLevelData
 * read the same table.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameClient
{
    /// <summary>
    /// 合体技等级类
    /// </summary>
    public class ComboSkillLevel : LevelModel
    {
        /// <summary>
        /// 构造赋值
        /// </summary>
        /// <param name="level"></param>
        /// <param name="exp"></param>
        public ComboSkillLevel(List<HeroData> heroList,int level, int exp) : base(level, exp)
        {
            this.heroList = heroList;
            // Each hero update reruns RefreshMaxLv, whose two optional int parameters let it act
            // as the handler.
            foreach (var h in heroList)
            {
                //刷新
                h.OnUpdate += RefreshMaxLv;
            }

            RefreshMaxLv();
        }

        public override int GetExpByLevel(int level)
        {
            // A level missing from the table logs an error and yields 0 exp.
            var comboLevels = Client.Skill.GetIntensifyData();

            if (comboLevels.ContainsKey(level))
            {
                return comboLevels[level].Exp;
            }
            else
            {
                Debug.LogError("ComboSkill level " + level + " not exist!");
            }

            return 0;
        }

        public override int MaxLevel
        {
            get
            {
                return _maxLevel;
            }
        }

        /// <summary>
        /// 刷新合体技等级上限
        /// </summary>
        private void RefreshMaxLv(int old = 0, int now = 0)
        {
            var comboLevels = Client.Skill.GetIntensifyData();

            // The table enumerates in ascending level order, and the cap becomes the last level
            // whose requirements every hero meets before the first failure. E.g. if the heroes
            // meet levels 1 to 3 but not 4, the cap is 3 even if they would meet 5. If level 1
            // already fails, _maxLevel keeps its previous value, which is 0 on the first run.
            foreach (var d in comboLevels)
            {
                if (d.Value.CanUpgrade(heroList))
                {
                    _maxLevel = d.Key;
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 显示当前等级
        /// </summary>
        public string DisplayNowLevel
        {
            get
            {
                return Level + "级";
            }
        }

        /// <summary>
        /// 显示下一个等级
        /// </summary>
        public string DisplayNextLevel
        {
            get
            {
                var comboLevels = Client.Skill.GetIntensifyData();

                // The number of table entries is treated as the top level.
                if (Level >= comboLevels.Count)
                {
                    return "满级";
                }

                return (Level + 1) + "级";
            }
        }

        /// <summary>
        /// 获取下一等级数据
        /// </summary>
        public ComboSkillLevelData NextLevelData
        {
            get
            {
                var comboLevels = Client.Skill.GetIntensifyData();

                ComboSkillLevelData levelData = null;

                // Stays null at the top level or when the next level has no row.
                if (Level < comboLevels.Count)
                {
                    comboLevels.TryGetValue(Level + 1, out levelData);
                }

                return levelData;
            }
        }


        //英雄列表
        private List<HeroData> heroList;
        //最大等级
        private int _maxLevel;
    }
}
