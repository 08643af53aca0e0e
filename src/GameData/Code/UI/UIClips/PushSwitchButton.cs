/*
 * Toggle for one notification type: a click flips its status in Client.Notification and then reads
 * the status back with GetStatus, so the label shows the stored value rather than an assumed one.
 */
using GameClient;
using UnityEngine;

namespace UI
{
	public class PushSwitchButton : MonoBehaviour
	{
		private void OnEnable()
		{
			this.UpdateData();
		}

		private void OnClick()
		{
			Client.Notification.ChangeStatus(this.type);
			this.UpdateData();
		}

		private void UpdateData()
		{
			if (Client.Notification.GetStatus(this.type))
			{
				this.labSwitch.text = "开";
			}
			else
			{
				this.labSwitch.text = "关";
			}
		}

		public NotificationType type;

		public UILabel labSwitch;
	}
}
