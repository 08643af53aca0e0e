/*
 * Drives the in-battle overlay for campaign and trial levels. It registers itself as the game
 * mode's UI interface in Awake and stays hidden until ShowPlayUI turns it on. In Start it fills
 * the leader, second and third hero slots and the team skill from Client.Game.GameInfo.Team, then
 * resets the coin, package and wave counters. Each frame it refreshes the clock and, once loading
 * ends, fades in the level name once. The game mode then pushes skill and health bindings, deaths,
 * unlocks, rewards, waves and the boss through the interface methods, where hero index 0, 1 and 2
 * mean leader, second and third slot.
 */
using System.Collections.Generic;
using Game;
using GameClient;

namespace UI
{
    using UnityEngine;

    /// <summary>
    /// 大冒险或者试炼关卡场景的OSD信息
    /// </summary>
    public class AdventurePlayBoard : MonoBehaviour, ICampaignUI, IGameUI
    {
        /// <summary>
        /// Root of the visible overlay; hidden in Awake and toggled only through ShowPlayUI.
        /// </summary>
        public GameObject goThis;
        /// <summary>
        /// 头像进度条
        /// </summary>
        public HUDProgressBase[] CharacterHPProgresses;
        /// <summary>
        /// Boss进度条
        /// </summary>
        public HUDProgressBase BossHPProgress;
        /// <summary>
        /// 金币数量字
        /// </summary>
        public UILabel CoinCountLabel;
        /// <summary>
        /// 包裹数量字
        /// </summary>
        public UILabel PackageCountLabel;
        /// <summary>
        /// 波数计数字
        /// </summary>
        public UILabel WaveCountLabel;
        /// <summary>
        /// 倒计时
        /// </summary>
        public UILabel TimeLabel;
        /// <summary>
        /// 超时处理提示
        /// </summary>
        public GameObject TimeOutTip;
        /// <summary>
        /// 当前选中的英雄，图标
        /// </summary>
        public UISprite sprHeroIcon;
        /// <summary>
        /// 当前英雄，图标框
        /// </summary>
        public UISprite sprHeroFrame;

        public UILabel labHeroLevel;
        /// <summary>
        /// 当前选中的英雄，技能图标
        /// </summary>
        public UISprite[] sprHeroSkills;
        /// <summary>
        /// 当前英雄，技能图标框
        /// </summary>
        public UISprite[] sprHeroSkillsFrame;
        /// <summary>
        /// 团队技能
        /// </summary>
        public UISprite sprTeamSkill;

        /// <summary>
        /// 第二套阵容，图标
        /// </summary>
        public UISprite[] sprSuite0;
        /// <summary>
        /// 第二套阵容，图标框
        /// </summary>
        public UISprite[] sprSuite0Frame;

        public UILabel labSuite0Level;
        /// <summary>
        /// 第二套阵容，技能
        /// </summary>
        public UISprite sprSuiteSkill0;
        /// <summary>
        /// 第三套阵容，图标，根据是否有第二套还有第三套，决定初始Y值
        /// </summary>
        public GameObject goSuite1;
        /// <summary>
        /// Local Y positions for goSuite1: initY is used by default, and upY when the second slot
        /// is empty but the third is filled.
        /// </summary>
        public float initY = -343f;
        public float upY = -140f;

        /// <summary>
        /// 第三套阵容，图标
        /// </summary>
        public UISprite[] sprSuite1;
        /// <summary>
        /// 第三套阵容，图标框
        /// </summary>
        public UISprite[] sprSuite1Frame;

        public UILabel labSuite1Level;
        /// <summary>
        /// 第三套阵容，技能
        /// </summary>
        public UISprite sprSuiteSkill1;

        /// <summary>
        /// Boss图标
        /// </summary>
        public UISprite sprBossIcon;
        /// <summary>
        /// Boss名字
        /// </summary>
        public UILabel labBossName;
        /// <summary>
        /// 当前关卡名字
        /// </summary>
        public UILabel labLevelName;
        ///控制按钮
        public SkillButton[] skiHeroSkills;
        public SkillButton skiTeamSkill;
        public SkillButton skiSuiteSkill0;
        public SkillButton skiSuiteSkill1;
        public SkillButton skiArtifact;
        /// <summary>
        /// Boss出场特效
        /// </summary>
        public UIEffectShowBoss effectShowBoss;

