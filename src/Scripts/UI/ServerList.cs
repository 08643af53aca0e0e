/*
 * Builds the server selection panel. On enable it fills the last-server row and splits
 * Network.ServerList into fixed-size pages for the scrolling section list. The item grid shows the
 * page that holds the last server, and clicking a section item later swaps the grid to that page
 * through SetServerListData.
 */
using System;
using System.Collections.Generic;
using GameClient;
using UnityEngine;
using XLua;

namespace UI
{
    public class ServerList : MonoBehaviour
    {
        public static ServerList instance;
        public AdvenceListContent scrollContent;

        public ServerItem[] itemList;
        public ServerItem lastServer;
        /// <summary>
        /// The page currently shown in the grid; section items compare against it by reference to
        /// highlight themselves.
        /// </summary>
        public List<ServerInfo> nowSection;

        public GameObject listPos;
        public GameObject noServer;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            SetLastServer();
            SetSectionData();
        }


        public void SetLastServer()
        {
            lastServer.SetServerItemData(GameClient.Client.Network.LastServer);
        }

        public void SetSectionData()
        {
            List<object> _datas = new List<object>();
            List<ServerInfo> _list = GameClient.Client.Network.ServerList;
            if (_list.Count> 0)
            {
                listPos.SetActive(true);
                noServer.SetActive(false);
                // For example, 23 servers with 10 rows give 3 pages, and the last page holds 3
                // servers plus 7 nulls that the rows show as blank.
                int _count = Mathf.CeilToInt(_list.Count / 10f);
                for (int i = 0; i < _count; i++)
                {
                    List<ServerInfo> _temp = new List<ServerInfo>();
                    for (int j = 0; j < itemList.Length; j++)
                    {
                        if (j + i * itemList.Length < _list.Count)
                        {
                            _temp.Add(_list[j + i * itemList.Length]);
                        }
                        else
                        {
                            _temp.Add(null);
                        }
                    }
                    // Inserting at 0 reverses the order, so the last page comes first in the
                    // scroll list.
                    _datas.Insert(0, _temp);
                    // If LastServer is null, a page with null padding matches, because Contains
                    // finds its null slots.
                    if (_temp.Contains(GameClient.Client.Network.LastServer))
                    {
                        SetServerListData(_temp);
                    }
                }
                scrollContent.setData(_datas);
            }
            else
            {
                listPos.SetActive(false);
                noServer.SetActive(true);
            }
            
        }

        public void SetServerListData(List<ServerInfo> _list)
        {
            nowSection = _list;
            for (int i = 0; i < itemList.Length; i++)
            {
                itemList[i].SetServerItemData(_list[i]);
            }
        }

    }
}
