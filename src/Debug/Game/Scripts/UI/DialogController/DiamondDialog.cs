/*
 * Drives the recharge window. It switches between a VIP panel, a diamond (order list) panel and a
 * gift-package panel, and keeps a header with the player's VIP level and payment progress.
 * OnEnable picks the VIP or diamond panel from UIInfo.IsShowVIPInfo, and both of those refresh the
 * header through UpdateTopInfo. ShowPackage switches only after the gift list reports success.
 * Awake stores the component in a static field that DiamondItem reads for its scroll bounds and
 * for reopening the diamond panel, so the dialog must have awoken before those items run.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class DiamondDialog : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake; if several dialogs awake, the last one wins.
        /// </summary>
        public static DiamondDialog instance;

        #region DiamondDialog Members

        public DiamondInfoShow showDiamond;
        public UILabel labNowVIPLv;
        public UILabel labPastDiamond;
        public UILabel labMorePay;
        public UILabel labNextVIPLv;
        public UILabel labTitle;
        public UIProgressBar proPastDiamond;
        public GameObject goNextLevel;
        public GameObject goMaxLevel;
        public UIWidget widVIP;
        public UIWidget widDiamond;
        /// <summary>
        /// topPos and downPos mark the vertical band in which DiamondItem shows its halo effect;
        /// items above topPos or below downPos hide it.
        /// </summary>
        public Transform topPos;
        public Transform downPos;
        public GiftInfoShow giftShow;
        public GameObject goDiamond;
        public GameObject goPackage;
        public UIToggle togDiamond;
        public UIToggle togPackage;
        public UILabel labGemCount;
        public UILabel labGoldCount;

        List<GiftPackage> packageList;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            if (UIInfo.IsShowVIPInfo)
            {
                // Called by method name as a string with a 0.01 second delay, so renaming ShowVIP
                // silently breaks this path.
                Invoke("ShowVIP", 0.01f);
            }
            else
            {
                ShowDiamond();
            }
        }

        public void ShowVIP()
        {
            labTitle.text = "特权";
            widVIP.alpha = 1;
            widVIP.gameObject.SetActive(true);
            widDiamond.gameObject.SetActive(false);
            goDiamond.SetActive(true);
            goPackage.SetActive(false);
            // The diamond tab toggle is set in both the VIP and diamond views, so the package
            // toggle is on only after ShowPackage succeeds.
            togDiamond.Set(true);
            togPackage.Set(false);
            UpdateTopInfo();
        }

        public void ShowDiamond()
        {
            labTitle.text = "充值";
            widVIP.gameObject.SetActive(false);
            widDiamond.alpha = 1;
            widDiamond.gameObject.SetActive(true);
            goDiamond.SetActive(true);
            goPackage.SetActive(false);
            togDiamond.Set(true);
            togPackage.Set(false);
            UpdateTopInfo();

            // After the header is refreshed, DiamondInfoShow reloads the order list and the VIP
            // buff strip.
            showDiamond.UpdateListData();
        }

        public void ShowPackage()
        {
            // The panel switch and the gem and gold labels run only when the gift list callback
            // passes true; on false the current panel stays as it is.
            giftShow.UpdateListData(b =>
            {
                if (b)
                {
                    labTitle.text = "礼包";
                    goDiamond.SetActive(false);
                    goPackage.SetActive(true);
                    togDiamond.Set(false);
                    togPackage.Set(true);

                    labGemCount.text = Client.Me.Gem.Amount.ToString();
                    labGoldCount.text = Client.Me.Gold.Amount.ToString();
                }
            });
        }

        /// <summary>
        /// Refreshes the currency labels and the gift list without changing panels or toggles.
        /// </summary>
        public void RefreshPackageList()
        {
            labGemCount.text = Client.Me.Gem.Amount.ToString();
            labGoldCount.text = Client.Me.Gold.Amount.ToString();

            giftShow.RefreshListData();
        }

        /// <summary>
        /// At max level only the total paid amount and a full bar are shown. Otherwise it shows
        /// "paid/next", the remaining amount and the next level. For example, PaidGem 300 and
        /// NextLevelPaidGem 500 give "300/500", a remaining 200, and a bar value of 0.6.
        /// </summary>
        void UpdateTopInfo()
        {
            labNowVIPLv.text = Client.Me.VIPLevel.Level.ToString();

            if (Client.Me.VIPLevel.IsMaxLevel)
            {
                labPastDiamond.text = Client.Me.VIPLevel.PaidGem.ToString();
                proPastDiamond.value = 1;
            }
            else
            {
                labPastDiamond.text = Client.Me.VIPLevel.PaidGem.ToString() + "/" + Client.Me.VIPLevel.NextLevelPaidGem;
                labMorePay.text = "再充值 [c]" + UIData.StrColorOrange + (Client.Me.VIPLevel.NextLevelPaidGem - Client.Me.VIPLevel.PaidGem) + "[/c]";
                labNextVIPLv.text = (1 + Client.Me.VIPLevel.Level).ToString();
                // The cast forces floating-point division, so the bar fills in proportion to
                // payment instead of jumping from 0 to 1.
                proPastDiamond.value = (float)Client.Me.VIPLevel.PaidGem / Client.Me.VIPLevel.NextLevelPaidGem;
            }

            // The next-level and max-level groups are mutually exclusive and follow IsMaxLevel.
            goNextLevel.SetActive(!Client.Me.VIPLevel.IsMaxLevel);
            goMaxLevel.SetActive(Client.Me.VIPLevel.IsMaxLevel);
        }

        #endregion DiamondDialog Members
    }
}
