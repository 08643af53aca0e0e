/*
 * Makes the gift-type tabs behave as one group keyed by UIInfo.ShowGiftType. Each enabled tab is
 * held in a static list. A click on a different type stores that type, tells SendGiftDialog to
 * switch to it, and refreshes every listed tab. Each tab then shows goActive when its type matches
 * the shared value and goDisActive when it does not.
 */
using System.Collections.Generic;
using GameClient;
using UnityEngine;

namespace UI
{
    public class SendGiftTagButton : MonoBehaviour
    {
        /// <summary>
        /// 需要显示出来的按钮
        /// </summary>
        public GameObject goActive;

        /// <summary>
        /// 不显示出来的按钮
        /// </summary>
        public GameObject goDisActive;

        /// <summary>
        /// 此按钮对应的类型
        /// </summary>
        public FriendGiftType type;

        /// <summary>
        /// 初始化
        /// </summary>
        private void OnEnable()
        {
            // Only enabled tabs are in the list, so a tab disabled during a switch updates itself
            // through SetThisActive when it is enabled again.
            list.Add(this);
            SetThisActive();
        }

        /// <summary>
        /// 禁用时删除
        /// </summary>
        private void OnDisable()
        {
            list.Remove(this);
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        private void OnClick()
        {
            // Clicking the current type returns early and skips reloading the dialog.
            if (UIInfo.ShowGiftType == type)
                return;

            UIInfo.ShowGiftType = type;
            SendGiftDialog.instance.LeftTagButton(type);
            SetAllActive();
        }

        /// <summary>
        /// 设置当前按钮状态
        /// </summary>
        public void SetThisActive()
        {
            // Either object may be left unassigned, and SetActive is called only when the state
            // must change.
            if (goActive != null)
            {
                if (UIInfo.ShowGiftType == type)
                {
                    if (goActive.activeSelf == false) goActive.SetActive(true);
                }
                else
                {
                    if (goActive.activeSelf == true) goActive.SetActive(false);
                }
            }

            if (goDisActive != null)
            {
                if (UIInfo.ShowGiftType == type)
                {
                    if (goDisActive.activeSelf == true) goDisActive.SetActive(false);
                }
                else
                {
                    if (goDisActive.activeSelf == false) goDisActive.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 设置所有按钮状态 按钮增加时候注意 设置所有按钮时修改数据
        /// </summary>
        public void SetAllActive()
        {
            for (int i = 0; i < list.Count; i++)
                list[i].SetThisActive();
        }

        public static List<SendGiftTagButton> list = new List<SendGiftTagButton>();
    }
}
