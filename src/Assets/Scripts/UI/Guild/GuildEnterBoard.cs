/*
 * Lists guilds the player can join. Shortly after being enabled it requests the list from
 * Client.Guild. An OK result fills the scroll list and shows the empty marker when the list is
 * empty, and any other state is reported. Disabling the board clears the list.
 */
using GameClient;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class GuildEnterBoard : MonoBehaviour
    {
        public AdvenceListContent scrollContent;

        public GameObject goEmpty;

        void OnEnable()
        {
            Invoke("UpdateGuildList", 0.01f);
        }

        void OnDisable()
        {
            scrollContent.ClearData();
        }

        private void UpdateGuildList()
        {
            Client.Guild.FindGuildList((state, _list) =>
            {
                if (state == GuildOperationState.OK)
                {
                    SetItemListInfo(_list);
                    // The empty marker is shown only when the request succeeded and returned no
                    // guilds.
                    goEmpty.SetActive(_list.Count <= 0);
                }
                else
                {
                    GuildCallBackMsg.ShowCallBack(state);
                }
            });
        }

        public void SetItemListInfo(List<GuildInfo> _list)
        {
            var list = _list;
            // Guilds are copied into a List<object> because setData takes plain objects.
            List<object> objs = new List<object>();
            for (int i = 0,index = list.Count ; i < index ; i ++)
            {
                objs.Add(list[i]);
            }
            scrollContent.setData(objs);
        }
    }
}
