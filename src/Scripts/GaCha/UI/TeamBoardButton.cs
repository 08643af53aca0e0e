/*
 * On click, opens the Character menu for the team hero in slot index with class filter 0. An empty
 * slot shows a tip instead.
 */
using UnityEngine;
using XLua;
using GameClient;
namespace UI
{
	[Hotfix]
	public class TeamBoardButton : MonoBehaviour
	{
		public int index;

		void OnClick ()
		{
			if (Client.Campaign.Team.Heros [index] != null) {
				UIInfo.ShowHeroInfo = Client.Campaign.Team.Heros [index];
				UIInfo.ShowHeroClass = 0;
				
				MenuRootController.instance.ShowMenu (MenuType.Character);
			} else {
				DialogRootController.instance.ShowTipDialog ("请先设置上阵英雄");
			}
		}
	}
}
