/*
 * Fills the member management list with the local guild's members and shows the count as current
 * members over the member limit.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    public class GuildMemberManageDialog : MonoBehaviour
    {
        public AdvenceListContent scrollContent;
        public UILabel labAmount;
        public UIEffectDialog effect;


        void OnEnable()
        {
            // Loading hangs on the dialog effect's onDone instead of OnEnable, so the list fills
            // when the effect finishes. OnDisable removes the handler and clears the list.
            effect.onDone += UpdateGuildList;
        }
        void OnDisable()
        {
            effect.onDone -= UpdateGuildList;
            scrollContent.ClearData();
        }
        private void UpdateGuildList()
        {
            labAmount.text = GameClient.Client.Me.Guild.CurrentMembers + "/" + GameClient.Client.Me.Guild.MembersLimit;
            var list = GameClient.Client.Me.Guild.GetMemberList();
            SetItemListInfo(list);
        }

        public void SetItemListInfo(List<GuildPlayer> _list)
        {
            // Members are copied one by one into a List of object because setData receives untyped
            // entries.
            List<object> tempList = new List<object>();
            for (int i = 0, length = _list.Count; i < length; i++)
            {
                tempList.Add(_list[i]);
            }
            scrollContent.setData(tempList);
        }
    }
}
