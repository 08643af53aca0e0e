/*
 * Fills and animates the victory result board: stars, team and hero levels, experience and gold
 * gains, and the no-reward notice. Start calls SetVectoryData, which shows the pre-battle levels
 * and experience fractions. PlayAddAnimation then starts iTween value tweens whose onupdate
 * callbacks, found by method name, step the shown levels and bars toward the current values.
 * HeroLvInfo holds one hero slot's widgets and the running progress used while its bar animates.
 */
using System;
using UnityEngine;
using GameClient;

namespace UI
{
    [Serializable]
    public class HeroLvInfo
    {
        public GameObject goHeroIcon;
        public UISprite sprIcon;
        public UISprite sprFrame;
        public UILabel  labLevel;
        public UILabel labAddEXP;
        public UIProgressBar proBeforeEXP;
        public UIProgressBar proNowEXP;
        public GameObject LvUpTitle;
        public GameObject goIsMaxLevel;

        /// <summary>
        /// Progress within the shown level as a fraction of that level's maximum. During the
        /// animation it drops by 1 on each level-up, so it plus the tween value stays within the
        /// current level.
        /// </summary>
        public float floNowLvExpValue;
        public int intLevel;
    }

    public class VictoryBoard : MonoBehaviour
    {
        public static VictoryBoard instance;

        public GameObject[] goStars;
        public UILabel labTeamLevel;
        public UILabel labAddEXP;
        public UILabel labAddIcon;
        public UILabel labNoReward;
        public GameObject goIsMaxLevel;

        public HeroLvInfo[] herosData;

        public int intLevel;
        /// <summary>
        /// Player's pre-battle progress fraction, used as the baseline that PlayerLvChange lowers
        /// by 1 for each shown level-up.
        /// </summary>
        public float nowLevelExpValue;
        public int rewardGap = 150;
        public ListItemName itemIcon = ListItemName.DropItemIcon;
        public Transform getItemPos;
        public UISprite sprGameOver;
        private string strGameOver = "Text_FightOver";
        private string strGameVictory;

        void Awake()
        {
            instance = this;
            // The sprite set in the scene is kept as the victory title, so SetVectoryData can
            // switch back to it after a Team campaign has shown the fight-over sprite.
            strGameVictory = sprGameOver.spriteName;
        }

        void Start()
        {
            SetVectoryData();
        }

        void OnDisable()
        {
            // Every child of getItemPos is destroyed, so whatever was placed there is cleared each
            // time the board is hidden.
            foreach (Transform child in getItemPos)
            {
                Destroy(child.gameObject);
            }
        }

