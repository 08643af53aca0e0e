/*
 * Runs the pre-battle team setup screen. It lists the player's heroes for the current fight mode,
 * marks the ones already in the team, and puts a flying icon into each occupied slot. It then
 * refreshes battle power, the combo skill panel and the selection audio as the team changes.
 * OnEnable subscribes to the back event and fills the hero list and career tabs. OnDisable
 * unsubscribes, clears the cached hero lists and destroys the slot icons, so the next enable
 * rebuilds everything from the client data. The add, swap and remove calls edit the TeamInfo built
 * in SetHeroListData. SaveTeam sends it, branching on UIInfo.FightClass to save the team and start
 * the fight for that mode, and the career tab buttons reach the board through the static instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace UI
{
    public class FightPrepareBoard : MonoBehaviour
    {
        /// <summary>
        /// Parent transforms for the slot icons, indexed by team slot; SetHeroListData parents each
        /// new icon under selectPos[j].
        /// </summary>
        public Transform[] selectPos;
        /// <summary>
        /// Indexed by team slot, and a null entry means no icon sits in that slot. Entries are set
        /// by SetHeroListData and AddTeamMember, cleared by MemberButton and destroyed in
        /// OnDisable.
        /// </summary>
        public HeroIconFlyItem[] flyIcons = new HeroIconFlyItem[3];
        /// <summary>
        /// AddTeamMember reads this icon's teamIndex: any value other than -1 is treated as the
        /// slot the icon came from and causes a swap.
        /// </summary>
        public HeroIconFlyItem movingIcon;
        public Transform moveParent;
        /// <summary>
        /// Built in SetHeroListData only when allMyHeros is empty, which after OnDisable means the
        /// first fill of each enable.
        /// </summary>
        private TeamInfo teaminfo;
        /// <summary>
        /// Snapshot of the team's heroes that CheckTeamHeros compares against to find heroes added
        /// since the last refresh.
        /// </summary>
        private List<HeroInfo> lastHeros = new List<HeroInfo>();
        public Transform teamPos;
        /// <summary>
        /// Its name is the prefab name loaded for new slot icons and is also given to the created
        /// GameObject.
        /// </summary>
        public ListItemName selectHero = ListItemName.FightFlyHeroIcon;
        public AdvenceListContent scrollContent;
        public GameObject goTeamSkill;
        public GameObject goEffect;
        public UILabel labBattlePower;
        public UILabel labTeamSkillName;
        public UILabel labTeamSkillLv;
        public UILabel labTeamSkillInfo;
        public UILabel labTeamSkillTip;
        public UILabel labAdviseTip;

        public UILabel labNoHero;
        public UILabel labTimeTip;
        public UISprite sprTeamSkill;
        public TweenAlpha[] teamLights;
        /// <summary>
        /// An empty list means nothing is loaded yet. OnDisable clears it, so the next
        /// SetHeroListData reloads heroes and the team for the current mode.
        /// </summary>
        List<HeroInfo> allMyHeros = new List<HeroInfo>();
        /// <summary>
        /// allMyHeros grouped by career, used when a tag button passes a career filter.
        /// </summary>
        Dictionary<CareerData, List<HeroInfo>> dicMyHeros = new Dictionary<CareerData, List<HeroInfo>>();
        public FightPrepareTagButton[] tagButtons;
        /// <summary>
        /// Set in Awake. FightPrepareTagButton calls SetHeroListData through it.
        /// </summary>
        public static FightPrepareBoard instance;
        /// <summary>
        /// Non-null only for an Adventure fight on a GuildCampaignInfo level. It drives the
        /// countdown in Update and is cancelled in OnBack.
        /// </summary>
        GuildCampaignInfo battleInfo;
        public CommonArtifactIcon ArtifactIcon;

        void Awake()
        {
            instance = this;
        }

        void Update()
        {
            // Runs every frame while battleInfo is set. A positive remaining time updates the
            // label, and zero or less triggers the main back button instead.
            if (battleInfo != null)
            {
                int time = battleInfo.RemainPrepareTime;
                if (time > 0)
                {
                    labTimeTip.text = "剩余准备时间：" + time;
                }
                else
                {
                    MainNGUIController.Instance.MainBackButton();
                }
            }
        }

        void OnEnable()
        {
            // Paired with the unsubscription in OnDisable so only the enabled board reacts to back
            // navigation.
            MainNGUIController.Instance.OnBack += OnBack;
            // A null career shows all heroes. Because OnDisable emptied allMyHeros, this call
            // reloads the heroes and team for the current mode.
            SetHeroListData();
            SetTagButtons();

            // The artifact icon's container is shown only when the player has an artifact, and
            // only then is it given data.
            ArtifactIcon.transform.parent.gameObject.SetActive(GameClient.Client.Me.Artifact != null);
            if (GameClient.Client.Me.Artifact != null)
                ArtifactIcon.SetData(GameClient.Client.Me.Artifact);

            // The countdown label is visible only for guild campaign prepares; every other mode
            // hides it and clears battleInfo so Update does nothing.
            if (UIInfo.FightClass == FightPrepareClass.Adventure && UIInfo.BattleLevel.GetType() == typeof(GuildCampaignInfo))
            {
                battleInfo = UIInfo.BattleLevel as GuildCampaignInfo;
                if (!labTimeTip.gameObject.activeSelf)
                    labTimeTip.gameObject.SetActive(true);
            }
            else
            {
                battleInfo = null;
                if (labTimeTip.gameObject.activeSelf)
                    labTimeTip.gameObject.SetActive(false);
            }
        }

        void OnDisable()
        {
            MainNGUIController.Instance.OnBack -= OnBack;
            allMyHeros.Clear();
            dicMyHeros.Clear();
            // Slot icons are destroyed and their entries nulled, so SetHeroListData instantiates
            // fresh icons on the next enable.
            for (int i = 0; i < flyIcons.Length; i++)
            {
                if (flyIcons[i] != null)
                {
                    DestroyImmediate(flyIcons[i].gameObject);
                    flyIcons[i] = null;
                }
            }
        }

        #region 页面交互逻辑
        /// <summary>
        /// Called on every back navigation while enabled. Only a move away from the FightPrepare
        /// menu during a guild campaign prepare cancels the prepare and clears battleInfo, which
        /// also stops the countdown in Update.
        /// </summary>
        public void OnBack(MainNGUIType last, MainNGUIType now)
        {
            if (UIInfo.FightClass == FightPrepareClass.Adventure && UIInfo.BattleLevel.GetType() == typeof(GuildCampaignInfo))
            {
                if (last.menu == MenuType.FightPrepare &&
                    now.menu != MenuType.FightPrepare)
                {
                    battleInfo.CancelPrepare();
                    battleInfo = null;
                }
            }
        }

        public void MemberButton(int _num)
        {
            // With no icon in the slot the hero is removed from the team directly. Otherwise the
            // icon's FlyOut runs and the slot entry is cleared, and teaminfo is not changed in
            // this branch.
            if (flyIcons[_num] == null)
            {
                teaminfo.RemoveHero(_num);
            }
            else
            {
                flyIcons[_num].FlyOut();
                flyIcons[_num] = null;
            }
        }
        #endregion

        #region 协议

        /// <summary>
        /// 自动添加当前英雄状态到最近的空位
        /// </summary>
        public int AutoAddTeamMember(HeroInfo _data)
        {
            // The -1 index is passed straight to SetHero, and whatever slot index it reports goes
            // back to the caller.
            int team_index = teaminfo.SetHero(_data.Data.ID, -1);
            return team_index;
        }

        public void AddTeamMember(int _index, HeroInfo _data)
        {
            // When the target slot already holds a hero with an icon, a drag from another slot
            // swaps the two heroes, while a drag from the list sends the old icon flying out. In
            // both cases the dragged hero then overwrites the slot and movingIcon becomes its
            // icon. For example, dragging from slot 2 onto an occupied slot 0 leaves slot 0's old
            // hero in slot 2 and the dragged hero in slot 0.
            HeroInfo temp = teaminfo.Heros[_index];
            if (temp != null)
            {
                if (flyIcons[_index] != null)
                {
                    if (movingIcon.teamIndex != -1)
                    {
                        //交换英雄位置
                        teaminfo.SetHero(temp, movingIcon.teamIndex);
                        flyIcons[_index].SetIconParent(movingIcon.teamIndex);

                        // The old icon reference must move before the flyIcons[_index] assignment
                        // below overwrites it.
                        flyIcons[movingIcon.teamIndex] = flyIcons[_index];
                    }
                    else
                    {
                        flyIcons[_index].FlyOut();
                    }
                }
            }

            teaminfo.SetHero(_data, _index);
            flyIcons[_index] = movingIcon;
        }

        public void RemoveTeamMember(int _index)
        {
            // An empty slot is left as it is.
            if (teaminfo.Heros[_index] != null)
            {
                teaminfo.RemoveHero(_index);
            }
        }

        public void SaveTeam()
        {
            // The leader and hired-hero checks stop the save before any mode-specific request is
            // sent.
            if (teaminfo.Leader == null)
            {
                DialogRootController.instance.ShowTipDialog("请设置队长");
                return;
            }

            if (teaminfo.HasWorkingHero)
            {
                DialogRootController.instance.ShowTipDialog("队伍中含有被雇佣英雄，请重新选择");
                return;
            }

            // Each branch saves through that mode's own service. The fight starts, or the previous
            // menu reopens, only when the save callback reports success.
            switch (UIInfo.FightClass)
            {
                case FightPrepareClass.Adventure:
                    {
                        CampaignEnterState state = ((CampaignInfo)UIInfo.BattleLevel).GetEnterState();
                        if (state == CampaignEnterState.CanEnter)
                        {
                            // Confirmation is asked only when fewer than 3 heroes are fielded and
                            // at least 3 are owned. With 2 owned and 2 fielded, the save goes
                            // straight through.
                            if (teaminfo.ActualCount < 3 && allMyHeros.Count >= 3)
                            {
                                DialogRootController.instance.ShowDialog(DialogType.Notice, "你当前出战的队伍人数不足3人，是否继续？", () =>
                                {
                                    GameClient.Client.Campaign.SaveTeam(teaminfo, (ret) =>
                                    {
                                        if (ret)
                                        {
                                            // The confirm dialog is closed only after a successful
                                            // save; a failed save leaves it open.
                                            DialogRootController.instance.CloseDialog();
                                            ((CampaignInfo)UIInfo.BattleLevel).StartGame();
                                            AudioController.Instance.SetAudio(AudioName.Audio_Start_Fight,false,AudioState.Play);
                                        }
                                    });
                                }, null, 2, "确 定", "取 消");
                            }
                            else
                            {
                                GameClient.Client.Campaign.SaveTeam(teaminfo, (ret) =>
                                {
                                    if (ret)
                                    {
                                        ((CampaignInfo)UIInfo.BattleLevel).StartGame();
                                        AudioController.Instance.SetAudio(AudioName.Audio_Start_Fight,false,AudioState.Play);
                                    }
                                });
                            }
                        }
                        else
                        {
                            // When entry is refused, the refusal state is shown and nothing is
                            // saved.
                            CampaignEnterMsg.ShowEnterState(state);
                        }
                        break;
                    }
                case FightPrepareClass.ArenaDefence:
                    {
                        GameClient.Client.Arena.SaveDefenceTeam(teaminfo, (ret) =>
                        {
                            if (ret)
                            {
                                MenuRootController.instance.BackMenu();
                            }
                        });
                        break;
                    }
                case FightPrepareClass.ArenaBattle:
                    {
                        // The arena battle team is stored locally with no save callback, and the
                        // fight starts at once when CanEnter allows it. CanUpdateEnemy is set only
                        // after the start.
                        GameClient.Client.Arena.SetBattleTeam(teaminfo);
                        if (GameClient.Client.Arena.CanEnter)
                        {
                            GameClient.Client.Arena.StartGame(UIInfo.EnemyInfo);
                            UIInfo.CanUpdateEnemy = true;
                        }
                        break;
                    }
                case FightPrepareClass.Trials:
                    // Trials follow the Adventure flow, but the entry check, save and start all go
                    // through the TrialInfo level itself.
                    TrialInfo info = UIInfo.BattleLevel as TrialInfo;
                    CampaignEnterState istate = info.GetEnterState();
                    if (istate == CampaignEnterState.CanEnter)
                    {
                        if (teaminfo.ActualCount < 3 && allMyHeros.Count >= 3)
                        {
                            DialogRootController.instance.ShowDialog(DialogType.Notice, "你当前出战的队伍人数不足3人，是否继续？", () =>
                            {
                                info.SaveTeam(teaminfo, (ret) =>
                                {
                                    if (ret)
                                    {
                                        DialogRootController.instance.CloseDialog();
                                        info.StartGame();
                                        AudioController.Instance.SetAudio(AudioName.Audio_Start_Fight,false,AudioState.Play);
                                    }
                                });
                            }, null, 2, "确 定", "取 消");
                        }
                        else
                        {
                            info.SaveTeam(teaminfo, (ret) =>
                            {
                                if (ret)
                                {
                                    info.StartGame();
                                    AudioController.Instance.SetAudio(AudioName.Audio_Start_Fight,false,AudioState.Play);
                                }
                            });
                        }
                    }
                    else
                    {
                        CampaignEnterMsg.ShowEnterState(istate);
                    }
                    break;
                case FightPrepareClass.Conquest:
                    ConquestInfo levelInfo = (ConquestInfo)UIInfo.BattleLevel;
                    // Only unpassed levels can be entered. SetTeam takes no callback, so the game
                    // starts right after it.
                    if (levelInfo.State == ConquestState.UnPass)
                    {
                        if (teaminfo.ActualCount < 3 && allMyHeros.Count >= 3)
                        {
                            DialogRootController.instance.ShowDialog(DialogType.Notice, "你当前出战的队伍人数不足3人，是否继续？", () =>
                            {
                                DialogRootController.instance.CloseDialog();
                                GameClient.Client.Conquest.SetTeam(teaminfo);
                                levelInfo.StartGame();
                                AudioController.Instance.SetAudio(AudioName.Audio_Start_Fight,false,AudioState.Play);
                            }, null, 2, "确 定", "取 消");
                        }
                        else
                        {
                            GameClient.Client.Conquest.SetTeam(teaminfo);
                            levelInfo.StartGame();
                            AudioController.Instance.SetAudio(AudioName.Audio_Start_Fight,false,AudioState.Play);
                        }
                    }
                    else
                    {
                        DialogRootController.instance.ShowTipDialog("当前关卡不可进入");
                    }
                    break;
                case FightPrepareClass.GuildAcrossDefence:
                    // A signup is accepted only during the sign-up window, and a successful signup
                    // returns to the previous menu.
                    if (Client.Me.Guild.GuildAcrossFight.GetTimeState() != GuildAcrossFightTimeState.DuringSignUp)
                    {
                        DialogRootController.instance.ShowTipDialog("当前不在报名时间内！");
                    }
                    else
                    {
                        Client.Me.Guild.GuildAcrossFight.SignUp(teaminfo, ret =>
                        {
                            if (ret)
                            {
                                MenuRootController.instance.BackMenu();
                            }
                        });
                    }
                    break;
                case FightPrepareClass.Mine:
                    // The battle team is set first. An Occupy operation saves the team and then
                    // starts the mine fight, going back a menu on success. Any other operation
                    // starts at once with no callback.
                    Client.Mine.SetBattleTeam(teaminfo);
                    if (Client.Mine.CurrentMine.OperationType == MineOperationType.Occupy)
                    {
                        Client.Mine.SaveTeam(teaminfo, (b) =>
                        {
                            if (b)
                            {
                                Client.Mine.CurrentMine.StartGame((ret) =>
                                {
                                    if (ret)
                                    {
                                        MenuRootController.instance.BackMenu();
                                    }
                                });
                            }
                        });
                    }
                    else
                    {
                        Client.Mine.CurrentMine.StartGame(null);
                    }
                    break;
                case FightPrepareClass.MineDefence:
                    // On success the defence team returns to the previous menu and then shows a
                    // success tip.
                    Client.Mine.SaveTeam(teaminfo, (ret) =>
                    {
                        if (ret)
                        {
                            MenuRootController.instance.BackMenu();
                            DialogRootController.instance.ShowTipDialog("设置成功");
                        }
                    });
                    break;
                default:
                    // Any other mode only saves through the campaign service and goes back on
                    // success, without starting a fight.
                    GameClient.Client.Campaign.SaveTeam(teaminfo, (ret) =>
                    {
                        if (ret)
                        {
                            MenuRootController.instance.BackMenu();
                        }
                    });
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Loads the heroes and team once per enable, choosing the source by fight mode, then
        /// builds one FightHeroData per shown hero for the scroll list. A hero found in the team is
        /// marked selected with its slot index, and that slot's icon is created or reused and bound
        /// to the data. It finishes by refreshing the team display.
        /// </summary>
        public void SetHeroListData(CareerData _career = null)
        {
            // The advice label starts hidden, and only the Trials branch with non-empty advice
            // raises its alpha again.
            labAdviseTip.alpha = 0;
            if (allMyHeros.Count == 0)
            {
                switch (UIInfo.FightClass)
                {
                    case FightPrepareClass.Adventure:
                    case FightPrepareClass.WorldBoss:

                        allMyHeros = Client.Me.GetMyHeros();

                        teaminfo = new TeamInfo(Client.Campaign.Team);
                        break;
                    case FightPrepareClass.ArenaDefence:
                        {
                            allMyHeros = Client.Me.GetMyHeros();

                            teaminfo = new TeamInfo(Client.Arena.DefenceTeam);
                            break;
                        }
                    case FightPrepareClass.ArenaBattle:
                        {
                            allMyHeros = Client.Me.GetMyHeros();

                            teaminfo = new TeamInfo(Client.Arena.BattleTeam);
                            break;
                        }
                    case FightPrepareClass.Trials:
                        {
                            TrialInfo info = UIInfo.BattleLevel as TrialInfo;

                            allMyHeros = info.GetAvailableHeros();

                            teaminfo = new TeamInfo(info.Team);
                            if (info.Data.Chapter.Advice != string.Empty)
                            {
                                labAdviseTip.text = info.Data.Chapter.Advice;
                                labAdviseTip.alpha = 1;
                            }
                            break;
                        }
                    case FightPrepareClass.Conquest:
                        {
                            allMyHeros = Client.Conquest.GetAvailableHeros();

                            teaminfo = Client.Conquest.GetBattleTeam();
                            break;
                        }
                    case FightPrepareClass.GuildAcrossDefence:
                        allMyHeros = Client.Me.Guild.GuildAcrossFight.GetAvailableHeros();

                        teaminfo = new TeamInfo(Client.Me.Guild.GuildAcrossFight.BattleTeam);
                        break;
                    case FightPrepareClass.MineDefence:
                        allMyHeros = Client.Me.GetMyHeros();

                        teaminfo = new TeamInfo(Client.Mine.Team);


                        labAdviseTip.text = "设置" + Client.Mine.GetFunc().DisplayName + "防守阵容";
                        break;
                    case FightPrepareClass.Mine:
                        allMyHeros = Client.Me.GetMyHeros();

                        teaminfo = new TeamInfo(Client.Mine.Team);
                        break;
                    // This branch loads no heroes, so allMyHeros stays empty. The list then shows
                    // the no-hero label, and the team is rebuilt on each call.
                    default:
                        teaminfo = new TeamInfo(Client.Campaign.Team);
                        break;
                }

                dicMyHeros = allMyHeros.SplitByCareer();
            }


            List<HeroInfo> showHeros = new List<HeroInfo>();
            if (_career == null)
            {
                showHeros = allMyHeros;
            }
            else
            {
                showHeros = dicMyHeros[_career];
            }

            // An empty list clears the scroll content and returns before any slot icons are placed
            // or CheckTeamHeros runs.
            if (showHeros.Count == 0)
            {
                scrollContent.ClearData();
                labNoHero.alpha = 1;
                return;
            }
            else
            {
                labNoHero.alpha = 0;
            }

            // Taking the snapshot before CheckTeamHeros means rebuilding the list plays no choose
            // audio for heroes already in the team.
            lastHeros = new List<HeroInfo>(teaminfo.Heros.ToArray());

            List<object> objs = new List<object>();
            List<HeroInfo> heros = teaminfo.Heros;
            for (int i = 0, max = showHeros.Count; i < max; i++)
            {
                FightHeroData data = new FightHeroData();
                data.heroInfo = showHeros[i];
                data.isSelect = false;
                data.teamIndex = -1;
                // The hero is matched against each slot by Data.ID. The first match sets the slot
                // index, and the break ends the search.
                for (int j = 0, max2 = heros.Count; j < max2; j++)
                {
                    if (heros[j] != null && data.heroInfo.Data.ID == heros[j].Data.ID)
                    {
                        data.isSelect = true;
                        data.teamIndex = j;
                        // A missing slot icon is instantiated under selectPos[j] at the local
                        // origin with unit scale; an existing one is reused.
                        if (flyIcons[j] == null)
                        {

                            UnityEngine.Object obj = MainNGUIController.Instance.LoadMenuAsObject(selectHero.ToString(), ListItemName.None);
                            GameObject go = Instantiate(obj) as GameObject;
                            go.name = selectHero.ToString();
                            go.transform.parent = selectPos[j];
                            go.transform.localScale = Vector3.one;
                            go.transform.localPosition = Vector3.zero;
                            data.flyIcon = go;
                            flyIcons[j] = go.GetComponent<HeroIconFlyItem>();
                        }
                        else
                        {
                            data.flyIcon = flyIcons[j].gameObject;
                        }
                        // The icon is refreshed with this hero's data and re-parented to slot j on
                        // every list rebuild, including career filter changes.
                        flyIcons[j].CheckIconData(data);
                        flyIcons[j].SetIconParent(j, true);
                        break;
                    }
                }

                objs.Add(data);
            }

            scrollContent.setData(objs);

            CheckTeamHeros();
        }


        /// <summary>
        /// Refreshes battle power and the combo skill panel from teaminfo, plays the choose audio
        /// for each team hero missing from lastHeros, then takes a new snapshot. For example, with
        /// lastHeros [A, null, null] and team [A, B, null], only B's audio plays, and a second call
        /// with the same team plays nothing.
        /// </summary>
        public void CheckTeamHeros()
        {
            labBattlePower.text = teaminfo.TotalBattlePoint.ToString();
            if (teaminfo.ComboSkill != null)
            {
                goTeamSkill.SetActive(true);
                sprTeamSkill.atlas = UIData.GetUIAtlas(teaminfo.ComboSkill.Skill.Data.Icon.AtlasName);
                sprTeamSkill.spriteName = teaminfo.ComboSkill.Skill.Data.Icon.SpriteName;
                labTeamSkillName.text = teaminfo.ComboSkill.Skill.Data.Name;
                labTeamSkillInfo.text = teaminfo.ComboSkill.Skill.GetDescription();
                labTeamSkillLv.text = "Lv." + teaminfo.ComboSkill.Level;
                goEffect.SetActive(true);
                labTeamSkillTip.gameObject.SetActive(false);
            }
            else
            {
                goTeamSkill.SetActive(false);

                labTeamSkillTip.gameObject.SetActive(true);
            }

            foreach (HeroInfo hero in teaminfo.Heros)
            {
                if (hero == null || lastHeros.Contains(hero))
                {
                    continue;
                }
                else
                {
                    Game.CharacterUIShow.PlayChooseAudio(hero.Data.Prefab);
                }
            }

            lastHeros = new List<HeroInfo>(teaminfo.Heros.ToArray());
        }

        public void SetTagButtons()
        {
            // Buttons take careers in list order; buttons beyond the career count are hidden, and
            // careers beyond the button count get no button.
            List<CareerData> types = Client.Hero.GetAllCareers();
            for (int i = 0; i < tagButtons.Length; i++)
            {
                if (i < types.Count)
                {
                    tagButtons[i].gameObject.SetActive(true);
                    tagButtons[i].SetData(types[i]);
                }
                else
                {
                    tagButtons[i].gameObject.SetActive(false);
                }
            }
        }

        public void ShowTeamLight()
        {
            // Replays every slot light tween from its start.
            foreach (TweenAlpha light in teamLights)
            {
                light.ResetToBeginning();
                light.PlayForward();
            }
        }

        public void ShowTeamLight(int index)
        {
            // Only indices 0 to 2 are accepted. Others return without playing a light or
            // refreshing the team.
            if (index < 0 || index > 2)
            {
                return;
            }
            teamLights[index].ResetToBeginning();
            teamLights[index].PlayForward();
            CheckTeamHeros();
        }

        public void ShowArtifactBoard()
        {
            // The artifact menu opens only when the artifact function is unlocked; otherwise the
            // call does nothing.
            if (Client.Artifact.GetFunc().Unlocked)
            {
                MenuRootController.instance.ShowMenu(MenuType.Artifact, false, 1);
            }
        }
    }
}
