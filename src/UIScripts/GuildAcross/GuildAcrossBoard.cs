/*
 * Drives the cross-server guild battle board. SetData fills the header, hero team and board
 * whenever the board is enabled. Update refreshes the fight button, team button and notify mark
 * about once a second. OnBack reloads the fight info when the player returns to this menu. Most
 * decisions combine GuildAcrossFight's enter state (Obsolete, CanSignUp, Limited, and others) with
 * its time state (rest, waiting, sign-up, fight). UpdateButton decides how the fight button looks
 * and ButtonSignOrFight decides what a click does over the same states, so change the two
 * together.
 */
using GameClient;
using System.Collections.Generic;

namespace UI
{
    public class GuildAcrossBoard : UnityEngine.MonoBehaviour
    {
        public UILabel title;
        public UILabel score;
        public UILabel winRate;
        public UILabel stage;
        public UILabel stageTimes;
        public UILabel finalStage;
        public UILabel desc;
        public UILabel time;
        public UILabel failTimes;
        public UILabel fightTimes;

        public UILabel guildLeaderTip;
        public UILabel playerLeaderTip;
        public UISprite myIcon;
        public UIToggle toggle;

        public CommonButton btnFight;
        public CommonButton btnSetTeam;
        public CommonRedPoint redPointButton;

        public AdvenceListContent listGuilds;
        public AdvenceListContent listPlayers;
        public CommonHeroIcon[] myHeros;

        /// <summary>
        /// Picked by index in ButtonSignOrFight when a player who is not at CanSignUp is Limited
        /// during sign-up: index 1 when RemainFailTimes is 0 or less, index 0 otherwise.
        /// </summary>
        private string[] strTip = {"已超出今日失败次数，无法再次挑战", "已超出今日战斗次数，无法再次挑战" };

        /// <summary>
        /// markTime starts equal to updateInterval, so the first Update runs the refresh at once;
        /// after that it counts deltaTime up from 0 until it reaches the one-second interval again.
        /// </summary>
        private float updateInterval = 1.0f;
        private float markTime = 1.0f;

        /// <summary>
        /// Redraws everything each time the board is shown and subscribes to menu navigation;
        /// OnDisable removes the same handler, so enabling again never attaches OnBack twice.
        /// </summary>
        void OnEnable()
        {
            SetData();
            MainNGUIController.Instance.OnBack += OnBack;
        }

        void OnDisable()
        {
            MainNGUIController.Instance.OnBack -= OnBack;
        }

        /// <summary>
        /// Reacts only when the menu being returned to is GuildAcross. InitInfo reloads the fight
        /// state, and nothing changes if it fails. On success the buttons are updated. During fight
        /// or rest time the leaderboard for NowPromotionStage is fetched first, so UpdateBoardData
        /// shows current rankings; in other time states the board is redrawn straight away.
        /// </summary>
        private void OnBack(MainNGUIType last, MainNGUIType now)
        {

            if (now.menu != MenuType.GuildAcross)
            {
                return;
            }
            
            Client.Me.Guild.GuildAcrossFight.InitInfo(ret => 
            {
                if (ret)
                {
                    UpdateButton();
                    if (Client.Me.Guild.GuildAcrossFight.GetTimeState() == GuildAcrossFightTimeState.DuringFight ||
                    Client.Me.Guild.GuildAcrossFight.GetTimeState() == GuildAcrossFightTimeState.RestTime)
                    {
                        Client.Me.Guild.GuildAcrossFight.GetFightLeaderBoard(
                            Client.Me.Guild.GuildAcrossFight.NowPromotionStage, (b) => { if (b) UpdateBoardData(); });
                    }
                    else
                    {
                         UpdateBoardData();
                    }
                }
            });
        }

        /// <summary>
        /// Fills the parts that don't change every second: a title built from the guild function's
        /// display name, the player's avatar, and the schedule text. An Obsolete guild takes
        /// priority over the RestDay stage. It then draws the hero slots and board data and binds
        /// the red point to the notify mark.
        /// </summary>
        public void SetData()
        {
            title.text = "跨服" + Client.Guild.GetFunc().DisplayName + "战";
            myIcon.atlas = UIData.GetUIAtlas(Client.Me.Avatar.Content.AtlasName);
            myIcon.spriteName = Client.Me.Avatar.Content.SpriteName;
            if (Client.Me.Guild.GuildAcrossFight.GetEnterState() == GuildAcrossFightState.Obsolete)
            {
                time.text = "遗憾未能晋级比赛，下周再战！";
            }
            else if (Client.Me.Guild.GuildAcrossFight.NowStage == GuildAcrossFightStage.RestDay)
            {
                time.text = "周日休战时间";
            }
            else 
            {
                time.text = "报名时间" + Client.Me.Guild.GuildAcrossFight.SignUpStartTime + "-" + Client.Me.Guild.GuildAcrossFight.SignUpDeadline +
                "，帮战时间" + Client.Me.Guild.GuildAcrossFight.FightStartTime + "-" + Client.Me.Guild.GuildAcrossFight.FightEndTime;
            }


            ShowHeroTeam();
            UpdateBoardData();
            redPointButton.SetData(Client.Guild.AcrossFightNotifyMark);
        }

