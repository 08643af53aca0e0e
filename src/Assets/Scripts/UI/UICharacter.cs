/*
 * Declares serializable groups of editor-assigned NGUI references for the hero character panel,
 * covering hero state, star upgrade, attributes, skills and introduction. Unity exposes each group
 * as a nested block in the inspector. HeroInfoToggle is the only type here with behaviour: it
 * switches among three tabs so that exactly one toggle is set on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameClient;
using XLua;

namespace UI
{
    /// <summary>
    /// Serializable so Unity shows these fields as a nested group in the inspector of the component
    /// that holds them.
    /// </summary>
    [System.Serializable]
    public class HeroInfoState
    {
        /// <summary> 招募按钮 </summary>
        public HeroDevelopButton butConjure;
        /// <summary> 星级提升按钮 </summary>
        public UpgradRatingButton butRatingUp;
        /// <summary>名字</summary>
        public UILabel labName;
        /// <summary>等级</summary>
        public UILabel labLv;
        /// <summary>战力值</summary>
        public UILabel labBattlePower;
        /// <summary>战力值</summary>
        public TweenScale tweScaleBattlePower;
        /// <summary>经验数值</summary>
        public UILabel labExp;
        public TweenScale tweScaleExp;
        /// <summary>经验进度条</summary>
        public UIProgressBar proExp;
        /// <summary>碎片数值</summary>
        public UILabel labChip;
        /// <summary>属性图标</summary>
        public UISprite sprChip;
        /// <summary> 职业图标 </summary>
        public UISprite sprCareerIcon;
        /// <summary> 英雄星级的边框 </summary>
        public UISprite sprRatingFrame;
        /// <summary>碎片进度条</summary>
        public UIProgressBar proChip;
        /// <summary>装备图标</summary>
        public EquipmentIcon[] equIcons;
        /// <summary> 显示星级画面的单元 </summary>
        public UIToggle[] togRank;
        /// <summary>数值变化UI展示面板的位置点</summary>
        public Transform posValueUpTip;
        public TweenPosition twePos;
        public TweenAlpha tweAlpha;

    }
    /// <summary>
    /// 提升星级表现
    /// </summary>
    [System.Serializable]
    public class IconRankStar
    {
        /// <summary> 右侧图标 </summary>
        public UISprite sprIcon;
        /// <summary> 图标边框 </summary>
        public UISprite sprFrame;
        /// <summary> 星级图片 </summary>
        public UISprite sprRank;
        /// <summary> 小按钮 </summary>
        public UISprite sprPlusSign;
        /// <summary> 小按钮文字 </summary>
        public UISprite sprText;
        /// <summary> 0星升级按钮 </summary>
        public RuneButton goStar;
    }
    /// <summary>详细信息</summary>
    [System.Serializable]
    public class HeroInfoAttribute
    {
        #region 编辑器引用变量
        /// <summary>英雄介绍</summary>
        public UILabel labIntro;
        /// <summary>属性详细</summary>
        public UILabel labMore;
        /// <summary>天赋星</summary>
        public UISprite[] sprTalent;
        public UISprite[] sprTalentLight;
        /// <summary>天赋</summary>
        public CharacterTalentButton[] button;
        #endregion
    }
    /// <summary>技能信息</summary>
    [System.Serializable]
    public class HeroInfoSkill
    {
        #region 编辑器引用变量
        /// <summary>金币</summary>
        public UILabel labGold;
        /// <summary>技能点数</summary>
        public UILabel labSkillPoint;
        /// <summary> 增加技能点数方块 </summary>
        public TweenScale tweSkillPoint;
        /// <summary> 技能时间 </summary>
        public UILabel labSkillPointTime;
        /// <summary> 购买技能点按钮 </summary>
        public GameObject goBuyPoint;
        /// <summary>技能</summary>
        public SingleSkill[] skill;
        #endregion
    }
    /// <summary>
    /// The data for one skill row; HeroInfoSkill.skill holds one of these per row.
    /// </summary>
    [System.Serializable]
    public class SingleSkill
    {
        #region 编辑器引用变量
        /// <summary>技能图标</summary>
        public UISprite sprIcon;
        /// <summary> 技能 icon 边框 </summary>
        public UISprite sprFrame;
        /// <summary>技能选中边框</summary>
        public UISprite sprSelected;
        /// <summary>技能名</summary>
        public UILabel labName;
        /// <summary>技能等级</summary>
        public UILabel labLv;
        /// <summary>技能点数</summary>
        public UILabel labCoin;
        /// <summary>增|减技能</summary>
        public SkillAddButton butAdd;
        /// <summary> 技能显示信息的按钮 </summary>
        public CharacterSkillInfoButton infoButton;

        #endregion
    }
    /// <summary>英雄的介绍</summary>
    [System.Serializable]
    public class HeroIntroduction
    {
        #region 编辑器引用变量
        /// <summary>剧情</summary>
        public GameObject goStory;
        /// <summary>自动布局</summary>
        public UITable table;
        /// <summary>技能连击</summary>
        public List<ComboSkillItem> combos;
        #endregion
    }
    /// <summary>
    /// Groups the intro, skill and level-up tabs.
    /// </summary>
    [System.Serializable]
    public class HeroInfoToggle
    {
        public UIToggle intro;
        public UIToggle skill;
        public UIToggle upLv;

        public GameObject butLock;

        /// <summary>
        /// All three toggles are set explicitly, so the selection does not rely on any toggle group
        /// on the tabs and exactly one ends up on.
        /// </summary>
        public void ShowIntro()
        {
            intro.Set(true);
            skill.Set(false);
            upLv.Set(false);
        }

        /// <summary>
        /// Checks the skill tab and clears the other two.
        /// </summary>
        public void ShowSkill()
        {
            intro.Set(false);
            skill.Set(true);
            upLv.Set(false);
        }

        /// <summary>
        /// Checks the level-up tab and clears the other two.
        /// </summary>
        public void ShowUpLv()
        {
            intro.Set(false);
            skill.Set(false);
            upLv.Set(true);
        }
    }
}
