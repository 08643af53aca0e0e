/*
 * Dialog for buying a world boss buff. On enable it loads UIInfo.ShowWorldBossBuff, fills the
 * icon, name, owned count, skill description and story, and then shows the quantity and total
 * price. ChangeSellAmount moves the quantity between one and the buff's maximum, and BuyButton
 * checks affordability before sending the purchase. Disabling resets the quantity to one and
 * clears the shared buff reference.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class WorldBossBuyBuffDialog : MonoBehaviour
    {
        public static WorldBossBuyBuffDialog instance;

        /// <summary>
        /// 购买获得的物品Icon
        /// </summary>
        public UISprite sprCoinIcon;

        /// <summary>
        /// 物品名称
        /// </summary>
		public UILabel labName;

        /// <summary>
        /// 当前拥有数量
        /// </summary>
        public UILabel labNowAmount;

        /// <summary>
        /// buff说明
        /// </summary>
        public UILabel labDescription;

        /// <summary>
        /// 介绍
        /// </summary>
        public UILabel labStory;

        /// <summary>
        /// 购买数量
        /// </summary>
        public UILabel labBuyAmount;

        /// <summary>
        /// 需要钻石数量
        /// </summary>
        public UILabel labPrice;

        /// <summary>
        /// 当前拥有数量数字颜色
        /// </summary>
        public Color32 amountColor = new Color32(0, 200, 0, 255);

        public CommonItemIcon itemIcon;

        /// <summary>
        /// 购买数量
        /// </summary>
        private int buyAmount = 1;
        /// <summary>
        /// Buff being shown; SetData sets it from the shared UIInfo value.
        /// </summary>
        private BossBuff info;

        private void Awake()
        {
            instance = this;
        }

        private void OnEnable()
        {
            SetData(UIInfo.ShowWorldBossBuff);
        }

        private void OnDisable()
        {
            buyAmount = 1;
            // Clearing the shared value means the next opening shows nothing new unless a caller
            // sets it again first.
            UIInfo.ShowWorldBossBuff = null;
        }

        private void SetData(BossBuff _info)
        {
            if (_info == null)
            {
                Debug.Log("*****ShopItemInfo is null!*****");
                return;
            }
            info = _info;

			itemIcon.SetItemIconData(info, null);
			sprCoinIcon.spriteName = UIData.GetIconName(info.Currency.ItemType);
            labName.text = info.Name;
            labNowAmount.text = UIData.StrColorDarkRed + "拥有 " + UIData.ColorText(info.NowAmount.ToString(), amountColor) + " 件";
            labDescription.text = info.Skill.GetDescription();
            labStory.text = info.Story;

            RefreshBuyAmount();
        }

        /// <summary>
        /// 改变购买数量
        /// </summary>
        /// <param name="_amount"></param>
        public void ChangeSellAmount(int _amount)
        {
            // Owned count plus the selected amount plus the change may not exceed MaxAmount; e.g.
            // owned 2, selected 1, max 3: adding 1 gives 4, which is over 3, so the limit tip
            // shows.
            if (buyAmount + _amount + info.NowAmount > (int)info.MaxAmount)
            {
                DialogRootController.instance.ShowTipDialog("已达购买数量上限");
                return;
            }
            else if (buyAmount + _amount >= 1)
            {
                buyAmount += _amount;
                RefreshBuyAmount();
            }
        }


        /// <summary>
        /// 购买按钮点击响应事件
        /// </summary>
        public void BuyButton()
        {
            // Affordability is checked locally before the request; the callback closes the dialog
            // only on success, and a failed purchase leaves it open with no message.
            if (info.CanBuy(buyAmount))
            {
                info.Buy(buyAmount, (ret) =>
                {
                    //购买成功关掉对话框
                    if (ret)
                    {
                        DialogRootController.instance.CloseDialog();
                        DialogRootController.instance.ShowTipDialog("购买成功");
                    }
                });
            }
            else
            {
                //钻石不足，弹出购买钻石的对话框
                UIInfo.ShowNoGemTip();
            }
        }

        /// <summary>
        /// 刷新购买数量
        /// </summary>
        private void RefreshBuyAmount()
        {
            labBuyAmount.text = buyAmount.ToString();
            // Total price is quantity times unit cost, e.g. 3 × 20 = 60.
            labPrice.text = (buyAmount * info.CurrencyAmount).ToString();
            // The price turns red when the current quantity can't be bought and dark brown
            // otherwise; this runs on every quantity change.
            labPrice.color = info.CanBuy(buyAmount) ? new Color32(83, 60, 47, 255) : new Color32(180, 0, 0, 255);
        }
    }
}
