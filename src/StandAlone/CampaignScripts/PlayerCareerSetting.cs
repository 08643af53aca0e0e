/*
 * Button that asks the client to switch the player's avatar to IconID, closing the current dialog
 * only when the client reports success.
 */
namespace UI
{
    using GameClient;
    using UnityEngine;

    public class ChooseCampButton : MonoBehaviour
    {
        public int IconID;

        private void OnClick()
        {
            Client.Me.ChangeAvatar(this.IconID, delegate (bool ret) {
                if (ret)
                {
                    DialogRootController.instance.CloseDialog();
                }
            });
        }
    }
}
