/*
 * Opens the guild management dialog on click and mirrors the new-request mark onto a red dot,
 * listening to the mark's change event only while the button is enabled.
 */
using GameClient;
using System;

namespace UI
{
	public class GuildManageButton : UnityEngine.MonoBehaviour
	{
		public UnityEngine.GameObject redPoint;

		private void OnClick()
		{
			DialogRootController.instance.ShowDialog(DialogType.GuildManage, false);
		}

		private void OnEnable()
		{
			Client.Guild.NewRequestMark.OnChange += new Action<bool>(this.SetRedPoint);
		}

		private void OnDisable()
		{
			Client.Guild.NewRequestMark.OnChange -= new Action<bool>(this.SetRedPoint);
		}

		private void SetRedPoint(bool isShow)
		{
			this.redPoint.SetActive(isShow);
		}
	}
}
