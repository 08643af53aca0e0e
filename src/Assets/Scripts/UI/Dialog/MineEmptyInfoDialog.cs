/*
 * Shows a mine's details and runs the checks that must pass before an occupation fight can start.
 * On enable and on back navigation the dialog reads Client.Mine.CurrentMine, so whoever opens it
 * must set CurrentMine first. BtnOccupy checks these in order: map data, the player's level range,
 * the mine's own state, the remaining occupy count, and any mine the player already holds. Only
 * when all of them pass does it mark the mine for occupation and open the fight-prepare menu.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class MineEmptyInfoDialog : MonoBehaviour
    {
        public MineData mineData;
        public CommonButton btnLeft;

        protected GameClient.MineInfo info;

        void Start()
        {
            // Added in Start and removed in OnDestroy, so the controller keeps no handler pointing
            // at a destroyed dialog.
            MainNGUIController.Instance.OnBack += this.ResumeUI;
        }
        void OnDestroy()
        {
            if (MainNGUIController.Instance.OnBack != null)
            {
                MainNGUIController.Instance.OnBack -= this.ResumeUI;
            }
        }

        void OnEnable()
        {
            SetData(Client.Mine.CurrentMine);
        }

        public void ResumeUI(MainNGUIType last, MainNGUIType now)
        {
            // Ignores back navigation that lands anywhere other than one of the two mine info
            // dialogs.
            if (now.dialog != DialogType.MineInfo && now.dialog != DialogType.MineEmptyInfo)
            {
                return;
            }

            SetData(Client.Mine.CurrentMine);
        }


        /// <summary>
        /// Virtual, so a derived dialog can show more; this base keeps info for BtnOccupy and fills
        /// only the shared mine panel.
        /// </summary>
        protected virtual void SetData(GameClient.MineInfo info)
        {
            this.info = info;
            mineData.SetData(info.Data);
        }
        public void BtnOccupy()
        {
            MineMapData mineMapData = null;
            // TryGetValue leaves mineMapData null for an unknown ID, and the next check reports
            // that.
            Client.Mine.MineMapDatas.TryGetValue(info.ID, out mineMapData);
            if (mineMapData == null)
            {
                Debug.LogError("MineMapData 数据错误");
                return;
            }

            int reqlevelMin = Client.Mine.GetRequireLevelMin(mineMapData.Page0);
            int reqlevelMax = Client.Mine.GetRequireLevelMax(mineMapData.Page0);
            int meLevel = (int)Client.Me.Level.Level;
            // A -1 from either lookup counts as no allowed range; the tip then names the page that
            // matches the player's level.
            if (reqlevelMin == -1 || reqlevelMax == -1 || meLevel < reqlevelMin || meLevel > reqlevelMax)
            {
                int page = Client.Mine.GetRequireMinePage(meLevel);
                DialogRootController.instance.ShowTipDialog("当前等级无法进入该矿洞， 请选择" + CommonUtil.GetChineseNum(page) + "级矿场或者黑市矿场");
                return;
            }

            if (info.IsMyMine || info.IsLocked || info.InSafeTime)
            {
                // Only IsLocked chooses the first message; every other case that reaches this
                // branch shows the second.
                string str = info.IsLocked ? "该玩家正在被攻打" : "该玩家在保护期";
                DialogRootController.instance.ShowTipDialog(str);
                return;
            }

            // With no occupations left, the player is offered the VIP screen instead.
            if (Client.Mine.RemainOccupyTimes <= 0)
            {
                DialogRootController.instance.ShowDialog(DialogType.Notice, "今日占领次数已用完，是否查看VIP？", () => {
                    DialogRootController.instance.CloseDialog();
                    UIInfo.ShowVIPInfo(0);
                }, null);
                return;
            }

            if (Client.Mine.MyMine != null)
            {
                // If the held mine has expired, its reward is collected first; the fight starts
                // only after the player confirms the result notice.
                if (Client.Mine.MyMine.IsOutDate)
                {
                    Client.Mine.GetOccupyReward((b, getCount, robCount, lossCount) =>
                    {
                        if (b)
                        {
                            string str;
                            if (robCount > 0)
                            {
                                str = "成功收取 " + UIData.StrColorBrightGreen + getCount + UIData.StrColorEnd + " 个魔晶石，被抢夺 "
                                    + UIData.StrColorLightRed + robCount + UIData.StrColorEnd + " 次，损失 " + UIData.StrColorLightRed + lossCount + UIData.StrColorEnd + " 个魔晶石";
                            }
                            else
                            {
                                str = "成功收取 " + UIData.StrColorOrange + getCount + UIData.StrColorEnd + " 个魔晶石";
                            }                            

                            DialogRootController.instance.ShowDialog(DialogType.Notice, str, () =>
                            {
                                info.OperationType = MineOperationType.Occupy;
                                UIInfo.FightClass = FightPrepareClass.Mine;
                                MenuRootController.instance.ShowMenu(MenuType.FightPrepare);
                            }, null, 1);
                        }
                    });
                }
                else
                {
                    // The current mine must be abandoned, after confirmation, before another can
                    // be taken; if the abandon fails, the player stays on this dialog.
                    DialogRootController.instance.ShowDialog(DialogType.Notice, "将丢弃现有的矿场并领取收益，是否继续？", () =>
                    {
                        Client.Mine.MyMine.Abandon((b) =>
                        {
                            if (b)
                            {
                                info.OperationType = MineOperationType.Occupy;
                                UIInfo.FightClass = FightPrepareClass.Mine;
                                MenuRootController.instance.ShowMenu(MenuType.FightPrepare);
                            }
                        });
                    }, null);
                }
            }
            else
            {
                // Each successful path ends with the same three steps: flag the target for
                // occupation, mark the fight as a mine fight, and open fight preparation.
                info.OperationType = MineOperationType.Occupy;
                UIInfo.FightClass = FightPrepareClass.Mine;
                MenuRootController.instance.ShowMenu(MenuType.FightPrepare);
            }          
        }
    }

}
