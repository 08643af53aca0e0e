/*
 * Turns a task's goto name and argument strings into navigation on click. SetData stores the
 * strings and optional button text. OnClick handles url by opening a link, or a scan-code dialog
 * in TV mode. MenuType|X and DialogType|X parse X as an enum value, set shared UIInfo state and
 * open that menu or dialog. Pay buys through a growth-fund checker set by SetChecker, or else
 * orders the pay id in the first argument.
 */
using UnityEngine;
using System;
using GameClient;

namespace UI
{
	public class TaskGoToButton : MonoBehaviour
	{
		public UILabel labBtn;
		public string strGotoViewName;
        public string strGotoViewArgs;

		public TaskGoToButton()
		{	
			strGotoViewName = string.Empty;
			strGotoViewArgs = string.Empty;
		}

        public void SetData(string strName, string strArgs, string strBtnText = null)
		{
			strGotoViewName = strName;
			strGotoViewArgs = strArgs;
			// Empty button text keeps the label's current text.
			if (!string.IsNullOrEmpty(strBtnText) && labBtn != null)
			{
				labBtn.text = strBtnText;
			}
		}

        public void SetChecker(TaskChecker _checker)
        {
            checker = _checker;
        }
		
		private DialogType dialogType;
		private MenuType menuType;
        private TaskChecker checker;

		public void OnClick()
		{
			if(string.IsNullOrEmpty(strGotoViewName))
			{
				return;
			}
			if(strGotoViewName == "url")
			{
				if(Client.Config.IsTVMode)
				{
					UserCenterScanCodeDialog.Show(strGotoViewArgs);
				}
				else
				{
					Application.OpenURL(strGotoViewArgs);
				}
				return;
			}

			// Both strings are split on '|'. For example, the name MenuType|Character with args
			// 5|2 gives the parts [MenuType, Character] and the args [5, 2].
			var list=strGotoViewName.Split('|');
			var argList=strGotoViewArgs.Split('|');

			if(list[0].Equals("MenuType"))
			{
				// Enum.Parse throws for a name that is not in MenuType, so the second part must
				// match a member.
				menuType=(MenuType)Enum.Parse(typeof(MenuType), list[1]);

				switch(menuType)
				{
				case MenuType.Adventure:
					UIInfo.ShowChapterType =(CampaignType)int.Parse(argList[0]);
					break;
				case MenuType.Arena:
					UIInfo.CanUpdateEnemy=true;
					break;
				case MenuType.NormalStore:
					UIInfo.ShowShopType = ShopType.Normal;
					break;
                case MenuType.Character:
                    // With args 5|2, the character menu opens on hero 5 with toggle 2. Toggle 2
                    // first requires the talent upgrade function to be unlocked.
                    if (argList.Length >= 2)
                    {
                        if(int.Parse(argList[1]) == 2 && !Client.Talent.GetUpgradeFunc().Unlocked)
                        {
                            DialogRootController.instance.ShowTipDialog(Client.Talent.GetUpgradeFunc().Description);
                            return;
                        }
                        UIInfo.ShowHeroInfo = Client.Me.GetMyHero(int.Parse(argList[0]));
                        UIInfo.ShowCharacterToggle = int.Parse(argList[1]);
                    }
                    break;
				case MenuType.Enchant:
                    // A locked enchant function shows its description and stops, so no menu opens.
                    if(!Client.RuneStone.GetIntensifyFunc().Unlocked)
                    {
                        DialogRootController.instance.ShowTipDialog(Client.RuneStone.GetIntensifyFunc().Description);
                        return;
                    }
					UIInfo.ShowEnchantHeroInfo = null;
					UIInfo.ShowEnchantEquipmentInfo = null;
					break;
                case MenuType.Guild:
                    if(!Client.Guild.GetFunc().Unlocked)
                    {
                        DialogRootController.instance.ShowTipDialog(Client.Guild.GetFunc().Description);
                    }
                    else
                    {
                        // Resolved asynchronously: after the guild info is fetched, the player
                        // goes to the guild menu if in a guild and to the guild-enter menu
                        // otherwise. A failed fetch shows a state message.
                        Client.Guild.GetMyGuildInfo((state)=>
                        {
                            if(state == GuildOperationState.OK)
                            {
                                if(Client.Me.Guild != null)
                                {
                                    MenuRootController.instance.ShowMenu(MenuType.Guild);
                                }
                                else
                                {
                                    MenuRootController.instance.ShowMenu(MenuType.GuildEnter);
                                }
                            }
                            else
                            {
                                GuildCallBackMsg.ShowCallBack(state);
                            }
                        });
                    }
                    // Returns so that the shared ShowMenu below does not also open the guild menu.
                    return;
				}
				// Menus without a case, and cases that break, open here directly.
				MenuRootController.instance.ShowMenu(menuType);
			}
			else if(list[0].Equals("DialogType"))
			{
				dialogType = (DialogType)Enum.Parse(typeof(DialogType), list[1]);

				switch(dialogType)
				{
				case DialogType.GameLevelInfo:
					UIInfo.BattleLevel=Client.Campaign[int.Parse(argList[0])];
					break;
                case DialogType.Diamond:
                    // An empty first argument means false; any other text must parse as a boolean.
                    UIInfo.IsShowVIPInfo = string.IsNullOrEmpty(argList[0])?false:bool.Parse(argList[0]);
			        break;
				}
				DialogRootController.instance.ShowDialog(dialogType);
			}
            else if(strGotoViewName == "Pay")
            {
                // A set checker takes priority over the pay id; a checker that is not a
                // growth-fund checker does nothing.
                if (checker != null)
                {
                    if (checker is GrowthFundChecker)
                    {
                        var growChecker = checker as GameClient.GrowthFundChecker;
                        growChecker.Buy();
                    }
                }
                else
                {
                    var payId = int.Parse(argList[0]);

                    UIInfo.PayOrder(payId);
                }
            }
		}
	}
}
