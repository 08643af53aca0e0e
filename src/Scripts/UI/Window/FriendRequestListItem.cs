/*
 * Shows one friend request row: the requester's icon, how long ago it arrived, and agree and
 * refuse buttons that call the request's Accept or Refuse, then redraw the row when the callback
 * reports success.
 */
using UnityEngine;
using GameClient;
namespace UI
{
	public class FriendRequestListItem : BaseListItem
	{
		[SerializeField]
		public CommonPlayerIcon icon;
		[SerializeField]
		public UILabel labTime;

		[SerializeField]
		public CommonButton butAgree;
		[SerializeField]
		public CommonButton butRefuse;

		private FriendRequest info;
		public override void OnSetItemData(int index, object obj)
		{
			base.OnSetItemData(index, obj);
			// A different request object redraws the row in full; the same object goes through
			// RefreshData, which also ends in SetItemData.
			if (this.info != (FriendRequest)obj)
			{
				this.info = (FriendRequest)obj;
				this.SetItemData();
			}
			else
			{
				this.RefreshData();
			}

		}
		public override void OnStopedList()
		{
			base.OnStopedList();
		}

		public override void RefreshData()
		{
			base.RefreshData();
			this.SetItemData();
		}
		 
		public void SetItemData()
		{
            // Buttons stay usable only while the request is still INIT, so once an accept or
            // refuse succeeds and the row redraws, both are disabled.
            if (info.State != FriendRequestState.INIT)
            {
                butAgree.IsEnable = false;
                butRefuse.IsEnable = false;
            }
            else
            {
                butAgree.IsEnable = true;
                butRefuse.IsEnable = true;
            }
			icon.SetData(info.Player);
			labTime.text = CommonUtil.GetSingleTime(info.Time.GetTimeSpan()) + "前";
		}

		void OnClick()
		{
            UIInfo.ShowChatPlayerInfoDialog(info.Player);
		}

		public void AgreeButton()
		{
			this.info.Accept((ret) =>
			{
				if (ret)
                {
					this.RefreshData();
				}
			});
		}
		public void RefruseButton()
		{
			this.info.Refuse((ret) =>
			{
				if (ret) {
					this.RefreshData ();
				}
			});
		}
	}
}
