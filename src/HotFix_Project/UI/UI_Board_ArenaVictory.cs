/*
 * Plays the arena victory result. On Start it reads the team's and each hero's experience from
 * before the battle, works out how far each level bar must travel, and starts half-second iTween
 * value tweens from 0. iTween calls the named update methods on this GameObject while tweening,
 * and those callbacks raise the displayed level whenever the bar passes full and write the growing
 * experience and gold numbers. intLevel, nowLevelExpValue and the matching fields in each
 * HeroLvInfo are the state the callbacks share, and SetVectoryData sets them before the tweens
 * start.
 */
namespace UI
{
    using UnityEngine;

    using GameClient;
    using XLua;

    /// <summary>
    /// 竞技场胜利界面，数值平滑到达目标值，并显示等级变化
    /// </summary>
    [Hotfix]
    public class ArenaVictoryBoard : MonoBehaviour
    {
        /// <summary>
        /// 玩家等级Label
        /// </summary>
        public UILabel labTeamLevel;
        /// <summary>
        /// 玩家增加经验Lable
        /// </summary>
        public UILabel labAddEXP;
        /// <summary>
        /// 玩家增加金币Label
        /// </summary>
        public UILabel labAddIcon;
        /// <summary>
        /// 显示玩家满级时，玩家增加经验处提示满级
        /// </summary>
        public GameObject goIsMaxLevel;
        /// <summary>
        /// 用于显示战斗英雄所有信息的数组
        /// </summary>
        public HeroLvInfo[] herosData;
        /// <summary>
        /// 胜利界面初始化方法
        /// </summary>
        private void Start()
        {
            SetVectoryData();
        }
        /// <summary>
        /// 当前显示的玩家等级，逐级增加到玩家当前等级
        /// </summary>
        public int intLevel;
        /// <summary>
        /// 玩家计算前等级内的经验比例
        /// </summary>
        public float nowLevelExpValue;
        /// <summary>
        /// 胜利界面显示人物信息等级方法
        /// </summary>
        public void SetVectoryData()
        {
            // The old level and its bar fraction come from the snapshot taken before the battle,
            // while Client.Me holds the level after it.
            intLevel = (int)Client.Game.GameInfo.MeOldExp.Level;
            labTeamLevel.text = intLevel.ToString();
            nowLevelExpValue = (float)Client.Game.GameInfo.MeOldExp.NowLevelExp / (float)Client.Game.GameInfo.MeOldExp.NowLevelMaxExp;
            float num = 0;
            // num is the total bar distance in level units: the rest of the old level, each full
            // level in between, and the new level's fraction. Example: old level 5 at 0.6 and new
            // level 7 at 0.3 give (7-5-1)+(1-0.6)+0.3 = 1.7.
            if (intLevel < (int)Client.Me.Level)
            {
                num = ((int)Client.Me.Level - intLevel - 1) + (1 - nowLevelExpValue) + (float)Client.Me.Level.NowLevelExp / (float)Client.Me.Level.NowLevelMaxExp;
            }
            else
            {
                // Without a level up it is just the difference of the fractions, so 0.2 to 0.5
                // gives 0.3.
                num = (float)Client.Me.Level.NowLevelExp / (float)Client.Me.Level.NowLevelMaxExp - nowLevelExpValue;
            }
            // The tween passes values from 0 to num into PlayerLvChange, which adds them to the
            // old fraction to find when the bar wraps.
            iTween.ValueTo(gameObject
            , iTween.Hash("from", 0f
            , "to", num
            , "time", 0.5f
            , "onupdate", "PlayerLvChange"));
            // Experience and gold are tweened as plain counts from 0 for the "+N" labels.
            float expValue = (int)Client.Me.Level.Exp - (int)Client.Game.GameInfo.MeOldExp.Exp;
            iTween.ValueTo(gameObject
            , iTween.Hash("from", 0f
            , "to", expValue
            , "time", 0.5f
            , "onupdate", "PlayerEXPChange"));
            float iconValue = (int)Client.Game.GameInfo.Reward.GoldReward;
            iTween.ValueTo(gameObject
            , iTween.Hash("from", 0f
            , "to", iconValue
            , "time", 0.5f
            , "onupdate", "PlayerIconChange"));
            // Slots beyond the battle team's hero count, or holding a null hero, are hidden.
            // HerosOldExp is indexed with the same i as Team.Heros.
            for (int i = 0, max = herosData.Length; i < max; i++)
            {
                if (i < Client.Game.GameInfo.Team.Heros.Count && Client.Game.GameInfo.Team.Heros[i] != null)
                {
                    herosData[i].goHeroIcon.SetActive(true);
                    herosData[i].sprIcon.atlas = UIData.GetUIAtlas(Client.Game.GameInfo.Team.Heros[i].Data.Icon.Content.AtlasName);
                    herosData[i].sprIcon.spriteName = Client.Game.GameInfo.Team.Heros[i].Data.Icon.Content.SpriteName;
                    herosData[i].sprFrame.spriteName = UIData.HeroFrameName + Client.Game.GameInfo.Team.Heros[i].Rating;
                    // Hero level and bar start from the pre-battle snapshot, the same way as the
                    // team level above.
                    herosData[i].intLevel = (int)Client.Game.GameInfo.HerosOldExp[i].Level;
                    herosData[i].labLevel.text = herosData[i].intLevel.ToString();
                    herosData[i].floNowLvExpValue = (float)Client.Game.GameInfo.HerosOldExp[i].NowLevelExp / (float)Client.Game.GameInfo.HerosOldExp[i].NowLevelMaxExp;
                    herosData[i].proBeforeEXP.value = herosData[i].floNowLvExpValue;
                    float herolevel = 0;
                    // Uses the same distance formula as the team level, applied to each hero.
                    if (herosData[i].intLevel < (int)Client.Game.GameInfo.Team.Heros[i].Level)
                    {
                        herolevel = ((int)Client.Game.GameInfo.Team.Heros[i].Level) - (int)Client.Game.GameInfo.HerosOldExp[i].Level - 1 + (1 - herosData[i].floNowLvExpValue) + (float)Client.Game.GameInfo.Team.Heros[i].Level.NowLevelExp / (float)Client.Game.GameInfo.Team.Heros[i].Level.NowLevelMaxExp;
                    }
                    else
                    {
                        herolevel = (float)Client.Game.GameInfo.Team.Heros[i].Level.NowLevelExp / (float)(int)Client.Game.GameInfo.HerosOldExp[i].NowLevelMaxExp - herosData[i].floNowLvExpValue;
                    }
                    // The callback name is built from the index, so hero 0 drives HeroLvChange0
                    // and hero 1 drives HeroLvChange1. iTween finds the method by that name.
                    iTween.ValueTo(gameObject
                         , iTween.Hash("from", 0f
                         , "to", herolevel
                         , "time", 0.5f
                         , "onupdate", "HeroLvChange" + i));
                    float heroExpValue = (int)Client.Game.GameInfo.Team.Heros[i].Level.Exp - (int)Client.Game.GameInfo.HerosOldExp[i].Exp;
                    iTween.ValueTo(gameObject
                        , iTween.Hash("from", 0f
                        , "to", heroExpValue
                        , "time", 0.5f
                        , "onupdate", "HeroExpChange" + i));
                }
                else
                {
                    herosData[i].goHeroIcon.SetActive(false);
                }
            }
        }
        /// <summary>
        /// 通过iTween对玩家等级进行变化
        /// </summary>
        /// <param name="value"></param>
        public void PlayerLvChange(float value)
        {
            // num is the bar position counted from the start of the displayed level. In the 1.7
            // example, at value 0.4 num reaches 1, the level shows 6 and nowLevelExpValue drops to
            // -0.4. At 1.4 the level shows 7 and the value drops to -1.4. At the end num is 0.3,
            // the new fraction.
            float num = (nowLevelExpValue + value);
            if (num >= 1)
            {
                // Increments stop at the real current level, so later callbacks with num still at
                // or above 1 change nothing except through the max level check.
                if (intLevel < (int)Client.Me.Level)
                {
                    nowLevelExpValue--;
                    intLevel++;
                    labTeamLevel.text = intLevel.ToString();
                }
                // The max level marker replaces the experience label once, the first time num
                // reaches 1 while the player is at max level.
                if (Client.Me.Level.IsMaxLevel && !goIsMaxLevel.activeSelf)
                {
                    goIsMaxLevel.SetActive(true);
                    labAddEXP.gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// 通过iTween来改变玩家经验
        /// </summary>
        /// <param name="value"></param>
        public void PlayerEXPChange(float value)
        {
            // FloorToInt keeps the label to whole numbers while the tween value is fractional.
            labAddEXP.text = "+" + Mathf.FloorToInt(value);
        }
        /// <summary>
        /// 通过iTween来改变玩家金币
        /// </summary>
        /// <param name="value"></param>
        public void PlayerIconChange(float value)
        {
            labAddIcon.text = "+" + Mathf.FloorToInt(value);
        }
        /// <summary>
        /// 英雄1通过iTween来加经验
        /// </summary>
        /// <param name="value"></param>
        public void HeroLvChange0(float value)
        {
            SetHeroEXP(value, 0);
        }
        /// <summary>
        /// 英雄2通过iTween来加经验
        /// </summary>
        /// <param name="value"></param>
        public void HeroLvChange1(float value)
        {
            SetHeroEXP(value, 1);
        }
        /// <summary>
        /// 英雄3通过iTween来加经验
        /// </summary>
        /// <param name="value"></param>
        public void HeroLvChange2(float value)
        {
            SetHeroEXP(value, 2);
        }
        /// <summary>
        /// 给英雄加经验
        /// </summary>
        /// <param name="value"></param>
        /// <param name="i"></param>
        public void SetHeroEXP(float value, int i)
        {
            // Applies the same wrap logic as PlayerLvChange to the hero's own HeroLvInfo state.
            float num = (herosData[i].floNowLvExpValue + value);
            if (num >= 1)
            {
                if (herosData[i].intLevel < (int)Client.Game.GameInfo.Team.Heros[i].Level)
                {
                    herosData[i].floNowLvExpValue--;
                    herosData[i].intLevel++;
                    herosData[i].labLevel.text = herosData[i].intLevel.ToString();
                    // The level-up title and its sound are triggered only on the first level
                    // gained during this tween.
                    if (!herosData[i].LvUpTitle.activeSelf)
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Exp_Up, false, AudioState.Play);
                        herosData[i].LvUpTitle.SetActive(true);
                    }
                }
                if (Client.Game.GameInfo.Team.Heros[i].Level.IsMaxLevel && !herosData[i].goIsMaxLevel.activeSelf)
                {
                    herosData[i].goIsMaxLevel.SetActive(true);
                }
            }
            // The bar is set to num on every call. After each wrap floNowLvExpValue has dropped by
            // 1, so num restarts near 0 for the new level.
            herosData[i].proBeforeEXP.value = num;
        }
        /// <summary>
        /// 通过iTween给英雄1增加经验值
        /// </summary>
        /// <param name="value"></param>
        public void HeroExpChange0(float value)
        {
            SetAddExp(value, 0);
        }
        /// <summary>
        /// 通过iTween给英雄2增加经验值
        /// </summary>
        /// <param name="value"></param>
        public void HeroExpChange1(float value)
        {
            SetAddExp(value, 1);
        }
        /// <summary>
        /// 通过iTween给英雄3增加经验值
        /// </summary>
        /// <param name="value"></param>
        public void HeroExpChange2(float value)
        {
            SetAddExp(value, 2);
        }
        /// <summary>
        /// 主要给英雄加经验
        /// </summary>
        /// <param name="value"></param>
        /// <param name="i"></param>
        public void SetAddExp(float value, int i)
        {
            // Uses the same whole-number formatting as the team experience label.
            herosData[i].labAddEXP.text = "+" + Mathf.FloorToInt(value);
        }
    }
}
