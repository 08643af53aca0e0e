/*
 * Shows one chat message as a name line, holding the VIP tag, nickname and elapsed time, and a
 * message line. RefreshData can be called again to update the elapsed time.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 聊天消息条：VIP、昵称、发送时间和内容
    /// </summary>
    public class ChatItem : MonoBehaviour
    {
        public UILabel labName;
        public UILabel labMsg;

        private ChatMsg msg;

        public void SetData(ChatMsg _msg)
        {
            msg = _msg;
            RefreshData();
        }

        /// <summary>
        /// 刷新显示（发送时间随当前时间变化）
        /// </summary>
        public void RefreshData()
        {
            if (msg == null)
            {
                return;
            }
            int level = msg.Player.VIPLevel.Level;
            // The VIP tag is omitted at level 0; level 3 gives V3 in orange before the blue
            // nickname.
            labName.text = UIData.ColorText((level == 0) ? string.Empty : ("V" + level), "[ff9600]")
                + UIData.ColorText(msg.Player.Nickname, "[21aef3]")
                + "(" + CommonUtil.GetSingleTime(Client.System.NowTimeStamp - msg.Time) + "):";
            labMsg.text = msg.Msg;
        }
    }
}
