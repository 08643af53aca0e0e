/*
 * Runs the shared UIInfo.NoticeNOAction callback when its object is clicked.
 */
using UnityEngine;

namespace UI
{
    public class NoticeCancelButton : MonoBehaviour
    {

        void OnClick()
        {
            UIInfo.NoticeNOAction.Invoke();
        }

    }
}
