/*
 * Fills the turntable activity dialog from Client.Turntable.ActivityInfo each time it is enabled.
 * It shows the time left, title, rules, remaining purchases, the cost of the next purchase and the
 * rewards that can be won. A static instance lets other code reach the dialog and is cleared on
 * destroy. SetInfo and SetNowCurrency are public and can be called again to redraw the dialog in
 * place.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace UI
{
    public class TurntableDialog : MonoBehaviour
    {
        public static TurntableDialog instance;

        #region UI控件
        public UISprite sprMyCurrency;
        public UISprite sprCostCurrency;
        public UILabel labMyCurrencyAmount;
        public UILabel labCostCurrencyAmount;
        public UILabel labRMB;
        public UILabel labActivityTime;
        public UILabel labRemainTimes;
        public UILabel labTitle;
        public UILabel labRule;
        public CommonItemIcon[] GetItems;
        #endregion

        #region 数据值
        public static bool CanBeClicked = true;
        private TurntableActivityInfo Activity;
        #endregion  

        #region 界面表现
        private void Awake()
        {
            instance =this;
        }

        private void OnEnable()
        {
            SetInfo();
        }

        private void OnDestroy()
        {
            instance = null;
        }
        #endregion

        #region 数据处理
        public void SetInfo()
        {
            Activity = Client.Turntable.ActivityInfo;
            // With no activity, nothing is written and the labels keep their previous text.
            if (Activity != null)
            {
                labActivityTime.text = Activity == null ? "剩余时间：活动未开启" : Activity.GetTimeDesc();
                SetNowCurrency(Activity.NowBuyInfo);
                SetGetItems(Activity.CanGetItems);
                // Shown as remaining over maximum: for example, 3 and 10 give "3/10".
                labRemainTimes.text = Activity.RemainBuyTimes + "/" + Activity.NowMaxBuyTimes;
                labTitle.text = Activity.Title;
                labRule.text = Activity.Detail;
            }
        }

        public void SetNowCurrency(ItemInfo NowCurrency)
        {
            sprMyCurrency.atlas = sprCostCurrency.atlas = UIData.GetUIAtlas("UI Atlas");
            // A cash-priced purchase shows the gem balance and a price label instead of a cost
            // icon and amount.
            if (NowCurrency.Data.ItemType == ItemType.RMB)
            {
                sprMyCurrency.spriteName = UIData.GetIconName(ItemType.Gem);
                sprCostCurrency.gameObject.SetActive(false);
                labMyCurrencyAmount.text = Client.Me.Gem.Amount.ToString();

                float priceConvert = 1;
                // If the config text does not parse, TryParse sets priceConvert to 0, not to its
                // initial 1.
                float.TryParse(Client.Config.GetValue("PriceConvert", "1"), out priceConvert);
                // The amount is truncated to int and scaled, and the product is truncated again to
                // build the key. For example, amount 6 with PriceConvert 1.5 looks up
                // Order_Price_9 and falls back to "9" followed by PriceUnit.
                labRMB.text = Client.Config.GetValue("Order_Price_" + (int)((int)NowCurrency.Amount * priceConvert), (int)NowCurrency.Amount * priceConvert + Client.Config.GetValue("PriceUnit", "元"));
                labRMB.gameObject.SetActive(true);
            }

            else
            {
                // Other currencies use one icon for both balance and cost. The balance comes from
                // NowCurrency.Data.NowAmount and the cost is shown as "x" followed by Amount.
                sprMyCurrency.spriteName = sprCostCurrency.spriteName = UIData.GetIconName(NowCurrency.Data.ItemType);
                sprCostCurrency.gameObject.SetActive(true);
                labMyCurrencyAmount.text = NowCurrency.Data.NowAmount.ToString();
                labCostCurrencyAmount.text = "x" + NowCurrency.Amount;
                labRMB.gameObject.SetActive(false);
            }
        }

        private void SetGetItems(Dictionary<int, ItemInfo> CanGetItems)
        {
            // CanGetItems is indexed by slot position, so every index from 0 to GetItems.Length -
            // 1 must be a key, or the lookup throws KeyNotFoundException. Keys beyond the slot
            // count are ignored.
            for (int i = 0; i < GetItems.Length; i++)
            {
                GetItems[i].SetItemIconData(CanGetItems[i].Data, CanGetItems[i].Amount);
            }
        }
        #endregion
    }
}
