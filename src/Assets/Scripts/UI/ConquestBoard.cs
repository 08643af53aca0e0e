/*
 * Drives the conquest board: it shows one stage's enemy team, reset count and chest, and moves
 * between stages through GameClient.Client.Conquest. OnEnable refreshes data from the client, then
 * SetData fills every widget and sets the chest's animation from the stage state. Stage changes
 * ask the client for the neighbouring stage, let ConquestBoxShow play a transition, and call
 * SetData from that animation's callback. The static instance lets ConquestBoxShow call back into
 * ShowLevelInfo and GetReward. The reward flow runs across calls: GetReward opens the GetItem
 * dialog, and closing it lands in OnBack, which may advance to the next stage.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 远古遗迹 面板
    /// </summary>
    public class ConquestBoard : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; ConquestBoxShow reaches the board through it, so only one board should be
        /// awake at a time.
        /// </summary>
        public static ConquestBoard instance;

        /// <summary>
        /// 宝箱显示 控制器
        /// </summary>
        public ConquestBoxShow boxShow;

        /// <summary>
        /// 重置剩余次数
        /// </summary>
        public UILabel labResetTimes;

        /// <summary>
        /// 关卡等级
        /// </summary>
        public UILabel labLevel;

        /// <summary>
        /// 敌方的名字
        /// </summary>
        public UILabel labNickName;

        /// <summary>
        /// 敌方的战力
        /// </summary>
        public UILabel labBattlePower;

        /// <summary>
        /// 上翻按钮
        /// </summary>
        public UISprite sprPrevButton;

        /// <summary>
        /// 下翻按钮
        /// </summary>
        public UISprite sprNextButton;

        /// <summary>
        /// 扫荡按钮
        /// </summary>
        public CommonButton butSweep;

        /// <summary>
        /// 开始游戏 按钮
        /// </summary>
        public CommonButton butStart;

        /// <summary>
        /// 关卡加载 UI
        /// </summary>
        public GameObject goLoading;

        /// <summary>
        /// 敌方英雄 头像
        /// </summary>
        public CommonHeroIcon[] icons;

        /// <summary>
        /// 连携图标
        /// </summary>
        public CommonSkillIcon comboIcon;

        /// <summary>
        /// 英雄死亡 标记
        /// </summary>
        public GameObject[] goDied;

        /// <summary>
        /// 当前显示关卡 信息
        /// </summary>
        public GameClient.ConquestInfo info;

        /// <summary>
        /// 初始化显示
        /// </summary>
        private bool isNew;
    
        /// <summary>
        /// Assigns the static instance before any OnEnable, so box animations started later can
        /// find the board.
        /// </summary>
        private void Awake()
        {
            instance = this;
        }

        private void OnEnable()
        {
            // The refresh is asynchronous, so the widgets keep their old values until the callback
            // runs; on failure nothing is redrawn.
            GameClient.Client.Conquest.RefreshInfo(ret =>
            {
                if (ret)
                {
                    ShowCurrent();
                }
            });
            // Subscribed here and removed in OnDisable, so each enable cycle adds exactly one
            // handler.
            MainNGUIController.Instance.OnBack += OnBack;
        }
        private void OnDisable()
        {
            MainNGUIController.Instance.OnBack -= OnBack;
        }

        public void ShowCurrent()
        {
            SetData(GameClient.Client.Conquest.GetConquest());
        }

        /// <summary>
        /// Runs on every back navigation, but acts only when the conquest menu is reached with no
        /// dialog open.
        /// </summary>
        private void OnBack(MainNGUIType last, MainNGUIType now)
        {
            if (now.menu == MenuType.Conquest && now.dialog == DialogType.None)//返回到主界面
            {
                // Coming back from the reward dialog with no current stage left, and more stages
                // ahead, means the player should move on to the next one.
                if (last.dialog == DialogType.GetItem &&
                GameClient.Client.Conquest.GetConquest() == null &&
                !info.IsLast)
                {
                    GameClient.Client.Conquest.GetNextConquest(info.Data.MapID, (ret, _info) =>
                    {
                        if (ret)
                        {
                            goLoading.SetActive(true);
                            //连续挑战多层
                            int chest = int.Parse(_info.Data.ChestPrefab.Substring(_info.Data.ChestPrefab.Length - 1, 1));
                            boxShow.PlayChangeLevel(() =>
                            {
                                goLoading.SetActive(false);
                                // Makes the next SetData drop the new chest in with the FallDown
                                // animation instead of showing it closed.
                                isNew = true;
                                SetData(_info);
                            }, Random.Range(chest, chest + 2));

                        }
                    });
                }
                else
                {
                    // Otherwise the stage already held in info is redrawn, undoing the placeholder
                    // text that ShowLevelInfo(false) may have left.
                    SetData(info);
                }

            }
        }

        public void SetData(GameClient.ConquestInfo _info)
        {
            // A null stage leaves the current display and info unchanged.
            if (_info == null) return;
            info = _info;

            labResetTimes.text = GameClient.Client.Conquest.RemainResetTimes.ToString();
            //第几阶
            labLevel.text = "第" + CommonUtil.GetChineseNum(info.Data.MapID) + "阶";
            labNickName.text = info.EnemyPlayer.Nickname;
            labBattlePower.text = info.EnemyPlayer.Team.TotalBattlePoint.ToString();

            //队伍信息
            for (int i = 0; i < icons.Length; i++)
            {
                icons[i].SetData(info.EnemyPlayer.Team.Heros[i]);
                // Damage is a fraction of health lost: 0.25 gives an HP bar of 0.75, and 1 or more
                // marks the hero as dead.
                icons[i].SetHP(1f - info.EnemyPlayer.Damage[i]);
                goDied[i].SetActive(info.EnemyPlayer.Damage[i] >= 1);
            }
            //连携技能
            if (info.EnemyPlayer.Team.ComboSkill != null)
            {
                comboIcon.SetData(info.EnemyPlayer.Team.ComboSkill.Skill);
                comboIcon.gameObject.SetActive(true);

            }
            else
            {
                comboIcon.gameObject.SetActive(false);

            }
            //切换
            sprPrevButton.gameObject.SetActive(!info.IsFirst);
            // Matches ShowNextConquest: moving forward is offered only once the current chest has
            // been rewarded.
            sprNextButton.gameObject.SetActive(!info.IsLast && info.State == GameClient.ConquestState.Rewarded);

            // Only an uncleared stage can be fought; sweeping is disabled in every state.
            butStart.enabled = (info.State == GameClient.ConquestState.UnPass);
            butSweep.enabled = false;
            //扫荡按钮 暂不开放


            //箱子
            boxShow.SetBox(info.Data.ChestPrefab);
            // Chest state follows stage state: uncleared is closed (or falls in when new), passed
            // can be opened, and rewarded is shown open.
            switch (info.State)
            {
                case GameClient.ConquestState.UnPass:
                    if (isNew)
                    {
                        boxShow.SetNew();
                        isNew = false;
                    }
                    else
                    {
                        boxShow.SetClose();
                    }
                    break;
                case GameClient.ConquestState.Passed:
                    boxShow.SetCanOpen();
                    break;
                case GameClient.ConquestState.Rewarded:
                    boxShow.SetOpened();
                    break;
            }
            //等级信息显示
            ShowLevelInfo(true);

        }

        /// <summary>
        /// 重置当前游戏
        /// </summary>
        public void ResetConquest()
        {
            // The reset count is checked only after the player confirms, and the confirm dialog is
            // closed before any follow-up dialog opens.
            DialogRootController.instance.ShowDialog(DialogType.Notice, "是否重置远古遗迹？", () =>
            {
                DialogRootController.instance.CloseDialog();
                //发送请求
                if (GameClient.Client.Conquest.RemainResetTimes <= 0)
                {
                    DialogRootController.instance.ShowDialog(DialogType.Notice, "重置次数不足，提升VIP等级增加重置次数。",
                        () =>
                        {
                            // The alternate button on the not-enough-resets notice opens the VIP
                            // info for the player's current level.
                            UIInfo.ShowVIPInfo((int)GameClient.Client.Me.VIPLevel);
                        },null, 1, "查看VIP", "确 定");
                }
                else
                {
                    GameClient.Client.Conquest.ResetConquest((ret) =>
                {
                    if (ret)
                    {
                            // The reset animation plays its default three loops before the
                            // refreshed current stage is shown.
                            boxShow.PlayResetLevel(() =>
                            {
                                ShowCurrent();
                            });
                        }
                });
                }

            }, null, 1, "确 定", "取 消");
        }

        /// <summary>
        /// 查看前一个关卡
        /// </summary>
        public void ShowPrevConquest()
        {
            if (!info.IsFirst)
            {
                // The transition animation starts only after the server returns the previous
                // stage, and SetData runs when it ends.
                GameClient.Client.Conquest.GetPrevConquest(info.Data.MapID, (ret,_info) =>
                {
                    if (ret)
                    {
                        boxShow.PlayLastLevel(() =>
                        {
                            SetData(_info);
                        });
                    }
                });
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("当前已是第一关！");
            }
        }

        /// <summary>
        /// 查看下一个关卡
        /// </summary>
        public void ShowNextConquest()
        {
            // Checks run in order: the last stage blocks first, then an uncleared or unclaimed
            // stage; only a rewarded stage can move forward.
            if (info.IsLast)
            {
                DialogRootController.instance.ShowTipDialog("当前已是最后一关！");
                return;
            }
            else if (info.State == GameClient.ConquestState.UnPass)
            {
                DialogRootController.instance.ShowTipDialog("当前关卡未通关！");
            }
            else if (info.State == GameClient.ConquestState.Passed)
            {
                DialogRootController.instance.ShowTipDialog("请领取当前关卡奖励！");
            }
            else
            {
                GameClient.Client.Conquest.GetNextConquest(info.Data.MapID, (ret, _info) =>
                {
                    if (ret)
                    {
                        boxShow.PlayChangeLevel(() =>
                        {
                            SetData(_info);
                        });
                    }
                });
            }
        }
        
        /// <summary>
        /// 显示 / 关闭 Loading界面
        /// </summary>
        public void ShowLevelInfo(bool isShow,string loadText = "探索中...")
        {
            // Hiding uses alpha, so the buttons and label stay active and keep their layout while
            // a transition plays.
            float alpha = (isShow?1f:0f);
            
            sprNextButton.alpha = alpha;
            sprPrevButton.alpha = alpha;
            labLevel.alpha = alpha;

            // While hidden, the enemy area shows placeholder text and an empty team until SetData
            // fills it again.
            if (!isShow)
            {
                labNickName.text = loadText;
                labBattlePower.text = "0";

                foreach(var icon in icons)
                {
                    icon.SetData(null);
                }
                foreach (var died in goDied)
                    died.SetActive(false);
            }
            else
            {
                // Showing the info also ends any loading overlay started by OnBack.
                goLoading.SetActive(false);
            }
        }

        /// <summary>
        /// 开始游戏
        /// </summary>
        public void StartGame()
        {
            //没通关
            if (info.State == GameClient.ConquestState.UnPass)
            {
                // The fight screen reads the stage from these UIInfo fields, so they must be set
                // before the menu opens.
                UIInfo.FightClass = FightPrepareClass.Conquest;
                UIInfo.BattleLevel = info;
                MenuRootController.instance.ShowMenu(MenuType.FightPrepare,false,1);
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("当前关卡已通关");
            }
        }

        /// <summary>
        /// 点击扫荡按钮
        /// </summary>
        public void SweepButton()
        {
            DialogRootController.instance.ShowTipDialog("扫荡功能暂未开启");
        }

        /// <summary>
        /// 获得奖励
        /// </summary>
        public void GetReward()
        {
            // The reward request waits for the chest-open animation callback, so the dialog
            // appears only after the lid opens.
            if (info.State == GameClient.ConquestState.Passed)
            {
                //播放开启动作
                boxShow.SetOpen(()=> {
                    info.GetReward((ret, list) =>
                    {
                        if (ret)
                        {
                            //服务器 获取奖励
                            UIInfo.ShowRewardItemInfoList = list;
                            // GetItem reads its list and title from UIInfo; closing it triggers
                            // OnBack, which can advance to the next stage.
                            UIInfo.GetItemDialogTitle = "恭喜获得";
                            DialogRootController.instance.ShowDialog(DialogType.GetItem, false);
                        }
                    });
                });

            }
            else if (info.State == GameClient.ConquestState.UnPass)
            {
                DialogRootController.instance.ShowTipDialog("通关当前关卡即可获得丰厚奖励");
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("该关卡奖励已领取");
            }
        }
    }
}
