/*
 * Drives the in-battle world boss screen. In Awake it registers itself as the game mode's UI
 * interface, and the game mode then pushes hero, skill, artifact, boss and respawn-wait state into
 * it through the interface methods. Each frame, Update redraws the clock label. Once ShowBossHP
 * has supplied a damage record, Update also redraws the two-layer boss health bar, its tier colors
 * and the player's damage text. While enabled, the board keeps the ranking list current by
 * re-requesting the leader list on a leader-change event and refreshing leader damage on a timer.
 * The interface overloads ignore their hero-index and enemy arguments, so the board shows a single
 * hero.
 */
using Game;
using GameClient;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class WorldBossPlayBoard : MonoBehaviour, IWorldBossUI
    {
        public GameObject goThis;
        /// <summary>
        /// 时间标签
        /// </summary>
        public UILabel TimeLabel;
        /// <summary>
        /// 超时提示
        /// </summary>
        public GameObject TimeOutTip;

        /// <summary>
        /// 血条
        /// </summary>
        public HUDProgressBase HeroHP;

        /// <summary>
        /// BOSS血条前
        /// </summary>
        public UIProgressBar BossHPProgressFore;
        /// <summary>
        /// BOSS血条中
        /// </summary>
        public UIProgressBar BossHPProgressMid;

        /// <summary>
        /// BOSS图标
        /// </summary>
        public UISprite sprBossIcon;
        /// <summary>
        /// BOSS名字
        /// </summary>
        public UILabel labBossName;
        /// <summary>
        /// 当前伤害
        /// </summary>
        public UILabel labNowDamage;
        /// <summary>
        /// 奖励等级
        /// </summary>
        public UILabel labDamageLv;

        /// <summary>
        /// 英雄等级
        /// </summary>
        public UILabel labHeroLevel;
        /// <summary>
        /// 英雄图标
        /// </summary>
        public UISprite sprHeroIcon;
        /// <summary>
        /// 英雄图标边框
        /// </summary>
        public UISprite sprHeroFrame;

        /// <summary>
        /// 技能图标
        /// </summary>
        public UISprite[] sprHeroSkills;
        /// <summary>
        /// 技能图标边框
        /// </summary>
        public UISprite[] sprHeroSkillsFrame;

        /// <summary>
        /// One button per skill slot, indexed in step with sprHeroSkills and sprHeroSkillsFrame.
        /// Loops bounded by sprHeroSkills.Length also index into this array, so it needs at least
        /// that many entries.
        /// </summary>
        public SkillButton[] skiHeroSkills;

        /// <summary>
        /// 自动战斗
        /// </summary>
        public AutoButton autoButton;

        /// <summary>
        /// 英雄死掉后禁用的对象
        /// </summary>
        public GameObject[] goDiedDisable;
        /// <summary>
        /// 等待时间；
        /// </summary>
        public UILabel labWaitingTime;

        /// <summary>
        /// 买活的窗口
        /// </summary>
        public WorldBossBuyLifeDialog buyLife;
        /// <summary>
        /// BOSSBUFF
        /// </summary>
        public WorldBossBuffIcon buffIcon;

        /// <summary>
        /// Pool of boss buff icons built by SetBuffList. Entry 0 is the scene template buffIcon
        /// itself and later entries are clones; nothing in this class removes entries.
        /// </summary>
        private List<WorldBossBuffIcon> buffList = new List<WorldBossBuffIcon>();

        /// <summary>
        /// 法宝主动技能
        /// </summary>
        public SkillButton skiArtifact;
        /// <summary>
        /// 法宝图标
        /// </summary>
        public CommonArtifactIcon artifactIcon;
        /// <summary>
        /// Template that InitMyBuff clones once for each of the player's own buffs that is shown in
        /// game.
        /// </summary>
        public BuffIcon buffMe;


        /// <summary>
        /// Captured from UIInfo.ShowWorldBossInfo each time the board is enabled; the ranking
        /// callbacks read its Leader list.
        /// </summary>
        private WorldBossInfo info;
        /// <summary>
        /// Stays null until ShowBossHP supplies it, and UpdateBossHPBar does nothing until then.
        /// </summary>
        private FakeWorldBossDamageInfo damageInfo;
        /// <summary>
        /// Velocity state that Mathf.SmoothDamp reads and writes on every call, so it has to live
        /// in a field across Update calls for the middle bar to ease smoothly.
        /// </summary>
        private float nowSpeed; //速度

        /// <summary>
        /// 血条前景
        /// </summary>
        public UISprite sprHpFG;
        /// <summary>
        /// 血条背景
        /// </summary>
        public UISprite sprHpBG;
        /// <summary>
        /// 血条颜色
        /// </summary>
        public Color[] bossHpColor;


        /// <summary>
        /// 排行榜列表
        /// </summary>
        public AdvenceListContent rankList;


        /// <summary>
        /// Registers this board as the game UI and hides its root until ShowPlayUI(true) is called.
        /// </summary>
        void Awake()
        {
            GameModeBase.gameUIInterface = this;
            goThis.SetActive(false);
        }

        /// <summary>
        /// The auto-battle button starts visible here; ShowViewMode hides it. The boss buff list
        /// and the player's buffs are filled once, when the board first starts.
        /// </summary>
        void Start()
        {
            autoButton.gameObject.SetActive(true);
            SetBuffList(Client.WorldBoss.GetBuffList());
            InitMyBuff();
        }

        void Update()
        {
            UpdateTime();
            UpdateBossHPBar();
        }

        /// <summary>
        /// OnDisable removes both the listener and the timer using the same event, interval and
        /// handler.
        /// </summary>
        void OnEnable()
        {
            info = UIInfo.ShowWorldBossInfo;
            // Requests a fresh leader list right away, so the ranking is filled without waiting
            // for the first event or timer tick.
            SetRankList(info);
            Client.EventMgr.AddListener(EventEnum.Game_WorldBoss_OnLeaderChange, RefreshRankList);
            Client.Timer.AddUpdateTimer(5, RefreshRankDamage);
        }

        void OnDisable()
        {
            Client.EventMgr.RemoveListener(EventEnum.Game_WorldBoss_OnLeaderChange, RefreshRankList);
            Client.Timer.RemoveUpdateTimer(5, RefreshRankDamage);
        }

        /// <summary>
        /// 刷新时间
        /// </summary>
        void UpdateTime()
        {
            TimeLabel.text = CommonUtil.GetSimpleFormatTime(UIInterface.CurrentTime());
            //动态显示与关闭
            if (UIInterface.CurrentTime() % 1000 <= 20)
            {
                // The tip is shown while CurrentTime() % 1000 is 0 to 20 and hidden otherwise. For
                // example, 3015 leaves 15 and shows it, while 3021 leaves 21 and hides it. The
                // activeInHierarchy checks avoid calling SetActive every frame.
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
        /// 初始化英雄技能
        /// </summary>
        /// <param name="slotId"></param>
        /// <param name="skillInfo"></param>
        public void InitHeroSkill(int slotId, CharacterSkillSlot skillInfo)
        {
            // Precondition: slotId must be a valid index into skiHeroSkills.
            skiHeroSkills[slotId].skillInfo = skillInfo;
        }

        /// <summary>
        /// 初始化英雄血条
        /// </summary>
        /// <param name="characterHealth"></param>
        public void InitHeroHpProgress(CharacterHealth characterHealth)
        {
            HeroHP.characterHealth = characterHealth;
        }

        /// <summary>
        /// 展示
        /// </summary>
        public void ShowViewMode()
        {
            // Puts the board into spectator state. The hero icon and every skill slot are grayed,
            // each skill button is disabled through ThisDied, and the auto-battle button is hidden
            // with its hint turned off.
            sprHeroIcon.color = UIData.Gray;
            for (int i = 0; i < sprHeroSkills.Length; i++)
            {
                sprHeroSkills[i].color = UIData.Gray;
                sprHeroSkillsFrame[i].color = UIData.Gray;
                skiHeroSkills[i].ThisDied();
            }
            autoButton.gameObject.SetActive(false);
            autoButton.SetHintState(false);
        }

        /// <summary>
        /// 更新 Boss血条
        /// </summary>
        void UpdateBossHPBar()
        {
            // Skipped until ShowBossHP has stored a damage record.
            if (damageInfo != null)
            {
                // Fore snaps to the new fraction while Mid eases toward it with a 0.1 second
                // smooth time. A fresh hit therefore leaves a band between the two bars that
                // shrinks over the next frames.
                BossHPProgressFore.value = damageInfo.T;
                BossHPProgressMid.value = Mathf.SmoothDamp(BossHPProgressMid.value, damageInfo.T, ref nowSpeed, 0.1f);
                labDamageLv.text = "x" + damageInfo.Floor;
                // Positive damage is divided by 1000 and shown with a " k+" suffix; zero or
                // negative damage shows "0".
                if (damageInfo.MinePlayerDamage > 0)
                {
                    labNowDamage.text = string.Format("{0} k+", damageInfo.MinePlayerDamage / 1000);
                }
                else
                {
                    labNowDamage.text = "0";
                }
                // Floor picks the foreground color and Floor+1 the background color, both wrapped
                // into the array by Mathf.Repeat. With 3 colors, Floor 4 gives foreground 1 and
                // background 2, and Floor 5 gives 2 and 0, so the layer under the bar shows the
                // next tier's color. bossHpColor must not be empty.
                int color1 = (int)Mathf.Repeat((int)damageInfo.Floor, bossHpColor.Length);
                int color2 = (int)Mathf.Repeat((int)damageInfo.Floor + 1, bossHpColor.Length);
                // Colors are written only when they differ, so the sprites are not touched every
                // frame.
                if (sprHpFG.color != bossHpColor[color1])
                {
                    sprHpFG.color = bossHpColor[color1];
                }

                if (sprHpBG.color != bossHpColor[color2])
                {
                    sprHpBG.color = bossHpColor[color2];
                }
            }
        }

        /// <summary>
        /// 设置BUFF列表
        /// </summary>
        /// <param name="_list"></param>
        private void SetBuffList(List<BossBuff> _list)
        {
            // Grows the pool to the list size. The first slot reuses the template, and each clone
            // is parented beside it at unit scale, then stacked downward by its index times
            // sprLight.height. For example, 3 buffs and an empty pool give the template plus
            // clones at y = -h and -2h.
            while (_list.Count > buffList.Count)
            {
                if (buffList.Count <= 0)
                {
                    buffList.Add(buffIcon);
                }
                else
                {
                    var _icon = GameObject.Instantiate(buffIcon);
                    buffList.Add(_icon);
                    _icon.transform.parent = buffIcon.transform.parent;
                    _icon.transform.localScale = Vector3.one;
                    _icon.transform.localPosition = new Vector3(0f, -buffList.IndexOf(_icon) * _icon.sprLight.height, 0f);
                }
            }

            // Entries with data get it through SetData and surplus entries are hidden. Because the
            // pool does not shrink, a later, shorter list only hides icons.
            for (int i = 0; i < buffList.Count; i++)
            {
                if (i < _list.Count)
                {
                    buffList[i].SetData(_list[i]);
                }
                else
                {
                    buffList[i].gameObject.SetActive(false);
                }
            }
        }



        /// <summary>
        /// 初始化我的BUFF
        /// </summary>
        void InitMyBuff()
        {
            // This local name shadows the buffList field and holds the player's own buffs; a null
            // list shows nothing.
            var buffList = Client.Buff.MyBuffs;
            if (buffList == null) return;
            for (int i = 0; i < buffList.Count; i++)
            {
                // Only buffs flagged IsShowInGame get an icon. The x position uses the index in
                // the full list (i × icon width × 1.25), so skipped buffs leave empty spaces.
                if (buffList[i].Data.IsShowInGame)
                {
                    var buff = BuffIcon.Instantiate(buffMe, new Vector3(i * buffMe.imgIcon.width * 1.25f, 0));
                    buff.SetData(buffList[i]);
                }
            }
        }

        /// <summary>
        /// 设置排行榜列表
        /// </summary>
        /// <param name="_info"></param>
        private void SetRankList(WorldBossInfo _info)
        {
            // The leader list arrives through the UpdateLeader callback. The callback copies
            // _info.Leader into a List<object> because rankList.setData takes objects. The method
            // calls UpdateLeader on the info field but reads _info; both callers pass info, so
            // these are the same object.
            info.UpdateLeader((ret) =>
            {
                var l = _info.Leader;
                List<object> objList = new List<object>();
                foreach (var item in l)
                {
                    objList.Add(item);
                }
                rankList.setData(objList);
            });
        }

        /// <summary>
        /// Handler for the leader-change event: it ignores the event arguments and re-requests the
        /// whole list.
        /// </summary>
        private void RefreshRankList(EventEnum e, params object[] obj)
        {
            SetRankList(info);
        }

        /// <summary>
        /// 刷新排名伤害
        /// </summary>
        private void RefreshRankDamage()
        {
            // Timer callback that does nothing when no boss info was captured on enable.
            if (info == null) return;
            info.UpdateLeaderDamage((ret) =>
            {
                // A failure while rebuilding the list inside the callback is logged with its
                // exception and then rethrown.
                try
                {

                    var l = info.Leader;
                    List<object> objList = new List<object>();
                    foreach (var item in l)
                    {
                        objList.Add(item);
                    }
                    rankList.setData(objList);
                }
                catch (System.Exception e)
                {
                    Debug.LogError("回调回来的时候面板都没了。。。");
                    Debug.LogException(e);
                    throw;
                }
            });
        }


        /// <summary>
        /// Ignores heroIndex and turns off the shared cooldown display through its singleton.
        /// </summary>
        public void UnlockSkill(int heroIndex)
        {
            SkillActionCDShow.instance.OffCD();
        }

        /// <summary>
        /// Interface overload that drops heroIndex and isEnemy and forwards to the single-hero
        /// version.
        /// </summary>
        public void InitHeroHpProgress(int heroIndex, CharacterHealth characterHealth, bool isEnemy)
        {
            InitHeroHpProgress(characterHealth);
        }

        /// <summary>
        /// Interface overload that drops heroIndex and forwards the slot and skill.
        /// </summary>
        public void InitHeroSkill(int heroIndex, int slotId, CharacterSkillSlot skillInfo)
        {
            InitHeroSkill(slotId, skillInfo);
        }

        /// <summary>
        /// A null skillInfo hides the artifact button. Otherwise artifactInfo must be non-null,
        /// since its main skill supplies the cooldown.
        /// </summary>
        public void InitArtifactSkill(CharacterSkillSlot skillInfo, ArtifactInfo artifactInfo)
        {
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

        public void InitTeamSkill(CharacterSkillSlot skillInfo)
        {
        }

        /// <summary>
        /// Loads the hero and frame sprites from the atlases named by the hero's icon. For each
        /// skill slot it then loads the icon and either arms the button with the skill's cooldown
        /// when unlocked, or grays it and disables it through ThisDied. heroInfo.Skills needs at
        /// least sprHeroSkills.Length entries.
        /// </summary>
        public void SetHeroInfo(HeroInfo heroInfo)
        {
            HeroIcon icon = heroInfo.GetIcon();
            sprHeroIcon.atlas = UIData.GetUIAtlas(icon.Content.AtlasName);
            sprHeroIcon.spriteName = icon.Content.SpriteName;
            sprHeroFrame.atlas = UIData.GetUIAtlas(icon.Frame.AtlasName);
            sprHeroFrame.spriteName = icon.Frame.SpriteName;

            for (int i = 0; i < sprHeroSkills.Length; i++)
            {
                sprHeroSkills[i].atlas = UIData.GetUIAtlas(heroInfo.Skills[i].Data.Icon.AtlasName);
                sprHeroSkills[i].spriteName = heroInfo.Skills[i].Data.Icon.SpriteName;
                if (heroInfo.Skills[i].Unlocked)
                {
                    skiHeroSkills[i].cdTime = heroInfo.Skills[i].Data.CDTime;
                    skiHeroSkills[i].SetSkillActive(true);
                }
                else
                {
                    sprHeroSkills[i].color = UIData.Gray;
                    sprHeroSkillsFrame[i].color = UIData.Gray;
                    skiHeroSkills[i].ThisDied();
                }
                // The skill record is attached to the button in both branches.
                skiHeroSkills[i].info = heroInfo.Skills[i];
            }
            labHeroLevel.text = heroInfo.Level.ToString();
        }

        /// <summary>
        /// Interface overload that drops heroIndex and isEnemy.
        /// </summary>
        public void SetHeroInfo(HeroInfo heroInfo, int heroIndex, bool isEnemy)
        {
            SetHeroInfo(heroInfo);
        }

        /// <summary>
        /// 英雄死亡
        /// </summary>
        public void HeroDied(int heroIndex, bool isEnemy)
        {
        }

        /// <summary>
        /// 显示BOSSHP
        /// </summary>
        /// <param name="bossInfo"></param>
        public void ShowBossHP(EnemyDef bossInfo, FakeWorldBossDamageInfo damageinfo)
        {
            // Storing the record here is what lets UpdateBossHPBar start drawing from the next
            // frame.
            damageInfo = damageinfo;
            sprBossIcon.atlas = UIData.GetUIAtlas(bossInfo.HeroData.Icon.Content.AtlasName);
            sprBossIcon.spriteName = bossInfo.HeroData.Icon.Content.SpriteName;
            labBossName.text = bossInfo.HeroData.Name;
        }

        /// <summary>
        /// 等待英雄上阵
        /// </summary>
        public void ShowWaitingTime(int time = 0)
        {
            // Hides the controls listed in goDiedDisable and shows the countdown label; the
            // activeSelf checks skip redundant SetActive calls. CloseWaitingTime reverses both
            // steps.
            for (int i = 0; i < goDiedDisable.Length; i++)
            {
                if (goDiedDisable[i].activeSelf)
                {
                    goDiedDisable[i].SetActive(false);
                }
            }

            if (!labWaitingTime.gameObject.activeSelf)
            {
                labWaitingTime.gameObject.SetActive(true);
            }
            labWaitingTime.text = "下一个英雄上阵：" + time + "秒";
        }

        /// <summary>
        /// Only updates the text; ShowWaitingTime is what makes the label visible.
        /// </summary>
        public void UpdateWaitingTime(int time)
        {
            labWaitingTime.text = "下一个英雄上阵：" + time + "秒";
        }

        public void CloseWaitingTime()
        {
            for (int i = 0; i < goDiedDisable.Length; i++)
            {
                if (!goDiedDisable[i].activeSelf)
                {
                    goDiedDisable[i].SetActive(true);
                }
            }

            if (labWaitingTime.gameObject.activeSelf)
            {
                labWaitingTime.gameObject.SetActive(false);
            }
        }


        //团队战等复活使用
        public void ShowTeamWaitingTime(int time = 0)
        {
            // Hides the same controls as ShowWaitingTime, but shows the countdown in the buy-life
            // dialog as a bare number of seconds instead of in the label.
            for (int i = 0; i < goDiedDisable.Length; i++)
            {
                if (goDiedDisable[i].activeSelf)
                {
                    goDiedDisable[i].SetActive(false);
                }
            }

            if (!buyLife.gameObject.activeSelf)
            {
                buyLife.gameObject.SetActive(true);
            }
            buyLife.labTime.text = time.ToString();
        }

        public void UpdateTeamWaitingTime(int time)
        {
            buyLife.labTime.text = time.ToString();
        }

        /// <summary>
        /// Restores the controls and hides the buy-life dialog, undoing ShowTeamWaitingTime.
        /// </summary>
        public void CloseTeamWaitingTime()
        {
            for (int i = 0; i < goDiedDisable.Length; i++)
            {
                if (!goDiedDisable[i].activeSelf)
                {
                    goDiedDisable[i].SetActive(true);
                }
            }

            if (buyLife.gameObject.activeSelf)
            {
                buyLife.gameObject.SetActive(false);
            }
        }

        public void ShowPlayUI(bool show)
        {
            // Shows or hides the root object that Awake hid.
            goThis.SetActive(show);
        }

        public void SelectHero(int heroIndex)
        {
            Debug.LogError("未实现");
        }

        public void GetPackage()
        {
        }
    }
}
