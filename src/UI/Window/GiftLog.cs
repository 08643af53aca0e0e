/*
 * Fetches the friend gift log when enabled and lists its entries in reverse of the order returned,
 * clearing the list when disabled.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;
namespace UI
{
    //礼物记录面板
    public class GiftLog : MonoBehaviour
    {
        [SerializeField]
        public AdvenceListContent content;
        void OnEnable()
        {
            SetListData();
        }

        void SetListData()
        {  
            List<object> myList = new List<object>();
            Client.Friend.GetGiftLog((ret, giftlog) =>
            {
                if (ret)
                {
                    // Counting down from Count and reading i - 1 reverses the order: three entries
                    // are added as 2, 1, 0. On failure nothing is set.
                    for (int i = giftlog.Count; i > 0;i--)
                    {
                        myList.Add(giftlog[i - 1]);
                    }
                    content.setData(myList);
                }
            });
        }

        void OnDisable()
        {
            content.ClearData();
        }
    }
}
