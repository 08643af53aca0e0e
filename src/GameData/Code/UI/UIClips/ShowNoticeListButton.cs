/*
 * Shows a red dot from NoticeNotifyMark.OnChange, subscribed only while enabled, and opens the
 * notice list on click. The dot changes only when the event fires; nothing reads the current state
 * when the button is enabled.
 */
using UnityEngine;

namespace UI
{
	public class ShowNoticeListButton : MonoBehaviour
	{
		private void OnEnable()
		{
			GameClient.Client.Activity.NoticeNotifyMark.OnChange += this.SetRedPoint;
		}

		private void OnDisable()
		{
			GameClient.Client.Activity.NoticeNotifyMark.OnChange -= this.SetRedPoint;
		}

		private void SetRedPoint(bool isShow)
		{
			this.sprRedPoint.gameObject.SetActive(isShow);
		}

		private void OnClick()
		{
			NoticeListDialog.Show(true);
		}

		public UISprite sprRedPoint;
	}
}
