/*
 * Fills the player detail dialog from UIInfo.GuildAcrossPlayerInfo each time it is enabled. That
 * value is set by GuildAcrossPlayerInfoItem before it opens this dialog.
 */
using UnityEngine;
using GameClient;

namespace GameUI
{
    public class GuildAcrossPlayerInfoDialog : MonoBehaviour
    {
        public UI.CommonPlayerIcon icon;
        public UILabel txtServer;
        public UILabel txtGuildName;
        public UILabel txtScore;
        public UILabel txtWinRate;
        void OnEnable()
        {
            SetData(UI.UIInfo.GuildAcrossPlayerInfo);
        }
        private void SetData(GuildAcrossPlayerInfo info)
        {
            // With null data the labels keep their previous text.
            if (info == null) return;
            icon.SetData(info);
            txtServer.text = info.ServerName;
            txtScore.text = info.Score.ToString();
            txtWinRate.text = info.WinRate;
            if (info.Guild == null)
            {
                // A player with no guild gets "未加入" (not joined) followed by the guild feature's
                // display name.
                txtGuildName.text = "未加入"+ Client.Guild.GetFunc().DisplayName;//没有公会
            }
            else
            {
                txtGuildName.text = info.Guild.Name;
                // The duty name is added in full-width brackets only when it is not empty, so a
                // plain member shows just the guild name.
                txtGuildName.text += string.IsNullOrEmpty(info.Guild.GetDutyName(info.PlayerID))
                    ? string.Empty
                    : "（" + info.Guild.GetDutyName(info.PlayerID) + "）";
            }
        }
    }
}
