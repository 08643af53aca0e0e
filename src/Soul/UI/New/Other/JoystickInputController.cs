/*
 * Input and focus helpers for controller or TV play. JoystickController maps confirm and cancel to
 * joystick buttons or to Return and Escape. FocusableManager tracks the focused FocusableItem,
 * with a deferred variant applied on its next Update.
 */
using UnityEngine;

namespace JoystickInputController
{
    /// <summary>
    /// 手柄/遥控器输入：确定键与返回键（安卓返回键即Escape）
    /// </summary>
    public class JoystickController : Singleton<JoystickController>
    {
        public bool IsConfirmDown
        {
            // GetKeyDown is true only on the frame the key goes down, so holding it does not
            // repeat.
            get { return Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.Return); }
        }

        public bool IsCancelPressd
        {
            get { return Input.GetKeyDown(KeyCode.JoystickButton1) || Input.GetKeyDown(KeyCode.Escape); }
        }
    }

    /// <summary>
    /// 电视模式下的焦点管理：当前获得焦点的界面元素
    /// </summary>
    public class FocusableManager : Singleton<FocusableManager>
    {
        public static bool TVMode;

        public FocusableItem Current { get; private set; }

        private FocusableItem delayed;

        public void Focus(FocusableItem item)
        {
            Current = item;
        }

        /// <summary>
        /// 下一帧再设置焦点（等界面显示后）
        /// </summary>
        public void FocusDelayed(FocusableItem item)
        {
            // A second call before the next Update replaces the pending item; only the last one
            // gets focus.
            delayed = item;
        }

        private void Update()
        {
            if (delayed != null)
            {
                Focus(delayed);
                delayed = null;
            }
        }
    }

    /// <summary>
    /// 可获得焦点的界面元素
    /// </summary>
    public class FocusableItem : MonoBehaviour
    {
    }

    /// <summary>
    /// 滚动列表中的按钮：焦点移动时限制在列表的左右边界内
    /// </summary>
    public class ScrollViewButtonFocusableItem : FocusableItem
    {
        public float LeftX;
        public float RightX;
    }
}
