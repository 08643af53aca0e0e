/*
 * Same dispatch as LoadActionButton, but each click first closes the Waiting tip and turns clicks
 * back on through MainNGUIController before it runs ActionOK or ActionNO.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class LoadNoticeActionButton : MonoBehaviour
    {
        /// <summary>
        /// 按钮类型
        /// </summary>
        public ActionButtonType buttonType;

        void OnClick()
        {
            // 关闭通用loading动效
            TipRootController.instance.CloseTip(TipType.Waiting);
            // 去掉鼠标点击屏蔽
            MainNGUIController.Instance.SetClick(true);

            // The waiting tip and the click block are cleared even for other button types or when
            // the action is null.
            switch (buttonType)
            {
                case ActionButtonType.OK:
                    if (LoadRootController.instance.ActionOK != null)
                    {
                        LoadRootController.instance.ActionOK();
                    }
                    break;
                case ActionButtonType.NO:
                    if (LoadRootController.instance.ActionNO != null)
                    {
                        LoadRootController.instance.ActionNO();
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
