/*
 * Acts on the selected item, UIInfo.ShowItemInfo, by its type. Some types only open a dialog:
 * where to get the item, equipment, fragment fusing, hero level-up or batch use. Consumables are
 * used one at a time after a limit check. Any other type shows a tip. A successful use calls
 * PackageBoard.instance.UpdatePackage, which redraws the list and clears the selection if its
 * amount reached zero. ShowItemInfo is dereferenced without a null check, so an item must be
 * selected before this button is clicked.
 */
using System;
using GameClient;
using UnityEngine;
using XPlugin.Security;

namespace UI
{
	public class PackageGetButton : MonoBehaviour
	{
		private void OnClick()
		{
			switch (UIInfo.ShowItemInfo.Data.ItemType)
			{
			case ItemType.SweepTicket:
			case ItemType.GoldTicket:
			case ItemType.IntensifyMat:
			case ItemType.SoulStone:
				DialogRootController.instance.ShowDialog(DialogType.GetPlace, UIInfo.ShowItemInfo.Data);
				break;
			case ItemType.StaminaPotion:
				// At the stamina limit only a tip is shown and nothing is consumed.
				if (Client.Me.Stamina.IsReachLimit)
				{
					DialogRootController.instance.ShowTipDialog("您的体力已到达上限了哦，先消耗掉一些吧");
				}
				else
				{
					// Use(1, ...) consumes one item; if the callback gets false, the board is not
					// refreshed.
					UIInfo.ShowItemInfo.Use(1, null, delegate(bool ret)
					{
						if (ret)
						{
							PackageBoard.instance.UpdatePackage();
						}
					});
				}
				break;
			case ItemType.MonthCardTicket:
				UIInfo.ShowItemInfo.Use(1, null, delegate(bool ret)
				{
					if (ret)
					{
						PackageBoard.instance.UpdatePackage();
					}
				});
				break;
			case ItemType.EnergyPotion:
				// Energy counts as full when Amount is equal to or above MaxAmount.
				if ((int)Client.Me.Energy.Amount >= (int)Client.Me.Energy.Data.MaxAmount)
				{
					DialogRootController.instance.ShowTipDialog("您的精力值已到达上限了哦，先消耗掉一些吧");
				}
				else
				{
					UIInfo.ShowItemInfo.Use(1, null, delegate(bool ret)
					{
						if (ret)
						{
							PackageBoard.instance.UpdatePackage();
							DialogRootController.instance.ShowTipDialog("使用成功！");
						}
					});
				}
				break;
			case ItemType.SkillPotion:
				if (Client.Hero.SkillPoint.IsReachLimit)
				{
					DialogRootController.instance.ShowTipDialog("您的技能点已到达上限了哦，先消耗掉一些吧");
				}
				else if (Client.Hero.SkillPoint.NowValue + (float)UIInfo.ShowItemInfo.Data.ItemParam > (int)Client.Hero.SkillPoint.MaxValue)
				{
					DialogRootController.instance.ShowDialog(DialogType.Notice, "使用后超出上限部分的技能点将会损失，是否继续使用？", delegate
					{
						// The confirm dialog is closed before the use request is sent.
						DialogRootController.instance.CloseDialog();
						UIInfo.ShowItemInfo.Use(1, null, delegate(bool ret)
						{
							if (ret)
							{
								PackageBoard.instance.UpdatePackage();
								DialogRootController.instance.ShowTipDialog("使用成功！");
							}
						});
					}, (Action)null, 2, "确 定", "取 消");
				}
				else
				{
					UIInfo.ShowItemInfo.Use(1, null, delegate(bool ret)
					{
						if (ret)
						{
							PackageBoard.instance.UpdatePackage();
							DialogRootController.instance.ShowTipDialog("使用成功！");
						}
					});
				}
				break;
			case ItemType.RuneStone:
			case ItemType.RuneStoneScroll:
				// Opens the equipment dialog with no rune info and the item's data.
				DialogRootController.instance.ShowDialog(DialogType.Equipment, (RuneStoneInfo)null, UIInfo.ShowItemInfo.Data);
				break;
			case ItemType.RuneStoneFrag:
				DialogRootController.instance.ShowDialog(DialogType.FragFuse, false);
				break;
			case ItemType.ExpPotion:
				DialogRootController.instance.ShowDialog(DialogType.HeroLvUp, false);
				break;
			case ItemType.GiftBox:
				DialogRootController.instance.ShowDialog(DialogType.Notice, "是否打开" + UIInfo.ShowItemInfo.Data.Name + "？", delegate
				{
					DialogRootController.instance.CloseDialog();
					// The callback is null here, so the board is not refreshed after opening a
					// gift box.
					UIInfo.ShowItemInfo.Use(1, null, null);
				}, (Action)null, 2, "确 定", "取 消");
				break;
			case ItemType.RewardBox:
				// Exactly one reward box is used directly, more than one opens the batch-use
				// dialog, and an amount of zero or less does nothing.
				if (UIInfo.ShowItemInfo.Amount == (AntiCheatValue.cint)1)
				{
					UIInfo.ShowItemInfo.Use(1, null, delegate(bool ret)
					{
						if (ret)
						{
							PackageBoard.instance.UpdatePackage();
						}
					});
				}
				else if ((int)UIInfo.ShowItemInfo.Amount > 1)
				{
					DialogRootController.instance.ShowDialog(DialogType.UsePackageItem, false);
				}
				break;
			default:
				DialogRootController.instance.ShowTipDialog("此功能暂未开放");
				break;
			}
		}
	}
}
