/*
 * Renders one gift package as a list row. SetItemInfo fills the icon, name, price, purchase limit,
 * limit-type badge, sold-out state, discount and corner tag from the bound GiftPackage. Update
 * recomputes the remaining-time label every frame. The list binds a package through OnSetItemData,
 * and ShowPackageInfo hands the bound package to GiftBuyDialog.
 */
using System;
using System.Net.Sockets;
using UnityEngine;
using UI;
using GameClient;

namespace UI
{
	public class GiftPackageItem : BaseListItem
	{
        public CommonRedPoint redPoint;
        public UISprite sprIcon;
        public UISprite sprFrame;
        public UILabel txtPrice;
        public UILabel txtTip;
        public UILabel txtLimitTime;
        public UILabel txtName;
        public UILabel txtBuy;
        public UILabel txtDiscount;
        public UILabel txtRecommend;
        public UILabel txtLimitType;
        public UISprite imgCurrencyIcon;        
        public UISprite imgRecommend;
        public UISprite imgLimitType;
        public GameObject goSoldOut = null;
        public GameObject goLimitTime = null;
        public Color colorNormal;
        public Color colorHot;
        public Color colorTip;
        public Color colorType;

		GiftPackage info = null;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);

            // A new object is filled directly; the same object goes through RefreshData, which
            // also runs the base refresh before filling.
            if (info != (obj as GiftPackage))
            {
                info = obj as GiftPackage;
                SetItemInfo();
            }
            else
            {
                RefreshData();
            }
        }

        public override void RefreshData()
        {
            base.RefreshData();
            SetItemInfo();
        }

        private void Update()
        {
            SetLimitTime();
        }

        public void SetItemInfo()
        {
            redPoint.SetData(info.NotifyMark);
            sprIcon.atlas = UIData.GetUIAtlas(info.Icon.AtlasName);
            sprIcon.spriteName = info.Icon.SpriteName;
            
            // The frame is shown for any icon not drawn from the shared "UI Atlas".
            sprFrame.gameObject.SetActive(info.Icon.AtlasName != "UI Atlas");

            txtName.text = info.Name;
            imgCurrencyIcon.atlas = UIData.GetUIAtlas("UI Atlas");
            imgCurrencyIcon.spriteName = UIData.GetIconName(info.Currency.Data.ItemType);
            // Free and real-money packages show the text price label, while in-game-currency
            // packages show the numeric price next to the currency icon.
            txtBuy.gameObject.SetActive(info.IsFree || info.IsRMB);
            float priceConvert = 1f;
            float.TryParse(Client.Config.GetValue("PriceConvert", "1"), out priceConvert);
            // The display text is looked up under a key built from the converted integer price,
            // falling back to that price plus PriceUnit; e.g. Amount 6 with PriceConvert 1 looks
            // up Order_Price_6 and defaults to "6元".
            txtBuy.text = info.IsFree ? "免费" : Client.Config.GetValue("Order_Price_" + (int)((int)info.Currency.Amount * priceConvert), ((int)info.Currency.Amount * priceConvert).ToString() + Client.Config.GetValue("PriceUnit", "元"));
            txtPrice.gameObject.SetActive(!info.IsFree && !info.IsRMB);
            txtPrice.text = info.Currency.Amount.ToString();
            SetLimitTime();
            if (info.IsNotLimited)
            {
                txtTip.text = String.IsNullOrEmpty(info.Desc) ? String.Empty : info.Desc ;
            }
            else
            {
                txtTip.text = "限购" + info.HasBuyTimes + "/" + info.TotalBuyTimes;
            }
            // The limit badge is hidden for unlimited packages, and the default case below also
            // hides it for any limit type other than Daily or Server.
            txtLimitType.transform.parent.gameObject.SetActive(!info.IsNotLimited);
            switch (info.LimitType)
            {
                case GiftPackageLimitType.Daily:
                    txtLimitType.text = "每日限购";
                    txtLimitType.effectColor = colorType;
                    imgLimitType.spriteName = "Frame_BG_Title_Blue";
                    break;
                case GiftPackageLimitType.Server:
                    txtLimitType.text = "全服限购";
                    txtLimitType.effectColor = colorHot;
                    imgLimitType.spriteName = "Frame_BG_Title_Red";
                    break;
                default:
                    txtLimitType.transform.parent.gameObject.SetActive(false);
                    break;
            }
            txtTip.color = colorTip;
            goSoldOut.SetActive(info.IsSoldOut);
            // A sold-out daily package replaces the purchase-count tip with a buy-again-tomorrow
            // message shown in white.
            if (info.IsSoldOut && info.LimitType == GiftPackageLimitType.Daily)
            {
                txtTip.text = "明日可再次购买";
                txtTip.color = Color.white;
            }
            // The discount text is always written, but its container shows only for a positive
            // discount.
            txtDiscount.transform.parent.gameObject.SetActive(info.Discount > 0);
            txtDiscount.text = CommonUtil.GetChineseNum(info.Discount) + "折";
            // The default case is listed first but catches every status except HotSale; it shows
            // the VIP tag only when NeedVip is positive.
            switch(info.Status)
            {
                default:
                    txtRecommend.gameObject.SetActive(info.NeedVip > 0);
                    txtRecommend.text = "V" + info.NeedVip + "尊享";
                    imgRecommend.spriteName = "Icon_UI_Corner_UpperRight_Blue";
                    txtRecommend.effectColor = colorType;
                    break;
                case GiftPackageStatus.HotSale:
                    txtRecommend.gameObject.SetActive(true);
                    txtRecommend.text = "热销";
                    imgRecommend.spriteName = "Icon_UI_Corner_UpperRight_Red";
                    txtRecommend.effectColor = colorNormal;
                    break;
            }
		}

        public void ShowPackageInfo()
        {
            GiftBuyDialog.Show(info);
        }

        /// <summary>
        /// Units step down from days to hours to minutes to seconds, and each branch needs strictly
        /// more than one unit. For example, exactly 24 hours left fails TotalDays &gt; 1 and shows
        /// "24小时". With no time left, no branch matches and the label keeps its previous text.
        /// </summary>
        private void SetLimitTime()
        {
            if(info.IsForever)
            {
                goLimitTime.SetActive(false);
            }
            else
            { 
                if (info.LeftTime().TotalDays > 1)
                {
                    txtLimitTime.text = info.LeftTime().TotalDays.ToString("####") + "天";
                }
                else if (info.LeftTime().TotalHours > 1)
                {
                    txtLimitTime.text = info.LeftTime().TotalHours.ToString("####") + "小时";
                }
                else if (info.LeftTime().TotalMinutes > 1)
                {
                    txtLimitTime.text = info.LeftTime().TotalMinutes.ToString("####") + "分钟";
                }
                else if (info.LeftTime().TotalMinutes > 0)
                {
                    txtLimitTime.text = info.LeftTime().TotalSeconds.ToString("####") + "秒";
                }
                goLimitTime.SetActive(true);
            }
        }
	}
}
