/*
 * Tells GuildOptionDialog.instance to save the guild settings when clicked.
 */
using GameClient;
using UnityEngine;

namespace UI
{
	public class GuildOptionSaveButton : MonoBehaviour
	{
		private void OnClick()
		{
			GuildOptionDialog.instance.SaveGuildSetting();
		}
	}
}