        /// <summary>
        /// Throttles the refresh. With updateInterval 1.0 and a 60 fps frame time of about 0.0167
        /// s, markTime takes about 60 frames to reach 1.0; the next frame then resets it to 0 and
        /// runs UpdateButton and UpdateRemain.
        /// </summary>
        void Update()
        {
            if (markTime < updateInterval)
            {
                markTime += UnityEngine.Time.deltaTime;
            }
            else
            {
                markTime = 0;
                UpdateButton();
                UpdateRemain(); 
            }
        }

        /// <summary>
        /// Sets the fight button's enabled state and label from the enter and time states. Obsolete
        /// overrides everything and returns early, which leaves btnSetTeam as it was. Otherwise the
        /// team button is enabled only during sign-up.
        /// </summary>
        private void UpdateButton()
        {
            if (Client.Me.Guild.GuildAcrossFight.GetEnterState() == GuildAcrossFightState.Obsolete)
            {
                btnFight.IsEnable = false;
                btnFight.labButton.text = "报 名";
                return;
            }

            // Rest time and waiting for sign-up show a disabled sign-up label; waiting for fight
            // shows a disabled fight label. A time state not listed here leaves the fight button
            // unchanged.
            switch (Client.Me.Guild.GuildAcrossFight.GetTimeState())
            {
                case GuildAcrossFightTimeState.RestTime:
                    btnFight.IsEnable = false;
                    btnFight.labButton.text = "报 名";
                    break;
                case GuildAcrossFightTimeState.WaitForSignUp:
                    btnFight.IsEnable = false;
                    btnFight.labButton.text = "报 名";
                    break;
                case GuildAcrossFightTimeState.DuringSignUp:
                    if (Client.Me.Guild.GuildAcrossFight.GetEnterState() == GuildAcrossFightState.CanSignUp)
                    {
                        btnFight.IsEnable = true;
                        btnFight.labButton.text = "报 名";
                    }
                    else
                    {
                        // Already signed up: the fight label appears only while the toggle is on.
                        // UpdateBoardData resets the toggle to off, so after each board refresh
                        // this shows a disabled sign-up label.
                        if (toggle.value)
                        {
                            if (Client.Me.Guild.GuildAcrossFight.GetEnterState() == GuildAcrossFightState.Limited
                            || Client.Me.Guild.GuildAcrossFight.GetEnterState() == GuildAcrossFightState.CanSignUp)
                            {
                                btnFight.IsEnable = false;
                                btnFight.labButton.text = "战 斗";
                            }
                            else 
                            {
                                btnFight.IsEnable = true;
                                btnFight.labButton.text = "战 斗";
                            }
                        }
                        else
                        {
                            btnFight.IsEnable = false;
                            btnFight.labButton.text = "报 名";
                        }
                    }
                    break;
                case GuildAcrossFightTimeState.WaitForFight:
                    btnFight.IsEnable = false;
                    btnFight.labButton.text = "战 斗";
                    break;
                case GuildAcrossFightTimeState.DuringFight:
                    // During fight the button is enabled unless the player is Limited or still at
                    // CanSignUp; the label is the fight label either way.
                    if (Client.Me.Guild.GuildAcrossFight.GetEnterState() == GuildAcrossFightState.Limited
                    || Client.Me.Guild.GuildAcrossFight.GetEnterState() == GuildAcrossFightState.CanSignUp)
                    {
                        btnFight.IsEnable = false;
                        btnFight.labButton.text = "战 斗";
                    }
                    else
                    {
                        btnFight.IsEnable = true;
                        btnFight.labButton.text = "战 斗";
                    }
                    break;
            }

            if (Client.Me.Guild.GuildAcrossFight.GetTimeState() != GuildAcrossFightTimeState.DuringSignUp)
            {
                btnSetTeam.IsEnable = false;
            }
            else
            {
                btnSetTeam.IsEnable = true;
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the mark turns on for (DuringSignUp and CanSignUp)
        /// or (DuringFight and CanEnter), and turns off in every other combination. This runs on
        /// each refresh tick, so the mark follows state changes within about a second.
        /// </summary>
        private void UpdateRemain()
        {
            if (Client.Me.Guild.GuildAcrossFight.GetTimeState() == GuildAcrossFightTimeState.DuringSignUp
                && Client.Me.Guild.GuildAcrossFight.GetEnterState() == GuildAcrossFightState.CanSignUp
                    || Client.Me.Guild.GuildAcrossFight.GetTimeState() == GuildAcrossFightTimeState.DuringFight
                     && Client.Me.Guild.GuildAcrossFight.GetEnterState() == GuildAcrossFightState.CanEnter)
            {
                Client.Guild.AcrossFightNotifyMark.ChangeNotify(true);
            }
            else 
            {
                Client.Guild.AcrossFightNotifyMark.ChangeNotify(false);
            }
        }

        /// <summary>
        /// Redraws the score, the win rate and today's limit text, which is hidden when
        /// TodayFightData is null. It then redraws the stage labels, both lists and the fail
        /// counter; for example, 2 failures against a limit of 3 read 2/3.
        /// </summary>
        public void UpdateBoardData()
        {
            score.text = Client.Me.Guild.GuildAcrossFight.MyScore.ToString();
            winRate.text = Client.Me.Guild.GuildAcrossFight.WinRateText;
            if (Client.Me.Guild.GuildAcrossFight.TodayFightData == null)
            {
                desc.gameObject.SetActive(false);
            }
            else 
            {
                desc.gameObject.SetActive(true);
                desc.text = Client.Me.Guild.GuildAcrossFight.TodayFightData.Limit;
            }
            // Characters are separated by \n so the labels stack vertically. InitFight and
            // AgainFight stages fill stage and the round number, while FinalFight and the default
            // case fill only finalStage.
            switch (Client.Me.Guild.GuildAcrossFight.NowStage)
            {
                case GuildAcrossFightStage.InitFight1:
                    stage.text = "初\n赛";
                    stageTimes.text = "第\n一\n场";
                    finalStage.text = string.Empty;
                    break;
                case GuildAcrossFightStage.InitFight2:
                    stage.text = "初\n赛";
                    stageTimes.text = "第\n二\n场";
                    finalStage.text = string.Empty;
                    break;
                case GuildAcrossFightStage.AgainFight1:
                    stage.text = "复\n赛";
                    stageTimes.text = "第\n一\n场";
                    finalStage.text = string.Empty;
                    break;
                case GuildAcrossFightStage.AgainFight2:
                    stage.text = "复\n赛";
                    stageTimes.text = "第\n二\n场";
                    finalStage.text = string.Empty;
                    break;
                case GuildAcrossFightStage.AgainFight3:
                    stage.text = "复\n赛";
                    stageTimes.text = "第\n三\n场";
                    finalStage.text = string.Empty;
                    break;
                case GuildAcrossFightStage.FinalFight:
                    stage.text = string.Empty;
                    stageTimes.text = string.Empty;
                    finalStage.text = "决\n赛";
                    break;
                default:
                    stage.text = string.Empty;
                    stageTimes.text = string.Empty;
                    finalStage.text = "休\n战";
                    break;
            }

            SetGuildList(Client.Me.Guild.GuildAcrossFight.GetTimeState());
            SetPlayerList(Client.Me.Guild.GuildAcrossFight.GetTimeState());

            failTimes.text = Client.Me.Guild.GuildAcrossFight.TodayFailedTimes + "/" + Client.Me.Guild.GuildAcrossFight.FailLimit;
            fightTimes.text = Client.Me.Guild.GuildAcrossFight.TipFightTimes;
            // Hides and clears the toggle on every board refresh; UpdateButton and
            // ButtonSignOrFight both read toggle.value, so a signed-up player goes back to the
            // toggle-off path.
            toggle.gameObject.SetActive(false);
            toggle.value = false;
        }

        /// <summary>
        /// During fight or rest time, GuildLeaders is shown as rankings with
        /// GuildAcrossGuildInfoItem rows 150 high. At other times the same data is shown as a
        /// participant list with 55-high GuildAcrossJoinGuildInfoItem rows. Switching item and
        /// cellHeight on each call lets one list serve both layouts.
        /// </summary>
        private void SetGuildList(GuildAcrossFightTimeState state)
        {
            if (state == GuildAcrossFightTimeState.DuringFight || state == GuildAcrossFightTimeState.RestTime)
            {
                guildLeaderTip.text = "帮会排名";
                List<GuildAcrossLeaderInfo> list = Client.Me.Guild.GuildAcrossFight.GuildLeaders;
                List<object> dataList = new List<object>();
                for (int i = 0; i < list.Count; i++)
                {
                    dataList.Add(list[i]);
                }
                this.listGuilds.item = ListItemName.GuildAcrossGuildInfoItem;
                this.listGuilds.cellHeight = 150f;
                this.listGuilds.setData(dataList);
            }
            else 
            {
                guildLeaderTip.text = "参战帮会";
                List<GuildAcrossLeaderInfo> list = Client.Me.Guild.GuildAcrossFight.GuildLeaders;
                List<object> dataList = new List<object>();
                for (int i = 0; i < list.Count; i++)
                {
                    dataList.Add(list[i]);
                }
                this.listGuilds.item = ListItemName.GuildAcrossJoinGuildInfoItem;
                this.listGuilds.cellHeight = 55f;
                this.listGuilds.setData(dataList);
            }
        }

        /// <summary>
        /// Same split as SetGuildList but with different data: PlayerLeaders rankings during fight
        /// or rest, otherwise JoinedPlayers, with the header text replaced.
        /// </summary>
        private void SetPlayerList(GuildAcrossFightTimeState state)
        {
            playerLeaderTip.text = "个人排名";
            if (state == GuildAcrossFightTimeState.DuringFight || state == GuildAcrossFightTimeState.RestTime)
            {
                List<IPlayerLeader> list = Client.Me.Guild.GuildAcrossFight.PlayerLeaders;
                List<object> dataList = new List<object>();
                for (int i = 0; i < list.Count; i++)
                {
                    dataList.Add(list[i]);
                }
                this.listPlayers.item = ListItemName.GuildAcrossPlayerInfoItem;
                this.listPlayers.cellHeight = 150f;
                this.listPlayers.setData(dataList);
            }
            else
            {
                playerLeaderTip.text = "本帮参与名册";
                List<GuildPlayer> list = Client.Me.Guild.GuildAcrossFight.JoinedPlayers;
                List<object> dataList = new List<object>();
                for (int i = 0; i < list.Count; i++)
                {
                    dataList.Add(list[i]);
                }
                this.listPlayers.item = ListItemName.GuildAcrossJoinPlayerItem;
                this.listPlayers.cellHeight = 55f;
                this.listPlayers.setData(dataList);
            }
        }

        /// <summary>
        /// Click handler for the fight button. It branches over the same states as UpdateButton and
        /// shows a tip wherever it doesn't act. As in UpdateButton, Obsolete is checked first.
        /// </summary>
        public void ButtonSignOrFight()
        {
            if (Client.Me.Guild.GuildAcrossFight.GetEnterState() == GuildAcrossFightState.Obsolete)
            {
                DialogRootController.instance.ShowTipDialog("遗憾未能晋级比赛，下周再战！");
                return;
            }
            switch (Client.Me.Guild.GuildAcrossFight.GetTimeState())
            {
                case GuildAcrossFightTimeState.RestTime:
                    DialogRootController.instance.ShowTipDialog("周日休战时间");
                    break;
                case GuildAcrossFightTimeState.WaitForSignUp:
                    DialogRootController.instance.ShowTipDialog("未到报名时间");
                    break;
                // CanSignUp opens the fight-prepare menu in GuildAcrossDefence mode to choose the
                // defence team.
                case GuildAcrossFightTimeState.DuringSignUp:
                    if (Client.Me.Guild.GuildAcrossFight.GetEnterState() == GuildAcrossFightState.CanSignUp)
                    {
                        UIInfo.FightClass = FightPrepareClass.GuildAcrossDefence;
                        MenuRootController.instance.ShowMenu(MenuType.FightPrepare, false, 1);
                    }
                    else
                    {
                        if (toggle.value == true)
                        {
                            // Limited chooses between the two strTip messages by RemainFailTimes.
                            // Any state other than Limited or CanSignUp requests enemy info, and
                            // the team info dialog opens only when that request succeeds.
                            if (Client.Me.Guild.GuildAcrossFight.GetEnterState() == GuildAcrossFightState.Limited)
                            {
                                DialogRootController.instance.ShowTipDialog(strTip[Client.Me.Guild.GuildAcrossFight.RemainFailTimes <= 0 ? 1 : 0]);
                            }
                            else if (Client.Me.Guild.GuildAcrossFight.GetEnterState() == GuildAcrossFightState.CanSignUp)
                            {
                                UIInfo.FightClass = FightPrepareClass.GuildAcrossDefence;
                                MenuRootController.instance.ShowMenu(MenuType.FightPrepare, false, 1);
                            }
                            else
                            {
                                DialogRootController.instance.ShowTipDialog("测试，可直接进入战斗");
                                Client.Me.Guild.GuildAcrossFight.GetEnemyInfo((ret, info) =>
                                {
                                    if (ret)
                                    {
                                        DialogRootController.instance.ShowDialog(DialogType.GuildAcrossTeamInfo);
                                    }
                                });
                            }
                        }
                        else
                        {
                            DialogRootController.instance.ShowTipDialog("已报名，可点击阵容调整按钮更改战斗阵容");
                        }
                    }
                    break;
                case GuildAcrossFightTimeState.WaitForFight:
                    DialogRootController.instance.ShowTipDialog("跨服" + Client.Guild.GetFunc().DisplayName + "战即将开始");
                    break;
                // Limited and CanSignUp get tips; any other enter state requests enemy info and
                // opens GuildAcrossTeamInfo only on success.
                case GuildAcrossFightTimeState.DuringFight:
                    if (Client.Me.Guild.GuildAcrossFight.GetEnterState() == GuildAcrossFightState.Limited)
                    {
                        DialogRootController.instance.ShowTipDialog("已超出今日失败次数，无法再次挑战");
                    }
                    else if (Client.Me.Guild.GuildAcrossFight.GetEnterState() == GuildAcrossFightState.CanSignUp)
                    {
                        DialogRootController.instance.ShowTipDialog("遗憾错过今日报名时间，无法进入挑战");
                    }
                    else
                    {
                        Client.Me.Guild.GuildAcrossFight.GetEnemyInfo((ret, info) =>
                        {
                            if (ret)
                            {
                                DialogRootController.instance.ShowDialog(DialogType.GuildAcrossTeamInfo);
                            }
                        });
                    }
                    break;
            }
        }

        /// <summary>
        /// The guard order matters: Obsolete is reported before rest time, and any time state other
        /// than DuringSignUp is refused. The defence team can therefore change only during sign-up,
        /// which matches btnSetTeam being enabled only then.
        /// </summary>
        public void SetDefenceTeam()
        {
            GuildAcrossFightState state = Client.Me.Guild.GuildAcrossFight.GetEnterState();
            if (state == GuildAcrossFightState.Obsolete)
            {
                DialogRootController.instance.ShowTipDialog("遗憾未能晋级比赛，下周再战！");
                return;
            }
            else if (Client.Me.Guild.GuildAcrossFight.GetTimeState() == GuildAcrossFightTimeState.RestTime)
            {
                DialogRootController.instance.ShowTipDialog("周日休战时间");
                return;
            }
            else if (Client.Me.Guild.GuildAcrossFight.GetTimeState() != GuildAcrossFightTimeState.DuringSignUp)
            {
                DialogRootController.instance.ShowTipDialog("遗憾错过今日报名时间，无法选择阵容");
                return;
            }

            UIInfo.FightClass = FightPrepareClass.GuildAcrossDefence;
            MenuRootController.instance.ShowMenu(MenuType.FightPrepare, false, 1);
        }

        /// <summary>
        /// Fills each hero slot in order and passes null to slots past the end of the team or when
        /// there is no team. For example, 3 heroes and 5 slots give null to slots 3 and 4.
        /// </summary>
        private void ShowHeroTeam()
        {
            TeamInfo team = Client.Me.Guild.GuildAcrossFight.BattleTeam;
            List<HeroInfo> heroList = null;
            if (team != null)
            {
                heroList = team.Heros;
            }

            for (int i = 0; i < myHeros.Length; i++)
            {
                if (heroList == null || heroList.Count <= i)
                {
                    myHeros[i].SetData(null);
                }
                else
                {
                    myHeros[i].SetData(heroList[i]);
                }
            }
        }

        /// <summary>
        /// Opens the rules, log and ranking dialogs by DialogType, with no state checks.
        /// </summary>
        public void ShowRuleDialog()
        {
            DialogRootController.instance.ShowDialog(DialogType.GuildAcrossRule);
        }

        public void ShowLogDialog()
        {
            DialogRootController.instance.ShowDialog(DialogType.GuildAcrossLog);
        }

        public void ShowRankDialog()
        {
            DialogRootController.instance.ShowDialog(DialogType.GuildAcrossRank);
        }
    }
}
