/*
 * Draws one day of the sign-in calendar as a list entry: reward icon and amount, a VIP badge, a
 * background color chosen by the day's state, and a check mark for days already signed. A tap acts
 * by state, as the dialog's today button does. If this day's number equals the sign-in count while
 * isPlaySignin is raised, the entry moves its tween object onto the dialog's showPanel and plays
 * the alpha and scale tweens. OnFinish puts the object back.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class SignInItem : BaseListItem
    {
        public CommonItemIcon itemIcon;
        public UILabel labVipLevel;
        public UILabel labAmount;
        public UISprite sprBG;
        public Color32 normalColor;
        public Color32 todayColor;
        public Color32 vipColor;

        public GameObject goSelected;
        public GameObject goVip;
        public TweenAlpha tweAlpha;
        public TweenScale tweScale;

        SignInData data;
        /// <summary>
        /// Local position of the tween object under its first parent, recorded in Awake so OnFinish
        /// can restore it after reparenting.
        /// </summary>
        Vector3 initPos;

        void Awake()
        {
            initPos = tweAlpha.transform.localPosition;
        }

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);

            // Compares by reference. A new data object is drawn in full, while the same object
            // goes through RefreshData, which also ends in SetItemData.
            if (data != (SignInData)obj)
            {
                data = (SignInData)obj;
                SetItemData();
            }
            else
            {
                RefreshData();
            }
        }
        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        public override void RefreshData()
        {
            base.RefreshData();
            SetItemData();
        }

        void SetItemData()
        {
            itemIcon.SetItemIconData(data.Reward.Data);
            labAmount.text = "x" + data.Reward.Amount;
            if (data.VIP > 0)
            {
                labVipLevel.text = "V" + data.VIP.ToString();
                goVip.SetActive(true);
            }
            else
            {
                goVip.SetActive(false);
            }

            // Cleared first so that an entry redrawn in another state does not keep the check
            // mark. Only AlreadySignIn turns it on again.
            goSelected.SetActive(false);
            switch (data.GetState())
            {
                case SignInState.AlreadySignIn://已经签到、未签到状态
                    sprBG.color = normalColor;
                    goSelected.SetActive(true);
                    // Only the entry whose Day equals SignInCount plays the animation, for example
                    // day 5 when 5 sign-ins are counted. Lowering the flag before playing stops
                    // later redraws from replaying it.
                    if (data.Day == Client.SignIn.SignInCount && SignInDialog.instance.isPlaySignin)
                    { 
                        // The tween object is moved under the dialog's panel while the tweens
                        // play; OnFinish restores its parent and position.
                        tweAlpha.transform.SetParent(SignInDialog.instance.showPanel.transform);
                        SignInDialog.instance.isPlaySignin = false;
                        tweAlpha.ResetToBeginning();
                        tweAlpha.PlayForward();
                        tweScale.ResetToBeginning();
                        tweScale.PlayForward();
                    }
                    break;
                case SignInState.NeedVIP://当天物品需要VIP签到
                case SignInState.CanVipSignIn:
                    sprBG.color = vipColor;
                    break;
                case SignInState.CanSign://当天物品可签到状态
                    sprBG.color = todayColor;
                    break;
                case SignInState.NotToday://非当天物品信息
                    sprBG.color = normalColor;
                    break;
                default:
                    sprBG.color = normalColor;
                    break;
            }
        }

        void OnClick()
        {
            // Matches TodySiginButton in the dialog but uses this entry's data. SignIn takes no
            // day argument, so tapping any entry in state CanSign or CanVipSignIn sends the same
            // request.
            switch (data.GetState())
            {
                case SignInState.AlreadySignIn://已经签到、未签到状态
                    break;
                case SignInState.NeedVIP://当天物品需要VIP签到
                    DialogRootController.instance.ShowDialog(DialogType.Notice, "当日签到奖励已领取。\n升级到VIP" + data.VIP + "可领取双倍奖励，是否充值？",
                        () => 
                    {
                        DialogRootController.instance.CloseDialog();
                        UIInfo.IsShowVIPInfo = false;
                        DialogRootController.instance.ShowDialog(DialogType.Diamond, false);
                    }, null, 2, "确 定", "取 消");
                    break;
                case SignInState.CanSign://当天物品可签到状态
                case SignInState.CanVipSignIn:
                    Client.SignIn.SignIn((ret,normal,vip) => 
                    {
                        if (ret)
                        {
                            //收集数据
                            UIInfo.ShowSignInData = data;
                            UIInfo.ShowIsSignInNormal = normal;
                            UIInfo.ShowIsSignInVip = vip;
                            //显示奖励物品
                            DialogRootController.instance.ShowDialog(DialogType.SignInGet, false);
                            SignInDialog.instance.isPlaySignin = true;

                            //签到领取成功的通知
                            if (normal != null)
                                normal.OnUIGet();
                            if (vip != null)
                                vip.OnUIGet();
                        }
                    });
                    break;
                case SignInState.NotToday://非当天物品信息
                    UIInfo.ShowSignInData = data;
                    DialogRootController.instance.ShowDialog(DialogType.SignInItem, false);
                    break;
            }
        }

        public void OnFinish()
        {
            // Puts the tween object back under goSelected at its recorded position. The parent is
            // marked as changed so NGUI rebuilds the widget for its new parent.
            tweAlpha.transform.SetParent(goSelected.transform);
            tweAlpha.transform.localPosition = initPos;
            NGUITools.MarkParentAsChanged(tweAlpha.gameObject);
        }
    }
}
