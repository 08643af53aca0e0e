/*
 * Shows the scan-code activity button only while that activity exists and the current time is
 * inside its show window, and refreshes MainMidTopBoard after each check. The check runs when the
 * button is enabled and again whenever navigation comes back to the main menu with no dialog open.
 */
using UnityEngine;

namespace UI
{
	public class ScanCodeButton : MonoBehaviour {

		public UISprite sprRedPoint;
		public UIWidget Widget;
		private bool IsStart;

		#region In Out Function

		void Awake()
		{
			// The subscription is made in Awake and removed in OnDestroy rather than on enable and
			// disable. SetData can deactivate this object, and OnBack must still reach it so that
			// it can turn itself back on.
			MainNGUIController.Instance.OnBack += OnBack;
		}

		void OnEnable()
		{
			SetData();
		}

		void OnDestroy()
		{
			MainNGUIController.Instance.OnBack -= OnBack;	
		}

		void SetData()
		{
			GameClient.ActivityInfo scanCodeInfo = GameClient.Client.Activity.GetActivityByType(GameClient.ActivityType.ScanCode);
			if(scanCodeInfo == null)
			{
				Widget.alpha = 0;
				IsStart = false;
				gameObject.SetActive(false);
				MainMidTopBoard.ins.UpdateInfo();
				return;
			}
			GameClient.TaskInfo activeTask = null;
			foreach (GameClient.TaskInfo t in scanCodeInfo.TaskList.Values)
			{
				if (t != null)
				{
					activeTask = t;
					break;
				}
			}
			long nowMsecond = GameClient.Client.System.NowTimeStamp;
			// Hidden before ShowTimeBegin or after ShowTimeEnd; a ShowTimeEnd of 0 leaves the
			// window with no end.
			if (nowMsecond < scanCodeInfo.ShowTimeBegin || (scanCodeInfo.ShowTimeEnd != 0 && nowMsecond > scanCodeInfo.ShowTimeEnd))
			{
				Widget.alpha = 0;
				IsStart = false;
				gameObject.SetActive(false);
			}
			else
			{
				Widget.alpha = 1;
				IsStart = true;
				gameObject.SetActive(true);
			}

			MainMidTopBoard.ins.UpdateInfo();
		}

		void OnBack(MainNGUIType last, MainNGUIType now)
		{
			if (now.menu == MenuType.Main && now.dialog == DialogType.None)
			{
				SetData();
			}
		}

		#endregion
		
		void OnClick()
		{
			// IsStart is false whenever the last check hid the button.
			if (!IsStart)
				return;
			DialogRootController.instance.ShowDialog(DialogType.ScanCode, false);
		}
	}
	
	
}
