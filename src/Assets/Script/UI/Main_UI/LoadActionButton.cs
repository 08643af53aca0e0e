/*
 * NGUI calls this button script through the OnClick message. It runs LoadRootController.instance's
 * ActionOK or ActionNO according to buttonType, skips an action that is null and ignores other
 * button types.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class LoadActionButton : MonoBehaviour
    {
        /// <summary>
        /// 按钮类型
        /// </summary>
        public ActionButtonType buttonType;

        void OnClick()
        {
            switch (buttonType)
            {
                case ActionButtonType.OK:
                    // Each action is checked for null separately, since either one may be unset.
                    if(LoadRootController.instance.ActionOK != null)
                    {
                        LoadRootController.instance.ActionOK();
                    }
                    break;
                case ActionButtonType.NO:
                    if(LoadRootController.instance.ActionNO != null)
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
