/*
 * Fetches the guild event log and stores it in UIInfo.ShowGuildLogList, then opens the log dialog,
 * which reads that list when enabled. On failure it shows the state's message and opens nothing.
 */
using GameClient;
using System.Collections.Generic;
namespace UI
{
    using UnityEngine;

    public class ShowGuildLogButton : MonoBehaviour
    {
        #region 按钮事件
        void OnClick()
        {
            GameClient.Client.Me.Guild.GetEventLog(delegate (GuildOperationState state, List<GuildLog> list) 
                 {
                     if (state == GuildOperationState.Success)
                     {
                         // The list must be stored before ShowDialog, since GuildLogDialog reads
                         // it in OnEnable.
                         UIInfo.ShowGuildLogList = list;
                         DialogRootController.instance.ShowDialog(DialogType.GuildLog);
                     }
                     else
                     {
                         GuildCallBackMsg.ShowCallBack(state);
                     }
                 });
        }
        #endregion
    }

}
