/*
 * One row of the guild log list, rendered from one of three kinds of item. Null is a blank spacer,
 * a GuildLog is a timed line, and a long timestamp is a date title. It keeps the last item so
 * RefreshData can redraw it, and forgets it on disable.
 */
namespace UI
{
    using GameClient;
    using UnityEngine;

    public class GuildLogItem : BaseListItem 
    {
        public UILabel labTime;
        public UILabel labLog;
        public UILabel labDate;
        public GameObject goTitle;
        public GameObject goTip;
        public Color32 nameColor;
        private object ob;

        #region 活动事件
        public override void OnSetItemData(int index,object obj)
        {
            base.OnSetItemData(index, obj);

            SetItemData(obj);
        }

        public override void OnStopedList()
        {
            base.OnStopedList ();
        }

        public override void RefreshData()
        {
            base.RefreshData ();

            SetItemData(ob);
        }
        #endregion
        #region 方法
        void SetItemData(object obj)
        {
            ob = obj;
            // The null spacer row hides both the title and the log line.
            if (obj==null)
            {
                goTitle.SetActive(false);
                goTip.SetActive(false);
            }
            else if (obj is GuildLog)
            {
                goTitle.SetActive(false);
                goTip.SetActive(true);

                GuildLog info = (GuildLog)obj;
                // For example, 14:05:09 is shown as "【14:05:09】".
                labTime.text = "【" + info.Time.ToDateTime().ToString("HH:mm:ss")+"】";
                // nameColor is converted by UIData.Get16Color and passed to GetDescription for the
                // description text.
                labLog.text = info.GetDescription(UIData.Get16Color(nameColor));
            }
            else if (obj is long)
            {
                goTitle.SetActive(true);
                goTip.SetActive(false);

                long _time = (long)obj;
                // The date uses month and day only, for example 3月7日 for the seventh of March.
                labDate.text= _time.ToDateTime().ToString("M月d日");
            }
        }
        #endregion

        void OnDisable() 
        {
            // Clearing the item means a later RefreshData on this row renders as a blank spacer
            // until new data is set.
            ob = null;
        }

    }
}
