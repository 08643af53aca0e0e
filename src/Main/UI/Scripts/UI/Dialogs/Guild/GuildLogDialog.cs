/*
 * Builds the guild log list from UIInfo.ShowGuildLogList, which ShowGuildLogButton fills before
 * opening the dialog. It inserts a date header before the first entry and whenever an entry's day
 * of year differs from the previous one.
 */
namespace UI
{
    using System.Collections.Generic;
    using UnityEngine;
    using GameClient;

    public class GuildLogDialog : MonoBehaviour
    {
        public AdvenceListContent content;

        #region 活动事件
        void OnEnable()
        {
            SetListData();
        }
        #endregion
        #region 方法
        /// <summary>
        /// 设置列表
        /// </summary>
        void SetListData()
        {
            List<object> list = new List<object>();

            // -1 never equals a DayOfYear (1 to 366), so the first entry always gets a header.
            int mark = -1;
            foreach (var item in UIInfo.ShowGuildLogList)
            {
                if (DateTimeExt.ToDateTime(item.Time).DayOfYear != mark)
                {
                    mark = DateTimeExt.ToDateTime(item.Time).DayOfYear;
                    // A header is the raw timestamp followed by a null spacer row. For logs on
                    // days 5, 5, 6 the list is [t1, null, log1, log2, t3, null, log3].
                    list.Add(item.Time);
                    list.Add(null);
                }
                list.Add(item);
            }

            content.setData(list);
        }
        #endregion

        void OnDisbale()
        {
            content.ClearData();
            UIInfo.ShowGuildLogList = null;
        }
    }
}
