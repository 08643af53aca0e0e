/*
 * Runs the social panel with three tabs: praise, share and invite. Each tab has a toggle and a red
 * dot, and Awake binds each red dot to that section's notify mark. Show first asks for the social
 * state and opens the dialog only if that call reports success. Each tab method records the
 * current tab in nowType. BtnLike uses nowType to either like or open the share dialog, while the
 * invite tab swaps in its own page.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class SocialDialog : MonoBehaviour
    {
        public static SocialDialog instance = null;

        public CommonRedPoint redLike;
        public CommonRedPoint redShare;
        public CommonRedPoint redInvite;

        public UIToggle togLike;
        public UIToggle togShare;
        public UIToggle togInvite;

        public UILabel labTitle;
        public UILabel labRewardTip;
        public UILabel labButtonText;

        public GameObject goPraiseShare;
        public GameObject goInvite;

        public SocialInvitePage InvitePage;

        /// <summary>
        /// The selected tab. Each Show method returns at once if its tab is already selected.
        /// </summary>
        SocialType nowType;

        void Awake()
        {
            instance = this;
            redLike.SetData(Client.Social.LikeInfo.NotifyMark);
            redShare.SetData(Client.Social.ShareInfo.NotifyMark);
            redInvite.SetData(Client.Social.InviteInfo.NotifyMark);
        }

        void OnDestroy()
        {
            instance = null;
        }

        public static void Show()
        {
            Client.Social.GetState((ret) =>
            {
                if (ret)
                {
                    DialogRootController.instance.ShowDialog(DialogType.Social, false);
                }
            });
        }

        void OnEnable()
        {
            labTitle.text = Client.Social.GetFunc().DisplayName;
            ShowPraise();
        }

        public void BtnLike()
        {
            // There is no branch for Invite, so the button does nothing while that tab is shown.
            if (nowType == SocialType.Praise)
                Client.Social.LikeInfo.GoLike();
            else if (nowType == SocialType.Share)
                DialogRootController.instance.ShowDialog(DialogType.SocialShare, false);
        }

        public void ShowPraise()
        {
            if (nowType == SocialType.Praise)
                return;

            nowType = SocialType.Praise;
            togLike.Set(true);
            togShare.Set(false);
            togInvite.Set(false);
            goPraiseShare.SetActive(true);
            goInvite.SetActive(false);

            // IsLike switches the button and tip between visiting the page after a like and liking
            // it for a promised reward.
            labButtonText.text = Client.Social.LikeInfo.IsLike ? "访问" : "点赞";
            labRewardTip.text = Client.Social.LikeInfo.IsLike ? "奖励已发送" : "点赞粉丝主页将会获得奖励";
        }

        public void ShowShare()
        {
            if (nowType == SocialType.Share)
                return;

            nowType = SocialType.Share;
            togShare.Set(true);
            togLike.Set(false);
            togInvite.Set(false);
            // Praise and share use the same page, goPraiseShare; only the button and tip texts
            // differ.
            goPraiseShare.SetActive(true);
            goInvite.SetActive(false);

            labButtonText.text = "分享";
            labRewardTip.text = "每日首次分享成功可获得奖励，通过邮件发送";
        }

        public void ShowInvite()
        {
            if (nowType == SocialType.Invite)
                return;

            nowType = SocialType.Invite;
            togInvite.Set(true);
            togLike.Set(false);
            togShare.Set(false);
            goPraiseShare.SetActive(false);
            goInvite.SetActive(true);

            InvitePage.SetData(Client.Social.InviteInfo);
        }
    }
}
