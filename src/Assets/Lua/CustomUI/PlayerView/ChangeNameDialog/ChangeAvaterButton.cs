/*
 * Opens the head-icon dialog when clicked, after filling the shared UIInfo fields that dialog
 * reads: the avatar list, the current avatar ID, and a callback that requests the change and
 * closes the dialog.
 */
using UnityEngine;
using GameClient;
using UI;

namespace UI
{
    public class ChangeAvaterButton : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        void OnClick()
        {
            UIInfo.ShowSpriteData = Client.Player.GetAvailableAvatars();
            UIInfo.ChangeHeadIconAction = (int iconID) =>
            {
                Client.Me.ChangeAvatar(iconID, (p) =>
                {
                    DialogRootController.instance.CloseDialog();
                });
            };
            UIInfo.ShowHeadID = Client.Me.AvatarID;
            // ShowDialog comes last because HeadIconDialog reads these UIInfo fields when it is
            // enabled.
            DialogRootController.instance.ShowDialog(DialogType.HeadIcon, false);
        }

    }
}
