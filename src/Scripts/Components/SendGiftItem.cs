/*
 * Shows one giftable bag item as a row in the gift dialog's item list, working the same way as the
 * artifact rows. Binding subscribes Check to SendGiftDialog.instance.Check once, and a click
 * passes the row's ItemData to SetItemInfo and broadcasts the row so that only the clicked row
 * shows its marker. Disabling unsubscribes and clears the marker.
 */
namespace UI
{
    using GameClient;
    using System;
    using UnityEngine;

    public class SendGiftItem : BaseListItem
    {
        public CommonItemIcon itemIcon;
        private GameClient.ItemData data;
        public Transform tipPos;
        public GameObject selected;

        public override void OnSetItemData(int index, object obj)
        {
            SendGiftDialog.instance.Check -= new Action<SendGiftItem>(this.Check);
            SendGiftDialog.instance.Check += new Action<SendGiftItem>(this.Check);
            base.OnSetItemData(index, obj);
            // obj must be an ItemData or null, because a direct cast is used. Both branches end in
            // SetItemData, and the second also runs the base RefreshData first.
            if ((object)this.data != (GameClient.ItemData) obj)
            {
                this.data = (GameClient.ItemData) obj;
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

        private void OnDisable()
        {
            this.selected.gameObject.SetActive(false);
            SendGiftDialog.instance.Check -= new Action<SendGiftItem>(this.Check);
        }

        private void Check(SendGiftItem go)
        {
            if (go == this)
            {
                this.selected.gameObject.SetActive(true);
            }
            else
            {
                this.selected.gameObject.SetActive(false);
            }
        }

        private void OnClick()
        {
            SendGiftDialog.instance.SetItemInfo(this.data);
            if (SendGiftDialog.instance.Check != null)
            {
                SendGiftDialog.instance.Check(this);
            }
        }

        public void SetItemData()
        {
            // The icon is drawn with the item's current NowAmount; data must be set, because it is
            // dereferenced here.
            this.itemIcon.SetItemIconData(this.data, this.data.NowAmount, "[b]");
        }
    }
}
