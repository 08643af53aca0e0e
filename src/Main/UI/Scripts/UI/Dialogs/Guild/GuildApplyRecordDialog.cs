/*
 * Shows the join requests sent to the player's guild. Each time the dialog's open effect finishes,
 * it asks the guild module for the request list. On success it loads the list into the scroll view
 * and shows the empty placeholder when there are no requests. On failure it shows the state's
 * message. Disabling unsubscribes from the effect and clears the list.
 */
namespace UI
{
    using System.Collections.Generic;
    using UnityEngine;
    using GameClient;

    public class GuildApplyRecordDialog : MonoBehaviour
    {
        public AdvenceListContent scrollContent;
        public GameObject goEmpty;
        public UIEffectDialog effect;

        #region 活动事件
        void OnEnable()
        {
            // The list is fetched only after the open effect completes, not at the moment the
            // dialog is enabled.
            effect.onDone += UpdateGuildList;
        }

        void OnDisable()
        {
            effect.onDone -= UpdateGuildList;
            // Clearing on disable means stale rows are not shown the next time the dialog opens,
            // before the new fetch returns.
            scrollContent.ClearData();
        }
        #endregion
        #region 方法

        void UpdateGuildList()
        {
            Client.Me.Guild.GetRequestJoinList(delegate(GuildOperationState state,List<GuildRequestJoin> _list)
                {
                    if (state == GuildOperationState.Success)
                    {
                        SetItemListInfo(_list);
                        // The placeholder is visible exactly when the list has zero entries.
                        goEmpty.SetActive(_list.Count <= 0);
                    }
                    else
                    {                        
                        GuildCallBackMsg.ShowCallBack(state);
                    }
                });
        }
        
        public void SetItemListInfo(List<GuildRequestJoin> _list)
        {
            // The requests are copied into a List<object> because setData takes untyped items, and
            // each row casts its item back.
            List<object> itemList = new List<object>();
                    
            for (int i = 0,count = _list.Count; i < count; i++)
            {
                itemList.Add(_list[i]);
            }

            scrollContent.setData(itemList);
        }
        #endregion

    }
}
