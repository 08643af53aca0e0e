/*
 * On click, opens a two-button prompt; only the first button's callback runs
 * LoginManager.Ins.Logout, and the second button has no callback.
 */
using GameClient;
using UnityEngine;

namespace UI
{
	public class LogoutButton : MonoBehaviour
	{
		private void OnClick()
		{
			MainNGUIController.Instance.OnError("是否确定注销登录？", "确定", delegate
			{
				LoginManager.Ins.Logout();
			}, "取消", null);
		}
	}
}
