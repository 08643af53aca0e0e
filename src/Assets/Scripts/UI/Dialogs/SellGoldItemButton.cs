using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 提示框 -确定 按钮
    /// </summary>
    public class SellGoldItemButton : MonoBehaviour
    {
        /// <summary>
        /// NGUI click handler. It relies on SellGoldItemDialog.instance having been set by that
        /// dialog's Awake.
        /// </summary>
        void OnClick()
        {
            SellGoldItemDialog.instance.SellOKButton();
        }
    }
}
