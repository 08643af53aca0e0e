/*
 * Opens VIP information by calling UIInfo.ShowVIPInfo with 0 when clicked.
 */
using UnityEngine;

namespace UI
{
    public class ShowVIPButton : MonoBehaviour
    {
        #region ShowVIPButton Members

        private void OnClick()
        {
            UIInfo.ShowVIPInfo(0);
        }

        #endregion ShowVIPButton Members
    }
}
