/*
 * Runs the shared UIInfo.NoticeOKAction callback when its object is clicked.
 */
using UnityEngine;

namespace UI
{
    public class NoticeOKButton : MonoBehaviour
    {

        void OnClick()
        {
            UIInfo.NoticeOKAction.Invoke();
        }

    }
}
