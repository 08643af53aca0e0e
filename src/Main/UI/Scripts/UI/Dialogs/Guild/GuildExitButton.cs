/*
 * Leaves the player's guild after a confirmation notice. On success it navigates back to the main
 * menu with every dialog slot set to None, then shows a tip. On failure it shows the state's
 * message.
 */
namespace UI
{
    using UnityEngine;
    using GameClient;

    public class GuildExitButton : MonoBehaviour
    {
        #region 点击事件
        void OnClick()
        {
            DialogRootController.instance.ShowDialog(DialogType.Notice,"是否确认退出公会？", delegate
                {                    
                    // The notice is closed before the leave request goes out.
                    DialogRootController.instance.CloseDialog();
                    //退出公会协议
                    Client.Me.Guild.Leave(delegate(GuildOperationState state) 
                        {
                            if (state == GuildOperationState.Success)
                            {//退出成功
                                // One MainNGUIType entry with five DialogType.None slots means the
                                // main menu with no dialogs layered on it.
                                MainNGUIController.Instance.UIBackTo(new MainNGUIType[] { new MainNGUIType(MenuType.Main, DialogType.None, DialogType.None, DialogType.None, DialogType.None, DialogType.None) });
                                DialogRootController.instance.ShowTipDialog("退出公会成功");
                            }
                            else
                            {
                                GuildCallBackMsg.ShowCallBack(state);
                            }
                        });
                });
            
            
        }
        #endregion
    
    }
}
