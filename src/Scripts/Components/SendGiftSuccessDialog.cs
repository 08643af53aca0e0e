/*
 * Confirmation dialog for a gift: each time it is enabled it plays the reward sound and names the
 * nickname from UIInfo.ShowFriendInfo in its message, and OkBut closes the current dialog.
 */
namespace UI
{
    using GameClient;
    using UnityEngine;

    public class SendGiftSuccessDialog : MonoBehaviour
    {
        public UILabel labName;

        private void OnEnable()
        {
            AudioController.Instance.SetAudio(AudioName.Audio_Get_Reward, false, AudioState.Play);
            this.labName.text = "向好友[c][6B8E23]【" + UIInfo.ShowFriendInfo.Nickname + "】[-][/c]赠送物品成功";
        }

        public void OkBut()
        {
            DialogRootController.instance.CloseDialog();
        }
    }
}
