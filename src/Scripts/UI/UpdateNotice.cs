/*
 * Each time it is enabled, shows LoadRootController's NoticeText in the label.
 */
using UnityEngine;
using XLua;

namespace UI
{
    public class UpdateNotice : MonoBehaviour
    {
        public UILabel noticeText;

        void OnEnable()
        {
            noticeText.text = LoadRootController.instance.NoticeText;
        }
    }
}
