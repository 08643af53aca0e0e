/*
 * One quick chat phrase entry. It stores and shows the phrase it is given, and on click posts it
 * to the room chat as a coloured line labelled "我", then hides the phrase list.
 */
using UnityEngine;

namespace UI
{
    public class PVPPhraseListItem : BaseListItem
    {
        public UILabel labInfo;

        public string info;
        /// <summary>
        /// 条目内父节点单击回调
        /// </summary>
        private void OnClick()
        {
            string text = info;
            string nick = "我";
            text = UIData.StrColorBrown + UIData.StrColorDarkGreen + nick + "：" + UIData.StrColorEnd + text;

            // If no chat list exists, the phrase is dropped, but the phrase list is still hidden.
            if (PVPRoomChatList.instance != null)
            {
                PVPRoomChatList.instance.AddChatItem(text);
            }
            PVPPhraseList.instance.Hide();
        }

        public override void OnStopedList()
        {
            base.OnStopedList();
        }

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            info = (string)obj;
            labInfo.text = info;
        }
    }
}
