/*
 * Drives the mine board: the player's own mine summary, the daily attack and occupy counts, and
 * the slots for mines on the current map page. The static NowPage0 and NowPage1 hold the page
 * indices used to reload the board. OnDestroy resets them to -1, and IsInit returns true while
 * either one is -1. Update refreshes timers, resource counts and the collect button every frame,
 * and SetData redraws the page from a list of mine infos. ResumeUI reloads the page whenever the
 * player backs out of a mine info dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// Serializable so the inspector can bind its widgets; the board, the slot component and the
    /// empty-mine dialog all use it.
    /// </summary>
    [Serializable]
    public class MineData
    {
        public UISprite imgIcon;
        public UILabel txtLevel;
        public UILabel txtOutput;

        public void SetData(GameClient.MineData data)
        {
            imgIcon.spriteName = data.Icon.SpriteName;
            txtLevel.text = data.Name;
            if (txtOutput != null)
            {
                // The cast applies to OutPut before the multiplication, so an output of 2.7
                // displays as 120 per hour; this label is optional.
                txtOutput.text = (int)data.OutPut * 60 + " /小时";
            }
        }
    }

    public class MineBoard : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy.
        /// </summary>
        public static MineBoard instance;

        //0,1表示第几张矿图
        public static int NowPage0 = -1;
        public static int NowPage1 = -1;

        public static bool IsInit
        {
            get
            {
                return NowPage0 == -1 || NowPage1 == -1;
            }
        }

        public UILabel txtTitle;

        public MineData myMine;
        public UILabel txtNowResource;
        public UILabel txtAllResource;
        public UILabel txtSafeTime;
        public UILabel txtOwnTime;
        public UILabel txtLoss;

        public UILabel txtRemainAttackTimes;
        public UILabel txtRemainOccupyTimes;

        public CommonButton btnGetOccupyReward;

        /// <summary>
        /// Slot components for the page; SetData fills at most this many of them.
        /// </summary>
        public List<MineInfo> MineInfos = new List<MineInfo>(5);

        public UILabel mineName;
        void Awake()
        {
            instance = this;
        }
        void Start()
        {
            MainNGUIController.Instance.OnBack += this.ResumeUI;
        }

        void OnDestroy()
        {
            instance = null;
            NowPage0 = NowPage1 = -1;
            if (MainNGUIController.Instance.OnBack != null)
            {
                MainNGUIController.Instance.OnBack -= this.ResumeUI;
            }
        }

        /// <summary>
        /// Runs every frame, so timers, resource counts and the button state update without any
        /// explicit refresh call.
        /// </summary>
        void Update()
        {
            UpdateTimeText();
            UpdateResouce();

            UpdateButton();
        }
        public void SetData(List<GameClient.MineInfo> infos)
        {
            SetMyInfo();

            txtTitle.text = Client.Mine.GetFunc().DisplayName;
            mineName.text = "第" + CommonUtil.GetChineseNum(NowPage1) + "矿区";
            // A slot with no matching non-null entry keeps whatever it showed before.
            for (int i = 0; i < MineInfos.Count; i++)
            {
                if (infos.Count > i && infos[i] != null)
                {
                    MineInfos[i].SetData(infos[i]);
                }
            }
        }

        public void ResumeUI(MainNGUIType last, MainNGUIType now)
        {
            if (now.menu != MenuType.Mine)
            {
                return;
            }

            // Coming back from either mine info dialog refetches the current page through
            // InitInfo, and the board is redrawn only if that succeeds.
            if (last.dialog == DialogType.MineInfo || last.dialog == DialogType.MineEmptyInfo)
            {
                Client.Mine.InitInfo(NowPage0, NowPage1, (b, a) => 
                {
                    if (b)
                    {
                        SetData(a);
                    }
                });
            }

            if (last.menu == MenuType.FightPrepare)
            {
                if (now.dialogArray.Length != 0)  //这种情况需要反复打开矿区详细信息
                {
                    DialogRootController.instance.CloseAllDialog();
                }
            }
        }



        public void SetMyInfo()
        {
            if (Client.Mine.MyMine != null)
            {
                myMine.SetData(Client.Mine.MyMine.Data);
            }
            else
            {
                // With no held mine, only the level label is overwritten; the icon and output keep
                // their earlier values.
                myMine.txtLevel.text = "未占领任何矿场";
            }

            UpdateResouce();

            txtLoss.text = Client.Mine.MyMine != null ? Client.Mine.MyMine.ExpectNowLoss.ToString() : "无";

            txtRemainAttackTimes.text = Client.Mine.RemainAttackTimes + "/" + Client.Mine.DailyAttackTimes;
            txtRemainOccupyTimes.text = Client.Mine.RemainOccupyTimes + "/" + Client.Mine.DailyOccupyTimes;
        }

        public void UpdateButton()
        {
            // Enabled only when a mine is held and it has more than zero resource.
            btnGetOccupyReward.IsEnable = Client.Mine.MyMine != null && Client.Mine.MyMine.NowResourceCount > 0;
        }

        public void UpdateResouce()
        {
            // Shows 0 when no mine is held.
            txtNowResource.text = Client.Mine.MyMine != null ? Client.Mine.MyMine.NowResourceCount + "" : 0 + "";
            txtAllResource.text = "x" + Client.Me.MineCoin.Amount;
        }

        public void UpdateTimeText()
        {
            if (Client.Mine.MyMine != null)
            {
                txtSafeTime.text = Client.Mine.MyMine.RemainSafeTime > 0 ? CommonUtil.GetFullFormatTime(Client.Mine.MyMine.RemainSafeTime) : "已结束";
                txtOwnTime.text = CommonUtil.GetFullFormatTime(Client.Mine.MyMine.OwnTime);
            }
            else
            {
                txtSafeTime.text = txtOwnTime.text = "无";
            }
        }

        public void BtnShowMyMine()
        {
            if (Client.Mine.MyMine != null)
            {
                // An expired mine must be collected first; otherwise CurrentMine is set so the
                // info dialog's OnEnable loads this mine.
                if (Client.Mine.MyMine.EndTime < Client.System.NowTimeStamp)
                {
                    DialogRootController.instance.ShowTipDialog("请先收取资源");
                    return;
                }

                Client.Mine.CurrentMine = Client.Mine.MyMine;
                DialogRootController.instance.ShowDialog(DialogType.MineInfo);
            }
        }

        //显示占领和抢夺的历史记录
        public void BtnShowLog()
        {
            DialogRootController.instance.ShowDialog(DialogType.MineLog);
        }

        public void BtnGetOccupyReward()
        {
            if (Client.Mine.MyMine == null || Client.Mine.MyMine.NowResourceCount <= 0)
            {
                DialogRootController.instance.ShowTipDialog("当前无资源可收取");
                return;
            }

            Client.Mine.GetOccupyReward((b, getCount, robCount, lossCount) =>
            {
                if (b)
                {
                    if (robCount > 0)
                    {
                        DialogRootController.instance.ShowTipDialog("成功收取 " + UIData.StrColorBrightGreen + getCount + UIData.StrColorEnd + " 个魔晶石，被抢夺 "
                            + UIData.StrColorLightRed + robCount + UIData.StrColorEnd + " 次，损失 " + UIData.StrColorLightRed + lossCount + UIData.StrColorEnd + " 个魔晶石");
                    }
                    else
                    {
                        DialogRootController.instance.ShowTipDialog("成功收取 " + UIData.StrColorOrange + getCount + UIData.StrColorEnd + " 个魔晶石");
                    }

                    // If collecting left the player with no mine, the page is refetched and
                    // redrawn so the slots match.
                    if (Client.Mine.MyMine == null)
                    {
                        Client.Mine.InitInfo(NowPage0, NowPage1, (b1, list) =>
                        {
                            if (b1)
                            {
                                SetData(list);
                            }
                        });
                    }
                }
            });
        }

        public void BtnExchange()
        {
            // ShowShopType must be set before the store menu opens, so the store shows the mine
            // shop.
            UIInfo.ShowShopType = ShopType.Mine;
            MenuRootController.instance.ShowMenu(MenuType.NormalStore);
        }

        public void BtnShowRule()
        {
            DialogRootController.instance.ShowDialog(DialogType.MineRule);
        }

    }
}
