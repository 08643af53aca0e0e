/*
 * Each time it is enabled, copies LoadRootController's current NoticeText into the label.
 */
using UnityEngine;
using XLua;

namespace UI
{
    public class ErrorTip : MonoBehaviour
    {
        public UILabel noticeText;

        void OnEnable()
        {
            noticeText.text = LoadRootController.instance.NoticeText;
        }
    }
}
