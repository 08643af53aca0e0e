/*
 * Shows the item from UIInfo.ShowItemInfo each time it is enabled and keeps the chosen sell amount
 * and total price in sync. It registers itself as the static instance in Awake, and the amount and
 * confirm buttons reach it through that.
 */
using UnityEngine;

namespace UI
{
	public class SellDialog : MonoBehaviour 
	{
		public static SellDialog instance;
		public CommonItemIcon itemIcon;
		public UILabel labName;
		public Color32 amountColor = new Color32(0, 200, 0, 255);
		public UILabel labNowAmount;
		public UILabel labUnitPrice;
		public UILabel labTotalPrice;
		public UILabel labSellAmount;
		public UILabel labMaxAmount;

		private GameClient.ItemData data;
		private int sellAmount = 1;
		
		private string[] strSellTip = new string[]
		{
			"出售成功",
			"出售失败",
		};
	
		void Awake()
		{
			instance = this;
		}
	
		void OnEnable()
		{
			SetData(UIInfo.ShowItemInfo.Data);	
		}

		void SetData(GameClient.ItemData _data)
		{
			data = _data;
			// Each opening starts again at one item, so the total price label first equals the
			// unit price.
			sellAmount = 1;
			
			itemIcon.SetItemIconData(data, null, string.Empty);
            labName.text = data.Name;
            labNowAmount.text = UIData.StrColorDarkRed + "拥有 " + 
				UIData.ColorText(data.NowAmount.ToString(), amountColor) + " 件";
			labUnitPrice.text = data.SellingPrice.ToString();
            labTotalPrice.text = data.SellingPrice.ToString();
			labSellAmount.text = sellAmount.ToString();
			labMaxAmount.text = data.NowAmount.ToString();
		}

		public void ChangeSellAmount(int _amount, bool _isMax = false)
		{
			if(!_isMax)
				sellAmount = Mathf.Clamp(sellAmount + _amount, 1, data.NowAmount);
			else
				sellAmount = data.NowAmount;
			labSellAmount.text = sellAmount.ToString();
			// The price is cast to int before it is multiplied, e.g. 4 × 25 = 100.
			labTotalPrice.text = (sellAmount * (int)data.SellingPrice).ToString();
		}
	
		public void SellButton()
		{
			if (!data.CanSell)
			{
				DialogRootController.instance.ShowTipDialog("该物品不可出售");
				return;
			}
			
			// The result comes back in a callback: success plays the sale sound, refreshes the
			// package board and closes the dialog; failure only shows the failure tip.
			data.MyInfo.Sell(sellAmount, (ret)=> 
			{
				if(ret){
					AudioController.Instance.SetAudio(AudioName.Audio_Sale_Buy, false, AudioState.Play);
					DialogRootController.instance.ShowTipDialog(strSellTip[0]);
					PackageBoard.instance.UpdatePackage();
					DialogRootController.instance.CloseDialog();
				}
				else
				{
					DialogRootController.instance.ShowTipDialog(strSellTip[1]);
				}
			
			});
		}
	
	}
	
}
