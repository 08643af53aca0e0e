/*
 * Phrase button for the chat box. When text has been typed, a click hides an open phrase list, and
 * otherwise sends the chat. When the input is empty, a click toggles the phrase list.
 */
using UnityEngine;

namespace UI
{
    public class PVPShowPhraseButton : MonoBehaviour
    {
        public GameObject PhraseList;
        public UIInput inputText;

        void OnClick()
        {
            // 是打字时候
            if (inputText != null && !string.IsNullOrEmpty(inputText.value))
            {
                // Closing an open list takes priority, so the text is sent only on a later click.
                if (PhraseList.activeSelf)
                {
                    PhraseList.SetActive(false);
                    return;
                }

                PVPRoomChatList.instance.SendInputChat();
            }
            else
            {
                // 显示和隐藏
                PhraseList.SetActive(PhraseList.activeSelf ? false : true);
            }

        }


    }
}
