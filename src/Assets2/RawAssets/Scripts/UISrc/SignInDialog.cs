/*
 * Shows the monthly sign-in calendar. OnEnable fills the title, the running sign-in count, a
 * scroll list with one entry per day and the panel for today's reward, then subscribes to back
 * navigation. After a successful sign-in, the reward dialog opens and isPlaySignin is raised.
 * Going back from that dialog to this one fetches the sign-in data again and redraws, and a list
 * item can then use the flag to play its animation. The static instance is set in Awake so list
 * items can reach that flag and showPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace UI
{
    public class SignInDialog : MonoBehaviour
    {
        static public SignInDialog instance;

        public AdvenceListContent scrollContent;
        public UILabel labTitle;
        public UILabel labListTitle;
        public UIPanel showPanel;
        /// <summary>
        /// Raised after a successful sign-in and lowered by the list item that plays the sign-in
        /// animation, so the animation runs once per sign-in.
        /// </summary>
        public bool isPlaySignin = false;

        public CommonItemIcon todyIcon;
        public UILabel labVipLevel;
        public UILabel labName;
        public CommonButton butTodySigin;

        SignInData todyData;

        /// <summary>
        /// Decides whether SetSignInList builds the list from scratch or only refreshes the
        /// existing entries. It is reset in every OnEnable because OnDisable clears the list data.
        /// </summary>
        bool inited = false;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            inited = false;
            SetSignInList();
            MainNGUIController.Instance.OnBack += UpDateSignInData;
        }

        void OnDisable()
        {
            scrollContent.ClearData();
            MainNGUIController.Instance.OnBack -= UpDateSignInData;
        }

        public void UpDateSignInData(MainNGUIType last, MainNGUIType now)
        {
            //当回到当月签到界面的时候更新状态
            if (now.dialog == DialogType.SignIn && last.dialog == DialogType.SignInGet)
            {
                Client.SignIn.RefreshSignIn((ret) =>
                {
                    if (ret)
                    {
                        SetSignInList();
                    }
                });
            }
        }

        void SetSignInList()
        {
            SortedList<int, SignInData> signInDic = Client.SignIn.SignInList;
            //没有签到数据
            if (signInDic == null)
            {
                Debug.LogError("******当月签到无数据！******");
                return;
            }
            //显示月份
            labTitle.text = Client.SignIn.Month + "月签到奖励";
            //显示累积签到次数
            labListTitle.text = "本月已累计签到 " + UIData.ColorText(Client.SignIn.SignInCount.ToString(), "[f50602]") + " 次";

            #region 每日物品显示
            // The first fill copies the days by key from 1 to Count, so the sorted list must hold
            // exactly the keys 1 through Count. For example, keys 1, 2, 4 with Count 3 make
            // signInDic[3] throw. Later calls keep the existing items and only let them redraw.
            if (!inited)
            {
                inited = true;
                List<object> list = new List<object>();
                for (int i = 1; i <= signInDic.Count; i++)
                {
                    list.Add(signInDic[i]);
                }
                scrollContent.setData(list);
            }
            else
            {
                scrollContent.RefreshItemData();
            }
            #endregion
            #region 当日物品显示
            //获取当日物品信息
            todyData = Client.SignIn.TodaySignInData;

            todyIcon.SetItemIconData(todyData.Reward.Data,(int)todyData.Reward.Amount,"x");
            //显示当日物品名称
            labName.text = todyData.Reward.Data.Name;
            //显示当日物品VIP双倍信息
            if (todyData.VIP > 0)
            {
                labVipLevel.text = UIData.ColorText("VIP" + (todyData.VIP), "[f50602]") + "签到奖励翻倍";
            }
            else
            { 
                labVipLevel.text = string.Empty;
            }
            butTodySigin.IsEnable = todyData.CanSignIn;
            #endregion
        }
        /// <summary>
        /// 签到按钮
        /// </summary>
        public void TodySiginButton()
        {
            // Handles today's entry the same way a tap on a list item does: nothing for a day
            // already signed, an offer to top up for a doubled reward that needs VIP, a sign-in
            // request for a signable day, and the item details otherwise.
            switch (todyData.GetState())
            {
                case SignInState.AlreadySignIn://已经签到
                    break;
                case SignInState.NeedVIP://两倍奖励
                    DialogRootController.instance.ShowDialog(DialogType.Notice, "当日签到奖励已领取。\n升级到VIP" + todyData.VIP + "可领取双倍奖励，是否充值？",
                        () => 
                    {
                        DialogRootController.instance.CloseDialog();
                        UIInfo.IsShowVIPInfo = false;
                        DialogRootController.instance.ShowDialog(DialogType.Diamond, false);
                    }, null, 2, "确 定", "取 消");
                    break;
                case SignInState.CanSign://正常签到
                case SignInState.CanVipSignIn://双倍签到
                    Client.SignIn.SignIn((ret,normal,vip) =>
                    {
                        if (ret)
                        {
                            //收集数据
                            UIInfo.ShowSignInData = todyData;
                            UIInfo.ShowIsSignInNormal = normal;
                            UIInfo.ShowIsSignInVip = vip;
                            DialogRootController.instance.ShowDialog(DialogType.SignInGet, false);
                            instance.isPlaySignin = true;

                            //签到领取成功的通知
                            if (normal != null) 
                                normal.OnUIGet();
                            if (vip != null)
                                vip.OnUIGet();
                        }
                    });
                    break;
                case SignInState.NotToday://非当日物品信息
                    UIInfo.ShowSignInData = todyData;
                    DialogRootController.instance.ShowDialog(DialogType.SignInItem, false);
                    break;

            }
        }
        /// <summary>
        /// 当日物品信息按钮
        /// </summary>
        public void ShowTodyRewardInfoButton()
        {
            UIInfo.ShowSignInData = todyData;
            DialogRootController.instance.ShowDialog(DialogType.SignInItem, false);
        }
    }
}