        /// <summary>
        /// 关卡名字出场特效动画
        /// </summary>
        public TweenAlpha tweAlphaLevelName;
        /// <summary>
        /// 自动前进
        /// </summary>
        public GameObject goAutoWalk;
        //神器
        public CommonArtifactIcon artifactIcon;
        //自身buff
        public BuffIcon buffMe;

        /// <summary>
        /// 当前的波数
        /// </summary>
        private int WaveCount = 0;

        /// <summary>
        /// Latches after the first attempt, so the level-name fade runs at most once per board.
        /// </summary>
        bool hasShowLevelName = false;

        void Awake()
        {
            // Registering here lets game mode code call the interface methods below, even before
            // Start has filled the slots.
            GameModeBase.gameUIInterface = this;

            goThis.SetActive(false);
        }

        void Start()
        {
            // Slots are filled before the counters are reset; InitInfo also hides the boss bar and
            // spawns the buff icons.
            SetUIInfo();
            InitInfo();
        }

        void Update()
        {
            UpdateTime();

            ShowLevelName();
        }
        /// <summary>
        /// 开始添加标示
        /// </summary>
        void InitInfo()
        {
            CoinCountLabel.text = 0.ToString();
            PackageCountLabel.text = 0.ToString();
            // Waves count from 1, so the label starts as "1/N", where N is the number of enemy
            // groups in the level data.
            WaveCount = 1;
            UpdateWave(WaveCount);
            BossHPProgress.gameObject.SetActive(false);
            //我的buff列表
            InitMyBuff();
        }
        /// <summary>
        /// 关卡结束隐藏Boss血条
        /// </summary>
        public void HideBossHP()
        {
            BossHPProgress.gameObject.SetActive(false);
            WaveCountLabel.gameObject.SetActive(true);
        }
        /// <summary>
        /// 更新时间
        /// </summary>
        void UpdateTime()
        {
            this.TimeLabel.text = CommonUtil.GetSimpleFormatTime(Game.UIInterface.CurrentTime());

            // The tip is shown while CurrentTime() % 1000 is at most 20; for example 5010 gives 10
            // and shows it, while 5500 gives 500 and hides it. The activity checks avoid calling
            // SetActive every frame.
            if (Game.UIInterface.CurrentTime() % 1000 <= 20)
            {
                if (!TimeOutTip.activeInHierarchy)
                {
                    TimeOutTip.SetActive(true);
                }
            }
            else
            {
                if (TimeOutTip.activeInHierarchy)
                {
                    TimeOutTip.SetActive(false);
                }
            }

        }
        /// <summary>
        /// 获取金币
        /// </summary>
        public void ShowGetCoin(int count)
        {
            // The count argument is not read; the label shows the running total GoldReward from
            // the game info.
            this.CoinCountLabel.text = Client.Game.GameInfo.Reward.GoldReward.ToString();

            CoinIcon.ins.Collect();
        }
        /// <summary>
        /// 获取包裹
        /// </summary>
        public void ShowGetPackage()
        {
            // Shows the total dropped count from the game info rather than a per-pickup value.
            this.PackageCountLabel.text = Client.Game.GameInfo.Reward.DroppedCount.ToString();

            PackageIcon.ins.Collect();
        }
        /// <summary>
        /// 设置OSD信息
        /// </summary>
        public void SetUIInfo()
        {
            HeroIcon icon = Client.Game.GameInfo.Team.Leader.GetIcon();

            sprHeroIcon.atlas = UIData.GetUIAtlas(icon.Content.AtlasName);
            sprHeroIcon.spriteName = icon.Content.SpriteName;
            sprHeroFrame.atlas = UIData.GetUIAtlas(icon.Frame.AtlasName);
            sprHeroFrame.spriteName = icon.Frame.SpriteName;

            labHeroLevel.text = Client.Game.GameInfo.Team.Leader.Level.ToString();

            // The loop runs over sprHeroSkills and uses the same index into skiHeroSkills,
            // sprHeroSkillsFrame and the leader's Skills and Data.Skills, so those must be at
            // least as long.
            for (int i = 0, imax = sprHeroSkills.Length; i < imax; i++)
            {
                sprHeroSkills[i].atlas = UIData.GetUIAtlas(Client.Game.GameInfo.Team.Leader.Data.Skills[i].Icon.AtlasName);
                sprHeroSkills[i].spriteName = Client.Game.GameInfo.Team.Leader.Data.Skills[i].Icon.SpriteName;

                skiHeroSkills[i].info = Client.Game.GameInfo.Team.Leader.Skills[i];
                // Unlocked skills get their cooldown. Locked ones are grayed and put into the dead
                // state until UnlockSkill is called.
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

            // Indices 1 and 2 are read directly, so Team.Heros must hold at least three entries,
            // with null marking an empty slot.
            List<HeroInfo> heros = new List<HeroInfo>(Client.Game.GameInfo.Team.Heros);

            // Example: an empty second slot with a filled third slot moves goSuite1 to upY (-140)
            // so it takes the empty row; any other case keeps initY (-343).
            if (heros[1] == null && heros[2] != null)
            {
                this.goSuite1.transform.SetLocalPositionY(this.upY);
            }
            else
            {
                this.goSuite1.transform.SetLocalPositionY(this.initY);
            }
            if (heros[1] != null)
            {
                // MainSkill indexes both the runtime Skills and the data Skills, and it is stored
                // as skillIndex for the button.
                this.skiSuiteSkill0.cdTime = heros[1].Skills[heros[1].MainSkill].CDTime;
                this.skiSuiteSkill0.skillIndex = heros[1].MainSkill;
                labSuite0Level.text = heros[1].Level.Level.ToString();
                for (int i = 0; i < sprSuite0.Length; i++)
                {
                    sprSuite0[i].gameObject.SetActive(true);
                    // Every sprite in sprSuite0 gets the same hero icon, because the icon is
                    // fetched for heros[1] on each pass.
                    var icon2 = heros[1].GetIcon();

                    sprSuite0[i].atlas = UIData.GetUIAtlas(icon2.Content.AtlasName);
                    sprSuite0[i].spriteName = icon2.Content.SpriteName;
                    sprSuite0Frame[i].atlas = UIData.GetUIAtlas(icon2.Frame.AtlasName);
                    sprSuite0Frame[i].spriteName = icon2.Frame.SpriteName;
                }
                sprSuiteSkill0.enabled = true;
                sprSuiteSkill0.atlas = UIData.GetUIAtlas(heros[1].Data.Skills[heros[1].MainSkill].Icon.AtlasName);
                sprSuiteSkill0.spriteName = heros[1].Data.Skills[heros[1].MainSkill].Icon.SpriteName;
            }
            else
            {
                // An empty second slot hides its icons and disables the skill sprite, but
                // skiSuiteSkill0 keeps its previous values.
                sprSuiteSkill0.enabled = false;
                for (int i = 0; i < sprSuite0.Length; i++)
                {
                    sprSuite0[i].gameObject.SetActive(false);
                }
            }
            if (heros[2] != null)
            {
                this.skiSuiteSkill1.cdTime = heros[2].Skills[heros[2].MainSkill].CDTime;
                this.skiSuiteSkill1.skillIndex = heros[2].MainSkill;
                labSuite1Level.text = heros[2].Level.Level.ToString();
                for (int i = 0; i < sprSuite1.Length; i++)
                {
                    sprSuite1[i].gameObject.SetActive(true);
                    var icon3 = heros[2].GetIcon();
                    sprSuite1[i].atlas = UIData.GetUIAtlas(icon3.Content.AtlasName);
                    sprSuite1[i].spriteName = icon3.Content.SpriteName;
                    sprSuite1Frame[i].atlas = UIData.GetUIAtlas(icon3.Frame.AtlasName);
                    sprSuite1Frame[i].spriteName = icon3.Frame.SpriteName;
                }
                sprSuiteSkill1.enabled = true;
                sprSuiteSkill1.atlas = UIData.GetUIAtlas(heros[2].Data.Skills[heros[2].MainSkill].Icon.AtlasName);
                sprSuiteSkill1.spriteName = heros[2].Data.Skills[heros[2].MainSkill].Icon.SpriteName;
            }
            else
            {
                sprSuiteSkill1.enabled = false;

                for (int i = 0; i < sprSuite1.Length; i++)
                {
                    sprSuite1[i].gameObject.SetActive(false);
                }
            }

            // Without a combo skill, the team skill sprite is hidden. The activeSelf checks change
            // the state only when it differs.
            if (Client.Game.GameInfo.Team.ComboSkill == null)
            {
                if (sprTeamSkill.gameObject.activeSelf) sprTeamSkill.gameObject.SetActive(false);
            }
            else
            {
                sprTeamSkill.atlas = UIData.GetUIAtlas(Client.Game.GameInfo.Team.ComboSkill.Skill.Data.Icon.AtlasName);
                sprTeamSkill.spriteName = Client.Game.GameInfo.Team.ComboSkill.Skill.Data.Icon.SpriteName;
                skiTeamSkill.cdTime = (float)Client.Game.GameInfo.Team.ComboSkill.Skill.Data.CDTime;
                if (!sprTeamSkill.gameObject.activeSelf) sprTeamSkill.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// 在游戏中显示当前关卡名字
        /// </summary>
        void ShowLevelName()
        {
            // Runs every frame but does the work only once, after the loading bar stops showing.
            // The flag is set before the null check, so a missing BattleLevel is not retried.
            if (hasShowLevelName == false && LoadingBar.instance.IsShowing() == false)
            {
                hasShowLevelName = true;
                if (UIInfo.BattleLevel != null)
                {
                    // Only Campaign and Trial modes set and fade the level name. Other modes leave
                    // the label untouched.
                    switch (Client.Game.Mode)
                    {
                        case GameMode.Campaign:
                            // The cast requires BattleLevel to be the info type that matches the
                            // current mode.
                            CampaignInfo campaignData = (CampaignInfo)UIInfo.BattleLevel;
                            labLevelName.text = campaignData.Data.MapName;

                            tweAlphaLevelName.ResetToBeginning();
                            tweAlphaLevelName.PlayForward();
                            break;

                        case GameMode.Trial:
                            TrialInfo trialData = (TrialInfo)UIInfo.BattleLevel;
                            labLevelName.text = trialData.Data.MapName;

                            tweAlphaLevelName.ResetToBeginning();
                            tweAlphaLevelName.PlayForward();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// 主角死亡
        /// </summary>
        public void LeadDied()
        {
            sprHeroIcon.color = UIData.Gray;
            // The leader is hero index 0, so its death also turns off the cooldown display tied to
            // the controlled hero.
            SkillActionCDShow.instance.OffCD();

            for (int i = 0; i < sprHeroSkills.Length; i++)
            {
                sprHeroSkills[i].color = UIData.Gray;
                skiHeroSkills[i].ThisDied();
            }
        }
        /// <summary>
        /// 第二套阵容死亡
        /// </summary>
        public void Suite1Died()
        {
            // Suite1Died handles hero index 1, which is drawn by the sprSuite0 widgets and
            // skiSuiteSkill0.
            for (int i = 0; i < sprSuite0.Length; i++)
            {
                sprSuite0[i].color = UIData.Gray;
            }
            sprSuiteSkill0.color = UIData.Gray;
            skiSuiteSkill0.ThisDied();
        }
        /// <summary>
        /// 第三套阵容死亡
        /// </summary>
        public void Suite2Died()
        {
            // Suite2Died handles hero index 2, which is drawn by the sprSuite1 widgets and
            // skiSuiteSkill1.
            for (int i = 0; i < sprSuite1.Length; i++)
            {
                sprSuite1[i].color = UIData.Gray;
            }
            sprSuiteSkill1.color = UIData.Gray;
            skiSuiteSkill1.ThisDied();
        }
        void InitMyBuff()
        {
            List<BuffInfo> list = GameClient.Client.Buff.MyBuffs;
            if (list == null) return;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Data.IsShowInGame)
                {
                    // Each shown buff is cloned from buffMe and offset left by i × icon width ×
                    // 1.25. For example, with width 40 the third entry (i = 2) sits at x = -100.
                    // Because i counts every buff, hidden ones still take a position.
                    BuffIcon buIcon = BuffIcon.Instantiate(buffMe, new Vector3(-((float)i * buffMe.imgIcon.width * 1.25f), 0, 0));
                    buIcon.SetData(list[i]);
                }
            }
        }
        /// <summary>
        /// 解锁技能
        /// </summary>
        /// <param name="heroIndex"></param>
        public void UnlockSkill(int heroIndex)
        {
            // For the leader, unlocking only turns off the cooldown display. The other two slots
            // unlock their skill button directly.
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
        public void InitHeroHpProgress(int heroIndex, CharacterHealth characterHealth, bool isEnemy)
        {
            // heroIndex is used directly as the array index, so it must be within
            // CharacterHPProgresses.
            CharacterHPProgresses[heroIndex].characterHealth = characterHealth;
        }
        public void InitHeroSkill(int heroIndex, int slotId, CharacterSkillSlot skillInfo)
        {
            // Only the leader uses slotId, and out-of-range slots are dropped. Slots 1 and 2 have
            // one skill button each, so any slotId overwrites that button's skillInfo.
            switch (heroIndex)
            {
                case 0:
                    if (slotId < skiHeroSkills.Length)
                        skiHeroSkills[slotId].skillInfo = skillInfo;
                    break;
                case 1:
                    skiSuiteSkill0.skillInfo = skillInfo;
                    break;
                case 2:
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
            // A null skill hides the artifact button. artifactInfo is read only when a skill is
            // present, and its MainSkill supplies the cooldown.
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
        /// <summary>
        /// Routes a death to the method that grays the matching slot; other indices do nothing.
        /// </summary>
        public void HeroDied(int heroIndex, bool isEnemy)
        {
            if (heroIndex == 0)
            {
                LeadDied();
            }
            else if (heroIndex == 1)
            {
                Suite1Died();
            }
            else if (heroIndex == 2)
            {
                Suite2Died();
            }
        }
        /// <summary>
        /// 显示Boss血条，同时隐藏跟随的血条
        /// </summary>
        public void ShowBossHP(EnemyDef bossInfo, CharacterHealth characterHealth)
        {
            // The boss bar takes the wave label's place; HideBossHP swaps them back.
            BossHPProgress.gameObject.SetActive(true);
            WaveCountLabel.gameObject.SetActive(false);
            BossHPProgress.characterHealth = characterHealth;

            sprBossIcon.atlas = UIData.GetUIAtlas(bossInfo.HeroData.Icon.Content.AtlasName);
            sprBossIcon.spriteName = bossInfo.HeroData.Icon.Content.SpriteName;
            labBossName.text = bossInfo.HeroData.Name;

            effectShowBoss.ShowBossTip();
        }

        /// <summary>
        /// Interface entry point that forwards to ShowGetCoin.
        /// </summary>
        public void GetCoin(int count)
        {
            ShowGetCoin(count);
        }
        /// <summary>
        /// Interface entry point that forwards to ShowGetPackage.
        /// </summary>
        public void GetPackage()
        {
            ShowGetPackage();
        }
        public void ShowPlayUI(bool show)
        {
            goThis.SetActive(show);
        }
        /// <summary>
        /// 更新波数计数
        /// </summary>
        public void UpdateWave(int waveCount)
        {
            this.WaveCount = waveCount;
            // The total comes from the current map's enemy groups, so the label reads, for
            // example, "2/5".
            this.WaveCountLabel.text = this.WaveCount + "/" + Client.Game.MapInfo.LevelData.EnemyGroups.Length;
        }
        /// <summary>
        /// 显示自动前进tip
        /// </summary>
        public void ShowAutoWalk(bool isShow)
        {
            goAutoWalk.SetActive(isShow);
        }
        /// <summary>
        /// 选取英雄
        /// </summary>
        /// <param name="heroIndex"></param>
        public void SelectHero(int heroIndex)
        {
            // Highlights only the registered button whose key equals heroIndex and clears every
            // other one.
            foreach (var item in ChangeControlButton.controls)
            {
                item.Value.SetSelected(item.Key == heroIndex);
            }
        }
    }
}
