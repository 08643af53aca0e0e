/*
 * Drives one difficulty option for opening a guild team campaign. When enabled, it shows the icon
 * and label for its difficulty level. When clicked, it asks the player to confirm spending guild
 * reputation. After confirming, it either shows the guild's blocking state or opens the team
 * campaign and switches to the Adventure menu in team chapter mode.
 */
using GameClient;
using UI;
using UnityEngine;

public class GuildBattleDiffLevelItem: MonoBehaviour
{
    public int diffLevel;

    public UISprite sprIcon;
    public UILabel labLevel;
    private string iconLevel = "Icon_UI_Melee_";

    void OnEnable()
    {
        // The sprite name is the prefix plus the level, so diffLevel 3 gives "Icon_UI_Melee_3".
        sprIcon.spriteName = iconLevel + diffLevel.ToString();
        labLevel.text = "难度" + diffLevel.ToString();
    }

    public void EnterGuildBattle()
    {
        // The guild state is read once, when the button is pressed, and the confirm callback
        // checks that snapshot rather than a fresh value.
        GuildOperationState state = Client.Guild.OpenBattleState;
        DialogRootController.instance.ShowDialog(DialogType.Notice, "是否花费" 
            + Client.Guild.OpenBattleCost + "声望开启公会副本？",
            () => 
            {
                DialogRootController.instance.CloseDialog();
                // Any state other than None stops here, and the campaign request is never sent.
                if (state != GuildOperationState.None)
                {
                    GuildCallBackMsg.ShowCallBack(state);
                    return;
                }
                else
                {
                    Client.Campaign.OpenTeamCampaign(diffLevel, (result) =>
                    {
                        if (result)
                        {
                            DialogRootController.instance.CloseDialog();
                            AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                            // The chapter view is switched to team campaigns before the Adventure
                            // menu opens, so the menu can show the team chapter.
                            UIInfo.BattleLevel = null;
                            UIInfo.ShowChapterType = CampaignType.Team;
                            BackGroundMovement.instance.HideTipObject();
                            MenuRootController.instance.ShowMenu(MenuType.Adventure, false, 1);
                        }
                    });
                }
            }
        , null, 2, "确 定", "取 消");
    }
}
