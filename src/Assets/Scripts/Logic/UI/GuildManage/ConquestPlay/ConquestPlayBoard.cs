/*
 * Drives the in-battle HUD for conquest play. Awake registers the board as the game mode's UI
 * interface and hides its root, which ShowPlayUI later toggles. Start fills the lead hero's
 * portrait, level and skills, both support slots and the team skill from the client's team data,
 * then spawns buff icons. Each frame the board refreshes the timer and, once loading ends, shows
 * the level name a single time. The game mode then calls the interface methods to bind HP bars and
 * skill slots, and HeroDied greys out the matching slot.
 */
using UnityEngine;
using GameClient;
using System.Collections.Generic;
using Game;

namespace UI
{
    public class ConquestPlayBoard : MonoBehaviour, IConquestUI, IGameUI
    {
        public GameObject goThis;
        public HUDProgressBase[] CharacterHPProgresses;
        public UILabel TimeLabel;
        public GameObject TimeOutTip;
        //the lead hero
        public UISprite sprHeroIcon;
        public UISprite sprHeroFrame;
        public UILabel labHeroLevel;
        public UISprite[] sprHeroSkills;
        public UISprite[] sprHeroSkillsFrame;
        public UISprite sprTeamSkill;

        public UISprite[] sprSuite0;
        public UISprite[] sprSuite0Frame;
        public UILabel labSuite0Level;
        public UISprite sprSuiteSkill0;

        //the suite hero
        public GameObject goSuite1;
        public float initY = -343f;
        public float upY = -140f;
        public UISprite[] sprSuite1;
        public UISprite[] sprSuite1Frame;
        public UILabel labSuite1Level;
        public UISprite sprSuiteSkill1;

        public UILabel labLevelName;

        public SkillButton[] skiHeroSkills;
        public SkillButton skiTeamSkill;
        public SkillButton skiSuiteSkill0;
        public SkillButton skiSuiteSkill1;
        public SkillButton skiArtifact;

        public UIEffectShowBoss effectShowBoss;

        public TweenAlpha tweAlphaLevelName;

        public GameObject goAutoWalk;

        public CommonArtifactIcon artifactIcon;
        //Buff设计-buff按钮
        public BuffIcon buffMe;

        private int WaveCount=0;
        private bool hasShowLevelName = false;

        void Awake()
        {
            // Registering in Awake, before any Start runs, lets the game mode reach this board
            // through the static field even while its root is hidden.
            GameModeBase.gameUIInterface = this;
            goThis.SetActive(false);
        }

        void Start()
        {
            SetUIInfo();
        }

        void Update()
        {
            UpdateTime();
            ShowLevelName();
        }

        void UpdateTime()
        {
            TimeLabel.text = CommonUtil.GetSimpleFormatTime(UIInterface.CurrentTime());
            if (UIInterface.CurrentTime() % 1000 <= 20)
            {
                if (!TimeOutTip.activeInHierarchy)
                    TimeOutTip.SetActive(true);
            }
            else
            {
                if (TimeOutTip.activeInHierarchy)
                    TimeOutTip.SetActive(false);
            }
        }

