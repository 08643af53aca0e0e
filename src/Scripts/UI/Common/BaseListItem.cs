using UnityEngine;

namespace UI
{
    /// <summary>
    /// 列表项基类(由AdvenceListContent按数据创建和刷新)
    /// </summary>
    public class BaseListItem : MonoBehaviour
    {
        /// <summary>
        /// 在列表中的序号
        /// </summary>
        public int itemIndex;

        /// <summary>
        /// 设置列表项数据
        /// </summary>
        /// <param name="index">序号</param>
        /// <param name="obj">数据</param>
        public virtual void OnSetItemData(int index, object obj)
        {
            itemIndex = index;
        }

        /// <summary>
        /// 用当前数据刷新显示
        /// </summary>
        public virtual void RefreshData()
        {
        }

        /// <summary>
        /// 列表填充完成、停止滚动时
        /// </summary>
        public virtual void OnStopedList()
        {
        }
    }
}
