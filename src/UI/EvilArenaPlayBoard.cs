/*
 * Drives the arena battle HUD: the clock, the boss HP bars, hero and skill icons, the artifact
 * skill button and the buff icons. Awake registers this board as the game mode's UI interface and
 * hides it, and the game then fills it through the interface methods and shows it with ShowPlayUI.
 * ShowBossHP stores a damage-info object that Update reads every frame to move the HP bars and
 * damage labels. The skill sprite and button arrays are shared by every hero, so each SetHeroInfo
 * call overwrites the same slots.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using XLua;
namespace UI
{
    /// <summary>
    /// 竞技场战斗UI
    /// </summary>
    public class EvilArenaPlayBoard : MonoBehaviour, Game.IWorldBossUI, Game.IGameUI
    {

        #region UI初始化

        public GameObject goThis;
        public UILabel TimeLabel;
        public GameObject TimeOutTip;

        public UIProgressBar BossHPProgressFore;
        public UIProgressBar BossHPProgressMid;
        public UISprite sprBossIcon;
        public UILabel labBossName;
        public UILabel labNowDamage;
        public UILabel labDamageLv;

        public BattleHeroInfo[] battleHeroInfo;

        public UISprite[] sprHeroSkills;
        public UISprite[] sprHeroSkillsFrame;
        public SkillButton[] skiHeroSkills;


        public AutoButton autoButton;
        public UILabel labWaitingTime;
        public EvilArenaBuyLife buyLife;
        public WorldBossBuffIcon buffIcon;
        /// <summary>
        /// Pool of buff icons: slot 0 is the template buffIcon itself and later slots are clones
        /// made by SetBuffList.
        /// </summary>
        List<WorldBossBuffIcon> buffList = new List<WorldBossBuffIcon>();
        public SkillButton skiArtifact;
        public CommonArtifactIcon artifactIcon;

        /// <summary>
        /// Stays null until ShowBossHP, and while it is null UpdateBossHPBar changes nothing.
        /// </summary>
        Game.FakeWorldBossDamageInfo damageInfo;
        /// <summary>
        /// Velocity that Mathf.SmoothDamp carries from frame to frame for the middle HP bar; it
        /// must persist between calls or the easing restarts each frame.
        /// </summary>
        private float nowSpeed;
        void Awake()
        {
            // Registered before any Start runs, so the game mode can call this board even while it
            // is hidden.
            Game.GameModeBase.gameUIInterface = this;
            goThis.SetActive(false);
        }
        void Start()
        {
            autoButton.gameObject.SetActive(true);
            // The buff list is read once here, so buffs that change later are not shown by this
            // code.
            SetBuffList(GameClient.Client.WorldBoss.GetBuffList());
        }
        void Update()
        {
            UpdateTime();
            UpdateBossHPBar();
        }
        void UpdateTime()
        {
            TimeLabel.text = CommonUtil.GetSimpleFormatTime(Game.UIInterface.CurrentTime());

            // The tip shows only while the remainder is 0 to 20: 5020 gives 20 and shows it, 5021
            // gives 21 and hides it. The activeInHierarchy checks avoid calling SetActive every
            // frame.
            if (Game.UIInterface.CurrentTime() % 1000 <= 20)
            {
                if (TimeOutTip.activeInHierarchy == false)
                {
                    TimeOutTip.SetActive(true);
                }
            }
            else
            {
                if (TimeOutTip.activeInHierarchy == true)
                {
                    TimeOutTip.SetActive(false);
                }
            }
        }

        public void InitHeroSkill(int slotId, Game.CharacterSkillSlot skillInfo)
        {
            // Only slotId picks the button, so slot 1 is the same button whichever hero is being
            // set.
            skiHeroSkills[slotId].skillInfo = skillInfo;
        }



        /// <summary>
        /// 观战模式
        /// </summary>
        public void ShowViewMode()
        {
            foreach (var item in battleHeroInfo)
            {
                item.sprHeroIcon.color = UIData.Gray;
            }

            for (int i = 0; i < sprHeroSkills.Length; i++)
            {
                sprHeroSkills[i].color = UIData.Gray;
                sprHeroSkillsFrame[i].color = UIData.Gray;
                // Grays and disables every skill slot at once, the same way SetHeroInfo treats a
                // locked skill.
                skiHeroSkills[i].ThisDied();
            }
            autoButton.gameObject.SetActive(false);
            autoButton.SetHintState(false);
        }

        /// <summary>
        /// boss进度更新
        /// </summary>
        void UpdateBossHPBar()
        {
            if (damageInfo != null)
            {
                // The front bar jumps straight to the new fraction, while the middle bar trails it
                // over about 0.1 seconds, so the gap shows the damage just dealt.
                BossHPProgressFore.value = damageInfo.T;
                BossHPProgressMid.value = Mathf.SmoothDamp(BossHPProgressMid.value, damageInfo.T, ref nowSpeed, 0.1f); ;
                labDamageLv.text = "x" + damageInfo.Floor;
                labNowDamage.text = "伤害：" + damageInfo.MinePlayerDamage.ToString();
            }
        }

        void SetBuffList(List<GameClient.BossBuff> _list)
        {
            // The pool only grows, never shrinks; the first pass reuses the template instead of
            // cloning it.
            while (_list.Count > buffList.Count)
            {
                if (buffList.Count <= 0)
                {
                    buffList.Add(buffIcon);
                    continue;
                }

                WorldBossBuffIcon item = UnityEngine.Object.Instantiate(buffIcon);
                buffList.Add(item);
                item.transform.parent = buffIcon.transform.parent;
                item.transform.localScale = Vector3.one;
                // Clones are stacked downward by one icon height each: at index 2 with a sprLight
                // height of 40, the y position is -80.
                item.transform.localPosition = new Vector3(0f, -buffList.IndexOf(item) * item.sprLight.height, 0);
            }

            for (int i = 0; i < buffList.Count; i++)
            {
                if (i < _list.Count)
                {
                    buffList[i].SetData(_list[i]);
                }
                else
                {
                    // Pooled icons beyond the list length are hidden rather than destroyed, so a
                    // later longer list can reuse them.
                    buffList[i].gameObject.SetActive(false);
                }
            }
        }
        #endregion
        /// <summary>
        /// +======================战斗+======================
        /// </summary>

        public void UnlockSkill(int heroIndex)
        {
            SkillActionCDShow.instance.OffCD();
        }

        public void InitHeroHpProgress(int heroIndex, Game.CharacterHealth characterHealth, bool isEnemy)
        {
            battleHeroInfo[heroIndex].heroHP.characterHealth = characterHealth;
        }
        /// <summary>
        /// 刷新技能
        /// </summary>
        /// <param name="heroIndex"></param>
        /// <param name="slotId"></param>
        /// <param name="skillInfo"></param>
        public void InitHeroSkill(int heroIndex, int slotId, Game.CharacterSkillSlot skillInfo)
        {
            // Forwards only slotId and skillInfo; heroIndex does not pick a set of buttons.
            InitHeroSkill(slotId, skillInfo);
        }

        public void InitTeamSkill(Game.CharacterSkillSlot skillInfo)
        {
        }

        public void SetHeroInfo(int heroIndex, GameClient.HeroInfo heroInfo)
        {
            var icon = heroInfo.GetIcon();
            battleHeroInfo[heroIndex].sprHeroIcon.atlas = UIData.GetUIAtlas(icon.Content.AtlasName);
            battleHeroInfo[heroIndex].sprHeroIcon.spriteName = icon.Content.SpriteName;

            battleHeroInfo[heroIndex].sprHeroFrame.atlas = UIData.GetUIAtlas(icon.Frame.AtlasName);
            battleHeroInfo[heroIndex].sprHeroFrame.spriteName = icon.Frame.SpriteName;
            // heroInfo.Skills must hold at least as many entries as sprHeroSkills, because it is
            // indexed by the same i.
            for (int i = 0; i < sprHeroSkills.Length; i++)
            {
                sprHeroSkills[i].atlas = UIData.GetUIAtlas(heroInfo.Skills[i].Data.Icon.AtlasName);
                sprHeroSkills[i].spriteName = heroInfo.Skills[i].Data.Icon.SpriteName;
                if (heroInfo.Skills[i].Unlocked)
                {
                    // Only unlocked skills get a cooldown and an active button; locked ones are
                    // grayed and disabled instead.
                    skiHeroSkills[i].cdTime = (float)heroInfo.Skills[i].Data.CDTime;
                    skiHeroSkills[i].SetSkillActive(true);
                }
                else
                {
                    sprHeroSkills[i].color = UIData.Gray;
                    sprHeroSkillsFrame[i].color = UIData.Gray;
                    skiHeroSkills[i].ThisDied();
                }
                // The skill info is assigned whether or not the skill is unlocked.
                skiHeroSkills[i].info = heroInfo.Skills[i];
            }

            battleHeroInfo[heroIndex].labHeroLevel.text = heroInfo.Level.ToString();
        }

        public void SetHeroInfo(GameClient.HeroInfo heroInfo, int heroIndex, bool isEnemy)
        {
            SetHeroInfo(heroIndex, heroInfo);
        }
        /// <summary>
        /// 刷新神器技能
        /// </summary>
        /// <param name="skillInfo"></param>
        /// <param name="artifactInfo"></param>
        public void InitArtifactSkill(Game.CharacterSkillSlot skillInfo, GameClient.ArtifactInfo artifactInfo)
        {
            // A null skillInfo hides the artifact button. Otherwise artifactInfo must be non-null,
            // because its MainSkill cooldown is read.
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
        public void InitEnemyArtifactSkill(Game.CharacterSkillSlot skillInfo, GameClient.ArtifactInfo artifactInfo)
        {
        }

        /// <summary>
        /// 英雄死亡
        /// </summary>
        /// <param name="heroIndex">英雄索引</param>
        public void HeroDied(int heroIndex, bool isEnemy)
        {
        }

        public void ShowBossHP(GameClient.EnemyDef bossInfo, Game.FakeWorldBossDamageInfo damageinfo)
        {
            // Storing this reference is what starts the per-frame HP bar and damage label updates
            // in Update.
            damageInfo = damageinfo;
            sprBossIcon.atlas = UIData.GetUIAtlas(bossInfo.HeroData.Icon.Content.AtlasName);
            sprBossIcon.spriteName = bossInfo.HeroData.Icon.Content.SpriteName;

            labBossName.text = bossInfo.HeroData.Name;
        }

        public void ShowWaitingTime(int time = 0)
        {
        }
        public void UpdateWaitingTime(int time)
        {
        }
        public void CloseWaitingTime()
        {
        }
        public void ShowTeamWaitingTime(int time = 0)
        {
        }
        public void UpdateTeamWaitingTime(int time)
        {
        }
        public void CloseTeamWaitingTime()
        {
        }

        public void ShowPlayUI(bool show)
        {
            // Awake hides the board, so nothing is visible until this is called with true.
            goThis.SetActive(show);
        }
        public void SelectHero(int heroIndex)
        {
            // Hero selection is not handled on this board; calling it only logs an error.
            Debug.LogError("未实现");
        }

        public void GetPackage()
        {
        }
    }
}
