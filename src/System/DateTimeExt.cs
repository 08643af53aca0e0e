/*
 * Extension helpers that convert between Unix-second timestamps and local DateTime values, plus
 * weekday numbering, short duration text and local day start.
 */
using System;

namespace GameClient
{
    /// <summary>
    /// 时间戳（秒）与本地时间的转换
    /// </summary>
    public static partial class DateTimeExt
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime ToDateTime(this long timeStamp)
        {
            return Epoch.AddSeconds(timeStamp).ToLocalTime();
        }

        public static long ToTimeStamp(this DateTime time)
        {
            // The cast truncates fractional seconds.
            return (long)(time.ToUniversalTime() - Epoch).TotalSeconds;
        }

        /// <summary>
        /// 星期几：星期一为1，星期日为7
        /// </summary>
        public static int GetDayOfWeek(this DateTime time)
        {
            // .NET numbers Sunday as 0 and Monday as 1, so only Sunday needs remapping to 7.
            return time.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)time.DayOfWeek;
        }

        /// <summary>
        /// 秒数的简短显示（如"3小时"）
        /// </summary>
        public static string GetSingleTime(this long seconds)
        {
            return UI.CommonUtil.GetSingleTime(seconds);
        }

        /// <summary>
        /// 时间戳所在那天0点的时间戳
        /// </summary>
        public static long GetDayStart(long timeStamp)
        {
            // Midnight is taken in local time, so the day boundary follows the device time zone.
            return timeStamp.ToDateTime().Date.ToTimeStamp();
        }
    }
}