        public void SetUIInfo()
        {
            //set the lead hero
            HeroIcon ico=Client.Game.GameInfo.Team.Leader.GetIcon();

            sprHeroIcon.atlas = UIData.GetUIAtlas(ico.Content.AtlasName);
            sprHeroIcon.spriteName = ico.Content.SpriteName;
            sprHeroFrame.atlas = UIData.GetUIAtlas(ico.Frame.AtlasName);
            sprHeroFrame.spriteName = ico.Frame.SpriteName;
            labHeroLevel.text = Client.Game.GameInfo.Team.Leader.Level.ToString();

            // The loop runs over the sprite array's length, so skiHeroSkills, sprHeroSkillsFrame
            // and the leader's skill lists must be at least that long. A locked skill is greyed
            // and its button put in the dead state instead of getting a CD time.
            for (int i=0,length=sprHeroSkills.Length;i<length;i++)
            {
                sprHeroSkills[i].atlas = UIData.GetUIAtlas(Client.Game.GameInfo.Team.Leader.Data.Skills[i].Icon.AtlasName);
                sprHeroSkills[i].spriteName = Client.Game.GameInfo.Team.Leader.Data.Skills[i].Icon.SpriteName;
                skiHeroSkills[i].info = Client.Game.GameInfo.Team.Leader.Skills[i];
                if (Client.Game.GameInfo.Team.Leader.Skills[i].Unlocked)
                {
                    skiHeroSkills[i].cdTime = Client.Game.GameInfo.Team.Leader.Skills[i].CDTime;
                }
                else
                {
                    sprHeroSkills[i].color = UIData.Gray;
                    sprHeroSkillsFrame[i].color = UIData.Gray;
                    skiHeroSkills[i].ThisDied();
                }
            }

            // Heros is copied and indexed as slot 0 for the lead and slots 1 and 2 for the
            // supports, so it must hold at least three entries, with null marking an empty support
            // slot.
            List<HeroInfo> heroList=new List<HeroInfo>(Client.Game.GameInfo.Team.Heros);
            // When only the second support is present, its panel moves from initY up to upY
            // (defaults -343 and -140) to fill the empty first slot; every other combination keeps
            // initY.
            if (heroList[1] == null && heroList[2] != null)
            {
                goSuite1.transform.SetLocalPositionY(upY);
            }
            else {
                goSuite1.transform.SetLocalPositionY(initY);
            }
            if (heroList[1] != null)
            {
                // The button shows the support's main skill: MainSkill indexes both the runtime
                // Skills list and the data Skills list.
                skiSuiteSkill0.cdTime = heroList[1].Skills[heroList[1].MainSkill].CDTime;
                skiSuiteSkill0.skillIndex = heroList[1].MainSkill;
                labSuite0Level.text = heroList[1].Level.Level.ToString();
                for (int i = 0; i < sprSuite0.Length; i++)
                {
                    sprSuite0[i].gameObject.SetActive(true);
                    HeroIcon suite0Icon = heroList[1].GetIcon();
                    sprSuite0[i].atlas = UIData.GetUIAtlas(suite0Icon.Content.AtlasName);
                    sprSuite0[i].spriteName = suite0Icon.Content.SpriteName;
                    sprSuite0Frame[i].atlas = UIData.GetUIAtlas(suite0Icon.Frame.AtlasName);
                    sprSuite0Frame[i].spriteName = suite0Icon.Frame.SpriteName;
                }
                sprSuiteSkill0.enabled = true;
                sprSuiteSkill0.atlas = UIData.GetUIAtlas(heroList[1].Data.Skills[heroList[1].MainSkill].Icon.AtlasName);
                sprSuiteSkill0.spriteName = heroList[1].Data.Skills[heroList[1].MainSkill].Icon.SpriteName;
            }
            else
            {
                // An empty slot hides its portrait objects and disables its skill icon.
                sprSuiteSkill0.enabled = false;
                for (int i = 0; i < sprSuite0.Length; i++)
                {
                    sprSuite0[i].gameObject.SetActive(false);
                }
            }
            // Mirrors the slot-1 branch for the second support, using the sprSuite1 sprites and
            // skiSuiteSkill1.
            if (heroList[2] != null)
            {
                skiSuiteSkill1.cdTime = heroList[2].Skills[heroList[2].MainSkill].CDTime;
                skiSuiteSkill1.skillIndex = heroList[2].MainSkill;
                labSuite1Level.text = heroList[2].Level.Level.ToString();
                for (int i = 0; i < sprSuite1.Length; i++)
                {
                    sprSuite1[i].gameObject.SetActive(true);
                    HeroIcon suite1Icon = heroList[2].GetIcon();
                    sprSuite1[i].atlas = UIData.GetUIAtlas(suite1Icon.Content.AtlasName);
                    sprSuite1[i].spriteName = suite1Icon.Content.SpriteName;
                    sprSuite1Frame[i].atlas = UIData.GetUIAtlas(suite1Icon.Frame.AtlasName);
                    sprSuite1Frame[i].spriteName = suite1Icon.Frame.SpriteName;
                }
                sprSuiteSkill1.enabled = true;
                sprSuiteSkill1.atlas = UIData.GetUIAtlas(heroList[2].Data.Skills[heroList[2].MainSkill].Icon.AtlasName);
                sprSuiteSkill1.spriteName = heroList[2].Data.Skills[heroList[2].MainSkill].Icon.SpriteName;
            }
            else
            {
                sprSuiteSkill1.enabled = false;
                for (int i = 0; i < sprSuite1.Length; i++)
                {
                    sprSuite1[i].gameObject.SetActive(false);
                }
            }
            //team skill
            if (Client.Game.GameInfo.Team.ComboSkill == null)
            {
                // The activeSelf checks skip SetActive calls that would change nothing.
                if (sprTeamSkill.gameObject.activeSelf)
                    sprTeamSkill.gameObject.SetActive(false);
            }
            else {
                sprTeamSkill.atlas = UIData.GetUIAtlas(Client.Game.GameInfo.Team.ComboSkill.Skill.Data.Icon.AtlasName);
                sprTeamSkill.spriteName = Client.Game.GameInfo.Team.ComboSkill.Skill.Data.Icon.SpriteName;
                // Unlike the hero skills, the team skill's CD comes from its data entry, cast to
                // float.
                skiTeamSkill.cdTime = (float)Client.Game.GameInfo.Team.ComboSkill.Skill.Data.CDTime;
                if (!sprTeamSkill.gameObject.activeSelf)
                    sprTeamSkill.gameObject.SetActive(true);
            }
      
      // Buff icons are instantiated on each SetUIInfo call, so calling it again spawns another
      // set.
      InitMyBuff();
        }




