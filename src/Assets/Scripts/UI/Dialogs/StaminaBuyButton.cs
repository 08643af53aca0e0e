/*
 * Click handler for buying stamina: it checks the buy state and then either buys or explains why
 * it can't, with a no-gem tip, the next VIP level's info or a full-stamina tip.
 */
using GameClient;
using UnityEngine;

namespace UI
{
	public class StaminaBuyButton : MonoBehaviour 
	{
		void OnClick()
		{
			var state = Client.Me.Stamina.GetBuyState();
			switch (state)
			{
				case StaminaBuyState.CanBuy:
					Client.Me.Stamina.BuyStamina(ret =>
					{
					    // The dialog closes whatever the result, and on success a tip names the
					    // amount bought.
					    DialogRootController.instance.CloseDialog();
						if (ret)
						{
						    DialogRootController.instance.ShowTipDialog("成功购买" + Client.Me.Stamina.BuyStaAmount + "体力");
						}
					});
					break;
                case StaminaBuyState.NoGem:
                    {
                        UIInfo.ShowNoGemTip();
						break;
                    }
                case StaminaBuyState.NoRemainTimes:
                    {
                        UIInfo.ShowVIPInfo(Client.Me.VIPLevel.Level + 1);
                        break;
                    }
                case StaminaBuyState.ReachLimit:
			        {
			            DialogRootController.instance.ShowTipDialog("您的体力已到达上限了哦，先消耗掉一些吧");
			            return;
			        }
			}
		}
	}
}