        public void SetVectoryData()
        {
            if (UIInfo.ShowChapterType == CampaignType.Team)
            {
                if (sprGameOver.spriteName != strGameOver)
                {
                    sprGameOver.spriteName = strGameOver;
                }
            }
            else
            {
                if (sprGameOver.spriteName != strGameVictory)
                {
                    sprGameOver.spriteName = strGameVictory;
                }
            }

			// Stars below the clear rank light up. With ClearRank 2 and three stars, the first two
			// show and the third is hidden.
			for(int i = 0, max = goStars.Length; i < max; i++)
			{
				if(i < Client.Game.GameInfo.ClearRank)
				{
					goStars[i].SetActive(true);
				}
				else
				{
					goStars[i].SetActive(false);
				}
			}

            //等级信息
            intLevel = Client.Game.GameInfo.MeOldExp.Level;
            // The team level starts from the pre-battle record so the animation can count up to
            // the current level.
            labTeamLevel.text = intLevel.ToString();

            for (int i = 0, max = herosData.Length; i < max; i++)
            {
                // Slots beyond the team size, or holding a null hero, are hidden. HerosOldExp is
                // read with the same index, so it must line up with Team.Heros.
                if (i < Client.Game.GameInfo.Team.Heros.Count && Client.Game.GameInfo.Team.Heros[i] != null)
                {
                    herosData[i].goHeroIcon.SetActive(true);
                    herosData[i].sprIcon.atlas = UIData.GetUIAtlas(Client.Game.GameInfo.Team.Heros[i].Data.Icon.Content.AtlasName);
                    herosData[i].sprIcon.spriteName = Client.Game.GameInfo.Team.Heros[i].Data.Icon.Content.SpriteName;
                    herosData[i].sprFrame.spriteName = UIData.HeroFrameName + Client.Game.GameInfo.Team.Heros[i].Rating;
                    herosData[i].intLevel = Client.Game.GameInfo.HerosOldExp[i].Level;
                    herosData[i].labLevel.text = herosData[i].intLevel.ToString();
                    // Example: 30 of 120 experience gives a starting fraction of 0.25.
                    herosData[i].floNowLvExpValue = (float)Client.Game.GameInfo.HerosOldExp[i].NowLevelExp/(float)Client.Game.GameInfo.HerosOldExp[i].NowLevelMaxExp;
                    herosData[i].proBeforeEXP.value = herosData[i].floNowLvExpValue;
                }
                else
                {
                    herosData[i].goHeroIcon.SetActive(false);
                }
            }

            //设置掉落物品
            labNoReward.alpha = 0;
            // The label was made fully transparent above, and it is activated only when nothing
            // dropped.
            if (Client.Game.GameInfo.Reward.GetDroppedItemsList().Count > 0)
            {
                labNoReward.gameObject.SetActive(false);
            }
            else
            {
                labNoReward.gameObject.SetActive(true);
            }
        }

        public void PlayAddAnimation()
        {
            // targetValue is counted in whole bars: the full levels gained, plus the rest of the
            // old bar, plus the new level's fraction.
            nowLevelExpValue = (float)Client.Game.GameInfo.MeOldExp.NowLevelExp/(float)Client.Game.GameInfo.MeOldExp.NowLevelMaxExp;
            float targetValue = 0;
            if (intLevel < (int)(LevelModel)Client.Me.Level)
            {
                // Example: old level 5 at 0.75 and now level 7 at 0.4 gives (7-5-1)+(1-0.75)+0.4 =
                // 1.65.
                targetValue = ((int)(LevelModel)Client.Me.Level - intLevel - 1) + (1 - nowLevelExpValue) + (float)Client.Me.Level.NowLevelExp / (float)Client.Me.Level.NowLevelMaxExp;
            }
            else
            {
                // At the same level only the fractional gain counts, for example 0.4 - 0.25 =
                // 0.15.
                targetValue = (float)Client.Me.Level.NowLevelExp / (float)Client.Me.Level.NowLevelMaxExp - nowLevelExpValue;
            }
            iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", targetValue, "time", 0.5f, "onupdate", "PlayerLvChange"));

            float incrementExp = (int)Client.Me.Level.Exp - (int)Client.Game.GameInfo.MeOldExp.Exp;
            iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", incrementExp, "time", 0.5f, "onupdate", "PlayerEXPChange"));


            float incrementIcon = (int)Client.Game.GameInfo.Reward.GoldReward;
            iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", incrementIcon, "time", 0.5f, "onupdate", "PlayerIconChange"));

            for (int i = 0, max = herosData.Length; i < max; i++)
            {
                if (i < Client.Game.GameInfo.Team.Heros.Count && Client.Game.GameInfo.Team.Heros[i] != null)
                {
                    targetValue = 0;

                    if (herosData[i].intLevel < (int)(LevelModel)Client.Game.GameInfo.Team.Heros[i].Level)
                    {
                        targetValue = ((int)(LevelModel)Client.Game.GameInfo.Team.Heros[i].Level - (int)Client.Game.GameInfo.HerosOldExp[i].Level - 1) + (1 - herosData[i].floNowLvExpValue) + (float)Client.Game.GameInfo.Team.Heros[i].Level.NowLevelExp / (float)Client.Game.GameInfo.Team.Heros[i].Level.NowLevelMaxExp;
                    }
                    else
                    {
                        targetValue = (float)Client.Game.GameInfo.Team.Heros[i].Level.NowLevelExp / (float)Client.Game.GameInfo.HerosOldExp[i].NowLevelMaxExp - herosData[i].floNowLvExpValue;
                    }
                    // The callback name appends the slot index, so only slots 0 to 2 have matching
                    // HeroLvChange and HeroExpChange methods below.
                    iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", targetValue, "time", 0.5f, "onupdate", "HeroLvChange" + i));

                    incrementExp = (int)Client.Game.GameInfo.Team.Heros[i].Level.Exp - (int)Client.Game.GameInfo.HerosOldExp[i].Exp;
                    iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", incrementExp, "time", 0.5f, "onupdate", "HeroExpChange" + i));
                }
            }
        }

