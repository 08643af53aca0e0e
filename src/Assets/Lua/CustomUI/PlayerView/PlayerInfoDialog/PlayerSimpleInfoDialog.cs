/*
 * Shows a small player info dialog: Show stores the player in a static field and opens the dialog,
 * whose OnEnable then fills the icon, ID and guild name from it.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class PlayerSimpleInfoDialog : MonoBehaviour
    {
        public CommonPlayerIcon icon;
        public UILabel Name;
        public UILabel GuildName;
        public UILabel labID;
        public UILabel Level;

        public static PlayerInfo player;

        public static void Show(PlayerInfo info)
        {
            // A null info is ignored, which leaves the dialog closed and the stored player
            // unchanged.
            if (info != null)
            {
                player = info;
                DialogRootController.instance.ShowDialog(DialogType.PlayerSimpleInfo, false);
            }
        }

        void OnEnable()
        {
            SetData();
        }

        void SetData()
        {
            if (player != null)
            {
                icon.SetData(player);
                labID.text = player.PlayerID.ToString();
                GuildName.text = player.Guild == null ? "未加入工会" : player.Guild.Name;
            }
        }
    }
}
