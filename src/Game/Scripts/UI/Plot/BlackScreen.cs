/*
 * This singleton shows or hides the UIWidget on its own GameObject, and keeps the widget disabled
 * after Awake until Show is called.
 */
using UnityEngine;

namespace Game
{
    public class BlackScreen : Singleton<BlackScreen>
    {
        private UIWidget _widget;
        protected override void Awake()
        {
            base.Awake();
            _widget = GetComponent<UIWidget>();
            // Without a UIWidget on the object, only an error is logged and _widget stays null.
            if (_widget == null)
            {
                Debug.LogError("没有找到一个widget");
                return;
            }
            _widget.enabled = false;
        }

        public void Show()
        {
            _widget.enabled = true;
        }

        public void Hide()
        {
            _widget.enabled = false;
        }
    }
}
