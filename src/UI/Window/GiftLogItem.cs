/*
 * Shows one gift log entry as a formatted local date and time, together with its message text.
 */
using UnityEngine;
using GameClient;
namespace UI
{
    public class GiftLogItem : BaseListItem
    {
        [SerializeField]
        public UILabel time,des;
        FriendGiftLog data;
        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            if (this.data != (FriendGiftLog)obj) { 
                this.data = (FriendGiftLog)obj;
                this.SetItemData();
            } else {
                this.RefreshData();
            }
        }
        public override void RefreshData()
        {
            base.RefreshData();
            SetItemData();
        }
        public void SetItemData() {

            time.text = ConvertLongDateTime(data.Time).ToString("yyyy年MM月dd日 HH时mm分ss秒");
            des.text = data.GetMsg();
        }

        /// <summary>
        /// Unix时间戳转为C#格式时间
        /// </summary>
        public System.DateTime ConvertLongDateTime(long d)
        {
            // The Unix epoch is shifted to local time first, so adding the seconds gives local
            // time directly.
            System.DateTime time = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            // Appending seven zeros turns seconds into 100-nanosecond ticks: 60 becomes 600000000
            // ticks, which adds one minute to the epoch.
            long lTime = long.Parse(d + "0000000");
            System.TimeSpan toNow = new System.TimeSpan(lTime); return time.Add(toNow);
        }
    }
}
