/*
 * Shows one reward entry in a list: the bound ItemInfo drives an item icon and a "name x amount"
 * label, and re-binding the same object redraws it through RefreshData.
 */
using System.Net.Sockets;
using UnityEngine;
using UI;


namespace UI
{
    public class GiftBuyItem : BaseListItem
    {
        public UILabel labName;
        public CommonItemIcon itemIcon;

        GameClient.ItemInfo info = null;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            
            if (info != (obj as GameClient.ItemInfo))
            {
                info = obj as GameClient.ItemInfo;
                SetItemInfo();
            }
            else
            {
                RefreshData();
            }
        }

        public override void RefreshData() 
        {
            base.RefreshData();
            SetItemInfo();
        }

        void SetItemInfo()
        {
            // A null or non-ItemInfo object clears info and leaves the row showing its previous
            // content.
            if (info == null)
            {
                return;
            }
            itemIcon.SetItemIconData(info.Data, (int)info.Amount);
            labName.text = info.Data.Name + "x" + info.Amount;
        }
    }
}
