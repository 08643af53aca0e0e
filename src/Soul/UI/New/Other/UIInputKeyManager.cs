/*
 * Polls the joystick cancel button each frame. If the login manager supports its own quit, that
 * quit is used. Otherwise a quit-confirmation tip is shown, and isShow stops it from being shown
 * twice. Confirming quits the application, and either answer clears the flag.
 */
using System;
using GameClient;
using UnityEngine;

namespace UI
{

	public class UIInputKeyManager : MonoBehaviour
	{
		private bool isShow;
		private void Update()
		{
			if (Singleton<JoystickInputController.JoystickController>.Ins.IsCancelPressd)
			{
				if (LoginManager.Ins.IsSupportQuit())
				{
					LoginManager.Ins.Quit();
				}
				else if (MainNGUIController.Instance != null
					&& MainNGUIController.Instance.CurrentDialogType == DialogType.None
					&& MainNGUIController.Instance.CurrentMenuType == MenuType.Main
					&& LoadRootController.instance.CurrentType() == LoadType.None
					|| (LoadRootController.instance.CurrentType() == LoadType.StartGame
					|| LoadRootController.instance.CurrentType() == LoadType.Init))
				{
					// Because && binds tighter than ||, StartGame or Init loading alone is enough
					// to reach this point, whatever menu is open.
					if (!isShow)
					{
						isShow = true;
						TipRootController.instance.ShowErrorTip("是否确认退出游戏？", new Action(dls), new Action(dlt), 2, "确定", "取消");
					}
				}
			}
		}
		private void dls()
		{
			isShow = false;
			Application.Quit();
		}
		private void dlt()
		{
			isShow = false;
		}
	}
}
