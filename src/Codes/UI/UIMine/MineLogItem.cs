/*
 * Renders one row of the mine log list, which holds MineLog entries, long timestamps used as date
 * headers, and nulls. SetItemData picks the layout from the object's type and stores the object,
 * so RefreshData can redraw the same row later. An object of any other type matches no branch and
 * leaves both parts as they were.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class MineLogItem : BaseListItem
    {
        // 时间
        public UILabel labTime;
        // 日志
        public UILabel labLog;
        // 日期
        public UILabel labDate;

        // 日期ui
        public GameObject goTitle;
        // 日志ui
        public GameObject goTip;

        // 战斗着颜色
        public Color32 nameColor = new Color32();

        /// <summary>
        /// The object last shown. It is cleared on disable, so a refresh after reuse draws an empty
        /// row.
        /// </summary>
        private object ob;

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            SetItemData(obj);
        }

        public override void RefreshData()
        {
            base.RefreshData();
            SetItemData(ob);
        }

        void SetItemData(object obj)
        {
            this.ob = obj;
            // 空
            if (obj == null)
            {
                goTitle.SetActive(false);
                goTip.SetActive(false);
            }
            // 日志
            else if (obj is MineLog)
            {
                goTitle.SetActive(false);
                goTip.SetActive(true);

                MineLog log = (MineLog)obj;
                labTime.text = "【" + log.Time.ToDateTime().ToString("HH:mm:ss") + "】";
                // nameColor is converted by UIData.Get16Color and passed to the log's description.
                labLog.text = log.GetDescription(UIData.Get16Color(nameColor, true));
            }
            // 日期
            else if (obj is long)
            {
                goTitle.SetActive(true);
                goTip.SetActive(false);

                // The timestamp shows as month and day, for example "3月7日".
                labDate.text = ((long)obj).ToDateTime().ToString("M月d日");
            }
        }

        void OnDisable()
        {
            this.ob = null;
        }

    }
}
