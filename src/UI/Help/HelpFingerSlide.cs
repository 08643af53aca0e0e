/*
 * Drives a child TweenPosition for a sliding-finger hint: Awake caches it, OnEnable zeroes both
 * ends, and callers then set world-space endpoints or switch the tween to local space.
 */
using UnityEngine;
using XLua;
using Game;

namespace UI
{
    [Hotfix]
    [LuaCallCSharp]
    public class HelpFingerSlide:MonoBehaviour
    {
        private TweenPosition tp;

        void Awake()
        {
            tp = this.GetComponentInChildren<TweenPosition>();
            tp.worldSpace = true;
        }

        void OnEnable()
        {
            // Zeroing both ends keeps the tween still until SetPositon supplies a path.
            tp.from = Vector3.zero;
            tp.to = Vector3.zero;
        }

        /// <summary>
        /// 设置方向滑动动画
        /// </summary>
        public void SetPositon(Vector3 from, Vector3 to)
        {
            tp.worldSpace = true;
            tp.from = from;
            tp.to = to;
        }
        public void CloseWorldSpace()
        {
            tp.worldSpace = false;
        }

    }
}
