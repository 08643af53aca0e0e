/*
 * Requests the mine log each time the panel is enabled and, on success, flattens it into one list
 * for the scrolling view. Each new day adds its timestamp and a null before that day's entries,
 * which MineLogItem renders as a date header, an empty row and log rows. Disabling the panel
 * clears the list.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace UI {
    public class MineLogDialog : MonoBehaviour
    {

        // 无日志时显示
        public GameObject NoLogs;

        // 日志标题
        public UILabel txtTitle;

        // 日志滚动列表
        public AdvenceListContent content;

        void OnEnable()
        {
			Client.Mine.GetLog((b, logs) =>
			{
				if (b)
				{
					this.SetListData(logs);
				}
			});
        }

        void SetListData(List<MineLog> listLogs)
        {

            txtTitle.text = Client.Mine.GetFunc().DisplayName + "日志";

            if (listLogs == null || listLogs.Count == 0)
            {
                // 日志为空的时候
                this.NoLogs.SetActive(true);
            }
            else
            {
                this.NoLogs.SetActive(false);

                List<object> list = new List<object>();

                // Only DayOfYear is compared, so headers appear once per day only if logs arrive
                // grouped by day.
                int yearDay = -1;
                foreach (MineLog log in listLogs)
                {
                    if (log.Time.ToDateTime().DayOfYear != yearDay)
                    {
                        yearDay = log.Time.ToDateTime().DayOfYear;
                        list.Add(log.Time);
                        // The null fills the row after the date. MineLogItem hides both parts for
                        // null.
                        list.Add(null);
                    }
                    list.Add(log);
                }
                this.content.setData(list);
            }
        }

        void OnDisable()
        {
            this.content.ClearData();
        }
    }
}