        public void PlayerLvChange(float value)
        {
            // Tracing 1.65 from a baseline of 0.75: at value 0.25 the sum reaches 1, the baseline
            // becomes -0.25 and level 6 shows. At 1.25 the baseline becomes -1.25 and level 7
            // shows. At 1.65 the sum is 0.4 and nothing changes.
            float sum = nowLevelExpValue + value;
            if (sum >= 1)
            {
                // This check keeps the shown level from passing the real level.
                if (intLevel < (int)(LevelModel)Client.Me.Level)
                {
                    nowLevelExpValue--;
                    intLevel++;
                    labTeamLevel.text = intLevel.ToString();
                }
                // At max experience, the max marker replaces the gained-experience label.
                if (Client.Me.Level.IsMaxExp && goIsMaxLevel.activeSelf == false)
                {
                    goIsMaxLevel.SetActive(true);
                    labAddEXP.gameObject.SetActive(false);
                }
            }
        }

        public void PlayerEXPChange(float value)
        {
            // Flooring makes the label count whole points, so it reaches the full gain only on the
            // last update.
            labAddEXP.text = "+" + Mathf.FloorToInt(value).ToString();
        }

        public void PlayerIconChange(float value)
        {
            labAddIcon.text = "+" + Mathf.FloorToInt(value).ToString();
        }

        public void HeroLvChange0(float value)
        {
            SetHeroEXP(value,0);
        }

        public void HeroLvChange1(float value)
        {
            SetHeroEXP(value, 1);
        }

        public void HeroLvChange2(float value)
        {
            SetHeroEXP(value, 2);
        }

        public void SetHeroEXP(float value, int i)
        {
            // Same level stepping as PlayerLvChange, applied to one hero slot.
            float sum = herosData[i].floNowLvExpValue + value;
            if (sum >= 1)
            {
                if (herosData[i].intLevel < (int)(LevelModel)Client.Game.GameInfo.Team.Heros[i].Level)
                {
                    herosData[i].floNowLvExpValue--;
                    herosData[i].intLevel++;
                    herosData[i].labLevel.text = herosData[i].intLevel.ToString();
                    // The level-up sound plays only the first time the title appears, not once for
                    // each level gained.
                    if (herosData[i].LvUpTitle.activeSelf == false)
                    {
                        AudioController.Instance.SetAudio(AudioName.Audio_Exp_Up, false, AudioState.Play);
                        herosData[i].LvUpTitle.SetActive(true);
                    }
                }
                if (Client.Game.GameInfo.Team.Heros[i].Level.IsMaxExp && herosData[i].goIsMaxLevel.activeSelf == false)
                {
                    herosData[i].goIsMaxLevel.SetActive(true);
                }
            }
            // On a level-up frame the bar shows the sum from before the wrap, which is full. On
            // later frames it restarts from the lowered baseline.
            herosData[i].proBeforeEXP.value = sum;
        }

        public void HeroExpChange0(float value)
        {
            SetAddExp(value, 0);
        }

        public void HeroExpChange1(float value)
        {
            SetAddExp(value, 1);
        }

        public void HeroExpChange2(float value)
        {
            SetAddExp(value, 2);
        }

        public void SetAddExp(float value,int i)
        {
            herosData[i].labAddEXP.text = "+" + Mathf.FloorToInt(value).ToString();
        }
    }
}
