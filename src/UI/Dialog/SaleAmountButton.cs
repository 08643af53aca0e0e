/*
 * Forwards clicks and press-and-hold on a quantity button to SellDialog.instance, which clamps and
 * shows the resulting amount.
 */
using UnityEngine;

namespace UI
{
	public class SellAmountButton : MonoBehaviour {
		
		public int changeAmount = 0;
		public bool isMax = false;
		
		//每秒变化次数
		private float changeSpeed = 10f;
		
		void OnClick()
		{
			SellDialog.instance.ChangeSellAmount(changeAmount, isMax);
		}
		
		void OnPress(bool isButtonDown)
		{
			// Max buttons don't repeat, because one jump to the full amount is enough.
			if (!isMax)
			{
				if(isButtonDown)
				{
					//持续摁下，当前菜单数量调用
					InvokeRepeating("ChangeSellAmount", 0.5f, 1/changeSpeed);
				}
				else
				{
					CancelInvoke("ChangeSellAmount");
				}				
			}
		}
		
		void ChangeSellAmount()
		{
			SellDialog.instance.ChangeSellAmount(changeAmount, isMax);
		}
	}
	
}