        void ShowLevelName()
        {
            // The flag is set before BattleLevel is checked, so the name is tried only on the
            // first frame the loading bar is hidden; a null level or an unlisted mode is not
            // retried.
            if (!hasShowLevelName && !LoadingBar.instance.IsShowing())
            {
                hasShowLevelName = true;
                if (UIInfo.BattleLevel != null)
                {
                    // Only Campaign and Trial levels supply a map name here; other modes leave the
                    // label and tween untouched.
                    switch (Client.Game.Mode)
                    {
                        case GameMode.Campaign:
                            CampaignInfo cam = ((CampaignInfo)UIInfo.BattleLevel);
                            labLevelName.text = cam.Data.MapName;
                            // Resetting before PlayForward restarts the fade from its start value.
                            tweAlphaLevelName.ResetToBeginning();
                            tweAlphaLevelName.PlayForward();
                            break;
                        case GameMode.Trial:
                            TrialInfo tri = ((TrialInfo)UIInfo.BattleLevel);
                            labLevelName.text = tri.Data.MapName;
                            tweAlphaLevelName.ResetToBeginning();
                            tweAlphaLevelName.PlayForward();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Greys the lead's portrait and every skill icon and puts their buttons in the dead state,
        /// and calls OffCD on the shared SkillActionCDShow; the skill frames and level label keep
        /// their colour.
        /// </summary>
        public void LeadDied()
        {
            sprHeroIcon.color = UIData.Gray;
            SkillActionCDShow.instance.OffCD();
            for (int i = 0; i < sprHeroSkills.Length; i++)
            {
                sprHeroSkills[i].color = UIData.Gray;
                skiHeroSkills[i].ThisDied();
            }
        }

        /// <summary>
        /// Suite1 is support slot 1 (heroList index 1), drawn with the sprSuite0 sprites;
        /// Suite2Died covers slot 2 with sprSuite1.
        /// </summary>
        public void Suite1Died()
        {
            for (int i= 0; i < sprSuite0.Length; i++)
            {
                sprSuite0[i].color = UIData.Gray;
            }
            sprSuiteSkill0.color = UIData.Gray;

            skiSuiteSkill0.ThisDied();
        }

        public void Suite2Died()
        {
            for (int i = 0; i < sprSuite1.Length; i++)
            {
                sprSuite1[i].color = UIData.Gray;
            }
            sprSuiteSkill1.color = UIData.Gray;

            skiSuiteSkill1.ThisDied();
        }

        /// <summary>
        /// Only buffs flagged IsShowInGame get an icon, at x = -(i × icon width × 1.25); e.g. with
        /// width 40, index 2 sits at -100. i counts every buff, so a hidden buff leaves its
        /// position empty.
        /// </summary>
        void InitMyBuff()
        {
            List<BuffInfo> buffs= Client.Buff.MyBuffs;
            // A null buff list gives no icons; an empty one loops zero times.
            if (buffs == null) return;
            for (int i = 0; i < buffs.Count; i ++)
            {
                if (buffs[i].Data.IsShowInGame)
                {
                    var item = BuffIcon.Instantiate(buffMe, new Vector3(- (i * buffMe.imgIcon.width * 1.25f), 0, 0));
                    item.SetData(buffs[i]);
                }
            }
        }

        /// <summary>
        /// 解锁超神技
        /// </summary>
        /// <param name="heroIndex">技能的主人位置（0：队长，1：小弟1，2：小弟2）</param>
        public void UnlockSkill(int heroIndex)
        {
            // For the lead (0) only the shared cooldown display is switched off, while each
            // support's button unlocks itself; other indices do nothing.
            if (heroIndex == 0)
            {
                    SkillActionCDShow.instance.OffCD();
            }
            else if (heroIndex == 1)
            {
                skiSuiteSkill0.UnlockSkill();
            }
            else if (heroIndex == 2)
            {
                skiSuiteSkill1.UnlockSkill();
            }
        }

        #region IUserGameUI

        public void InitHeroHpProgress(int heroIndex, CharacterHealth characterHealth, bool isEnemy)
        {
            // heroIndex indexes CharacterHPProgresses directly and isEnemy is ignored, so only
            // indices inside the array are valid.
            CharacterHPProgresses[heroIndex].characterHealth = characterHealth;
        }

        public void InitHeroSkill(int heroIndex, int slotId, CharacterSkillSlot skillInfo)
        {
            // slotId matters only for the lead; each support has a single skill button, so the
            // slot is ignored for indices 1 and 2, and other indices bind nothing.
            switch (heroIndex)
            {
                case 0: //hero 
                    skiHeroSkills[slotId].skillInfo = skillInfo;
                    break;
                case 1: //suite 0
                    skiSuiteSkill0.skillInfo = skillInfo;
                    break;
                case 2: //suite 1
                    skiSuiteSkill1.skillInfo = skillInfo;
                    break;
            }
        }

        public void InitTeamSkill(CharacterSkillSlot skillInfo)
        {
            skiTeamSkill.skillInfo = skillInfo;
        }

        public void InitArtifactSkill(CharacterSkillSlot skillInfo, ArtifactInfo artifactInfo)
        {
            // A null skill hides the artifact button; otherwise artifactInfo must be non-null,
            // because its main skill supplies the CD time.
            if (skillInfo != null)
            {
                skiArtifact.gameObject.SetActive(true);
                skiArtifact.skillInfo = skillInfo;
                artifactIcon.SetData(artifactInfo);
                skiArtifact.cdTime = artifactInfo.MainSkill.CDTime;
            }
            else
            {
                skiArtifact.gameObject.SetActive(false);
            }
        }

        public void InitEnemyArtifactSkill(CharacterSkillSlot skillInfo, ArtifactInfo artifactInfo)
        {
        }

        public void SetHeroInfo(HeroInfo heroInfo, int heroIndex, bool isEnemy)
        {
        }

        public void HeroDied(int heroIndex, bool isEnemy)
        {
            // Index 0 is the lead and 1 and 2 the supports; isEnemy is not consulted and other
            // indices are ignored.
            if (heroIndex == 0)
                LeadDied();
            else if (heroIndex == 1)
                Suite1Died();
            else if (heroIndex == 2)
                Suite2Died();
        }

        public void SelectHero(int heroIndex)
        {
            // The control whose key equals heroIndex is selected and all others are cleared; if no
            // key matches, every control ends up unselected.
            foreach (var each in ChangeControlButton.controls)
            {
                each.Value.SetSelected(each.Key == heroIndex);
            }
        }

        public void GetPackage()
        {
        }

        #endregion


        /// <summary>
        /// Shows or hides the HUD root that Awake hid.
        /// </summary>
        public void ShowPlayUI(bool show)
        {
            goThis.SetActive(show);
        }
    }
}
