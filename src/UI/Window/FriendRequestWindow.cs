/*
 * Lists the client's friend requests and offers bulk agree and refuse. The list is rebuilt on
 * enable and on each Friend_OnRequest event, and that same list drives both bulk buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;
namespace UI
{
	public  class FriendRequestWindow : MonoBehaviour
	{
        public AdvenceListContent friendList;
        public CommonButton butAllAgree;
        public CommonButton butAllRefuse;
		List<FriendRequest> list = new List<FriendRequest>();
        void OnEnable() {
			// SetData is queued through Invoke with no delay rather than called here, so it runs
			// on a later update instead of inside OnEnable.
			this.Invoke ("SetData", 0);
			Client.EventMgr.AddListener(EventEnum.Friend_OnRequest,this.RefreshData);
        }
        void OnDisable() {
			Client.EventMgr.RemoveListener(EventEnum.Friend_OnRequest,this.RefreshData);
            friendList.ClearData();
        }
        private void RefreshData(EventEnum e, object[] obj) {
			this.SetData();
        }

        private void SetData() {
			list = Client.Friend.RequestList;
            List<object> myData = new List<object>();
			foreach (FriendRequest data in list) {
                myData.Add(data);
            }
            friendList.setData(myData,true);
        }

        //全部同意按钮
        public void AllAgreeButton()
		{
            for (int i = 0; i < list.Count; i++)
            {
                // Only the last request gets a callback, so the list refreshes once, when that
                // last accept succeeds, and earlier results are not checked; with three requests,
                // indices 0 and 1 pass null and index 2 refreshes.
                if (i == list.Count - 1)
                {
                    list[i].Accept((ret) =>
                       {
                           if (ret)
                           {
                               friendList.RefreshItemData();
                           }
                       });
                }
                else
                {
                    list[i].Accept(null);
                }
            }
		}

        //全部拒绝按钮
		public void AllRefuseButton()
		{
			for(int i =0; i <list.Count; i++)
			{
				if(i == list.Count-1)
				{
					list[i].Refuse((ret) =>
					{
						if (ret) {
							friendList.RefreshItemData();
						}
					});
				}
				else
				{
					list[i].Refuse(null);
				}
			}
		}
    }
}
