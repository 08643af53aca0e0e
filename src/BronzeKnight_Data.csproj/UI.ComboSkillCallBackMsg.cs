/*
 * Maps a combo skill intensify state to a player message. CheckEnchatState shows it as a tip
 * dialog, and CheckEnchatStateStr returns text for a label. For AlreadyMaxLevel and ExpFull with
 * next-level data, both describe the unlock requirement: every combo hero must reach the given
 * rating and star rank.
 */
using XLua;

namespace UI
{
    public class ComboSkillCallBackMsg
    {
		[LuaCallCSharp]
		public static void CheckEnchatState(GameClient.ComboSkillIntensifyState state, GameClient.ComboSkillLevelData levelData)
		{
			switch (state)
			{
				case GameClient.ComboSkillIntensifyState.Locked:
					DialogRootController.instance.ShowTipDialog("该技能未解锁");
					break;
				case GameClient.ComboSkillIntensifyState.AlreadyMaxLevel:
					// Null next-level data means the true maximum. Otherwise progress is capped
					// until the heroes qualify: Level 5 with Rank 3 reads "解锁Lv.5需要组合英雄全部达到 ", the
					// colored rating name, then "3星" in the given color tag.
					if (levelData == null)
					{
						DialogRootController.instance.ShowTipDialog("已升级至满级，无法继续升级");
					}
					else
					{
						DialogRootController.instance.ShowTipDialog("解锁Lv." + levelData.Level + "需要组合英雄全部达到 "
						+ GameClient.Client.Hero.Ratings[levelData.Rating].ColoredName + " " + UIData.ColorText(levelData.Rank + "星", "[FF8C00]"));
					}
					break;
				case GameClient.ComboSkillIntensifyState.ExpFull:
					if (levelData == null)
					{
						DialogRootController.instance.ShowTipDialog("升级经验已满");
					}
					else
					{
						DialogRootController.instance.ShowTipDialog("解锁Lv." + levelData.Level + "需要组合英雄全部达到 "
						+ GameClient.Client.Hero.Ratings[levelData.Rating].ColoredName + " " + UIData.ColorText(levelData.Rank + "星", "[FF8C00]"));
					}
					break;
				case GameClient.ComboSkillIntensifyState.MatNotUsed:
					DialogRootController.instance.ShowTipDialog("未添加材料");
					break;
				case GameClient.ComboSkillIntensifyState.MatUsedOut:
					DialogRootController.instance.ShowTipDialog("此材料已用完");
					break;
				case GameClient.ComboSkillIntensifyState.NoGold:
					// NoGold uses UIInfo's gold prompt instead of a plain tip.
					UIInfo.ShowNoGoldTip("金币不足，是否使用炼金术？");
					break;
				// OK shows nothing, since the caller proceeds with the upgrade.
				case GameClient.ComboSkillIntensifyState.OK:

					break;

			}
		}

		[LuaCallCSharp]
		public static string CheckEnchatStateStr(GameClient.ComboSkillIntensifyState state, GameClient.ComboSkillLevelData levelData)
		{
			switch (state)
			{
				case GameClient.ComboSkillIntensifyState.Locked:
					return "该技能未解锁";
				case GameClient.ComboSkillIntensifyState.AlreadyMaxLevel:
					if (levelData == null)
					{
						return "已升级至满级";
					}
					else
					{
						return "解锁Lv." + levelData.Level + "需要组合英雄全部达到 "
						+ GameClient.Client.Hero.Ratings[levelData.Rating].ColoredName + " " + UIData.ColorText(levelData.Rank + "星", "[FF8C00]");
					}
	

				case GameClient.ComboSkillIntensifyState.ExpFull:
					if (levelData == null)
					{
						return "升级经验已满";
					}
					else
					{
						return "解锁Lv." + levelData.Level + "需要组合英雄全部达到 "
						+ GameClient.Client.Hero.Ratings[levelData.Rating].ColoredName + " " + UIData.ColorText(levelData.Rank + "星", "[FF8C00]");
					}
				case GameClient.ComboSkillIntensifyState.MatNotUsed:
					return "未添加材料";

				case GameClient.ComboSkillIntensifyState.MatUsedOut:
					return "此材料已用完";

				case GameClient.ComboSkillIntensifyState.NoGold:
					// The label text is shorter than the dialog text for the same state.
					return "金币不足";

				case GameClient.ComboSkillIntensifyState.OK:

					break;

			}
			// OK, and any state not listed, yields an empty string, so the tip label shows
			// nothing.
			return string.Empty;
		}
    }
}
