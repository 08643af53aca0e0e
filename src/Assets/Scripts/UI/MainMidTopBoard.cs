/*
 * Keeps the top-middle board's widgets packed into their starting slots and runs a one-shot
 * callback when the UI returns to the main menu with no dialog open. Awake records each widget's
 * starting position, sets the invite entry by the reward-code unlock, and subscribes to back
 * navigation; UpdateInfo later hands out those slots in order.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
	public class MainMidTopBoard : MonoBehaviour
	{
		public static MainMidTopBoard ins;

		public UIWidget[] gameObjectPos;

		public GameObject goInvite;
		
		private List<Vector3> posCtrl;
		public MainMidTopBoard()
		{	
			posCtrl=new List<Vector3>();		
		}
		
		private void Awake()
		{
			ins = this;		
			MainNGUIController.Instance.OnBack += onBack;
			foreach(var one in gameObjectPos)
			{
				posCtrl.Add(one.transform.localPosition);
			}
			goInvite.SetActive(Client.System.GetRewardCodeFunc().Unlocked);
			LoginManager.Ins.ShowFloatView(true);
		}

		public void UpdateInfo()
		{
			int nowIndex = 0;
			foreach(var one in gameObjectPos)
			{
				if(!one.gameObject.activeSelf || one.alpha <= 0.1f)
					continue;
				// Hidden or near-transparent widgets are skipped, so the next visible one takes
				// their slot; for example, if the second of three is hidden, the third moves into
				// the second slot.
				one.transform.localPosition = posCtrl[nowIndex];
				nowIndex++;
			}
		}
		
		private void OnDestroy()
		{
			MainNGUIController.Instance.OnBack -= onBack;		
		}
		
		private void onBack(MainNGUIType last,MainNGUIType now)
		{
			      
			if(now.menu == MenuType.Main && now.dialog == DialogType.None)
			{                
				if(UIInfo.OnBackMain!=null)
				{
					UIInfo.OnBackMain();
					// Cleared after it runs, so the callback fires once.
					UIInfo.OnBackMain = null;
				}
			}
			
		}
	}
}
