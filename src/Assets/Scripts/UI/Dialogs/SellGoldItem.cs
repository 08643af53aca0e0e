/*
 * Fills one sold-item row with the item's icon and a label made of its name, " x" and the amount.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class SellGoldItem : MonoBehaviour
    {
        public CommonItemIcon icon;
        public UILabel labName;

        public void SetData(BagItemInfo info)
        {
            icon.SetItemIconData(info.Data, null, string.Empty);
            labName.text = info.Data.Name + " x" + info.Amount;
        }
    }
}
