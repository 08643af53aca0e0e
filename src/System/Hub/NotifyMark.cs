/*
 * Forms a tree of red-dot marks whose shown state combines their own flag with their children's
 * states. Refresh recomputes that state and fires OnChange only when it flips. It then has the
 * parent recompute, so a change climbs the tree until an ancestor's state stays the same.
 * SetParentNotify, CleanSub, ChangeNotify and Reset all end in Refresh.
 */
using System;
using System.Collections.Generic;

namespace GameClient
{
    /// <summary>
    /// 红点标记：自身或任一子标记有提示时即有提示，变化时通知OnChange并向上传递
    /// </summary>
    public class NotifyMark
    {
        private Action<bool> _OnChange;

        /// <summary>
        /// 订阅时即以当前状态回调一次
        /// </summary>
        public event Action<bool> OnChange
        {
            add
            {
                _OnChange += value;
                value(isNotify);
            }
            remove
            {
                _OnChange -= value;
            }
        }

        protected bool selfNotify;
        protected bool isNotify;
        protected NotifyMark parent;
        protected List<NotifyMark> children = new List<NotifyMark>();

        public bool IsNotify
        {
            get { return isNotify; }
        }

        public void SetParentNotify(NotifyMark parentMark)
        {
            // Reattaching to the same parent does nothing; otherwise the old parent recomputes
            // without this mark and the new parent with it.
            if (parent == parentMark)
                return;
            if (parent != null)
            {
                parent.children.Remove(this);
                parent.Refresh();
            }
            parent = parentMark;
            if (parent != null)
            {
                parent.children.Add(this);
                parent.Refresh();
            }
        }

        /// <summary>
        /// 去掉所有子标记
        /// </summary>
        public void CleanSub()
        {
            // Detached children keep their own state and callbacks; only this mark recomputes.
            foreach (var child in children)
                child.parent = null;
            children.Clear();
            Refresh();
        }

        public static implicit operator bool(NotifyMark mark)
        {
            // A null mark converts to false.
            return mark != null && mark.isNotify;
        }

        public void ChangeNotify(bool notify)
        {
            selfNotify = notify;
            Refresh();
        }

        public void Reset()
        {
            selfNotify = false;
            Refresh();
        }

        protected void Refresh()
        {
            bool notify = selfNotify;
            foreach (var child in children)
            {
                notify |= child.isNotify;
            }
            // Example: a parent with children A and B both on; clearing A leaves the parent on, so
            // it returns here without an event.
            if (notify == isNotify)
                return;
            isNotify = notify;
            if (_OnChange != null)
                _OnChange(isNotify);
            if (parent != null)
                parent.Refresh();
        }
    }
}
