/*
 * Shows one notice entry with a picture that loads asynchronously and a go-to button. SetItemData
 * first shows the loading object and hides both the picture and the content, then swaps the
 * picture in once it arrives. Pressing the item pauses NoticeListDialog's picture cycling, and
 * clicking it records an index in the dialog and forwards the click to the go-to button.
 */
using UnityEngine;

namespace UI
{
	public class NoticeListItem : MonoBehaviour
	{
		public UIWidget widThis;
		public UITexture rawPicture;
		public GameObject goLoading;
		public GameObject goContent;
		public TaskGoToButton goToBtn;

		public void SetItemData(GameClient.ActivityInfo info)
		{
			if (info == null)
			{
				return;
			}
			this.goLoading.SetActive(true);
			this.rawPicture.gameObject.SetActive(false);
			// goContent stays hidden after SetItemData until SetActive(true) is called on this
			// item.
			this.goContent.SetActive(false);
			info.NoticePic.LoadAsync(delegate
			{
				// If the load finishes with a null Pic, the loading object stays visible and the
				// picture stays hidden.
				if (info.NoticePic.Pic != null)
				{
					this.rawPicture.mainTexture = info.NoticePic.Pic;
					this.rawPicture.gameObject.SetActive(true);
					this.goLoading.SetActive(false);
				}
			});
			this.goToBtn.SetData(info.GotoViewName, info.GotoViewArgs, info.GotoBtnText);
		}

		public void SetActive(bool isActive)
		{
			this.goContent.SetActive(isActive);
		}

		private void OnPress(bool isPressed)
		{
			if (isPressed)
			{
				// Presses made while no NoticeListDialog instance exists are ignored.
				if (NoticeListDialog.instance == null)
				{
					return;
				}
				NoticeListDialog.instance.StopShowPics();
			}
		}

		private void OnClick()
		{
			NoticeListDialog.instance.ShowIndex = this.index;
			this.goToBtn.OnClick();
		}

		private GameClient.ActivityInfo info;

		private int index;
	}
}
