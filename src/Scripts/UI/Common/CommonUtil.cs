/*
 * Formats numbers and durations as UI text. GetChineseNum writes an integer in Chinese numerals,
 * place by place down from 万, and adds one digit for the first decimal. The time helpers truncate
 * seconds to a whole count of at least 0. They then print clock-style fields, or count down units
 * from days to seconds and show a set number of them.
 */
using System;
using System.Text;

namespace UI
{
    /// <summary>
    /// 界面文字工具：时间、中文数字
    /// </summary>
    public static class CommonUtil
    {
        private static readonly string[] ChineseDigits = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        private static readonly string[] TimeUnits = { "天", "小时", "分", "秒" };
        /// <summary>
        /// Runs parallel to TimeUnits: seconds per day, hour, minute and second, largest first.
        /// </summary>
        private static readonly long[] TimeUnitSeconds = { 86400, 3600, 60, 1 };

        /// <summary>
        /// 中文数字(如 12 → 十二，8.5 → 八五)
        /// </summary>
        public static string GetChineseNum(double num)
        {
            // Truncates toward zero. The fraction is taken from num itself at the end.
            int value = (int)num;
            StringBuilder sb = new StringBuilder();
            if (value < 0)
            {
                sb.Append("负");
                value = -value;
            }
            if (value >= 10000)
            {
                // Values of 10000 and above recurse for the 万 part. For 120305, the 12 becomes 十二,
                // then 万 is added. The remainder 305 is below 1000, so 零 is added, giving
                // 十二万零三百零五.
                sb.Append(GetChineseNum(value / 10000)).Append("万");
                value %= 10000;
                // Only one 零 marks a gap, however many places are skipped: 10005 gives 一万零五.
                if (value > 0 && value < 1000)
                {
                    sb.Append("零");
                }
            }
            if (value >= 1000)
            {
                sb.Append(ChineseDigits[value / 1000]).Append("千");
                value %= 1000;
                if (value > 0 && value < 100)
                {
                    sb.Append("零");
                }
            }
            if (value >= 100)
            {
                sb.Append(ChineseDigits[value / 100]).Append("百");
                value %= 100;
                if (value > 0 && value < 10)
                {
                    sb.Append("零");
                }
            }
            if (value >= 10)
            {
                // A leading 1 in the tens place is dropped only when nothing comes before it: 12
                // gives 十二, but 112 gives 一百一十二.
                if (sb.Length > 0 || value / 10 > 1)
                {
                    sb.Append(ChineseDigits[value / 10]);
                }
                sb.Append("十");
                value %= 10;
            }
            // The ones digit is skipped when it is zero, unless nothing was written: 0 gives 零 and
            // 20 gives 二十.
            if (value > 0 || sb.Length == 0)
            {
                sb.Append(ChineseDigits[value]);
            }
            // The first decimal is rounded, so 8.5 gives 八五. A fraction that rounds to 10, such as
            // 3.96, adds nothing.
            int fraction = (int)Math.Round((Math.Abs(num) - Math.Floor(Math.Abs(num))) * 10);
            if (fraction > 0 && fraction < 10)
            {
                sb.Append(ChineseDigits[fraction]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 简短时间：分:秒，超过一小时为 时:分:秒
        /// </summary>
        public static string GetSimpleFormatTime(double seconds)
        {
            // Negative input clamps to 0 and fractions are dropped. 3725 s gives 01:02:05 and 125
            // s gives 02:05.
            long total = Math.Max(0, (long)seconds);
            if (total >= 3600)
            {
                return string.Format("{0:D2}:{1:D2}:{2:D2}", total / 3600, total % 3600 / 60, total % 60);
            }
            return string.Format("{0:D2}:{1:D2}", total / 60, total % 60);
        }

        /// <summary>
        /// 完整时间：时:分:秒
        /// </summary>
        public static string GetFullFormatTime(double seconds)
        {
            long total = Math.Max(0, (long)seconds);
            // Hours do not wrap at a day, so 90000 s gives 25:00:00.
            return string.Format("{0:D2}:{1:D2}:{2:D2}", total / 3600, total % 3600 / 60, total % 60);
        }

        /// <summary>
        /// 超过一天显示天数，否则显示 时:分:秒
        /// </summary>
        public static string GetDayOrTime(double seconds)
        {
            long total = Math.Max(0, (long)seconds);
            if (total >= 86400)
            {
                // Counts whole days only, so 200000 s gives 2天.
                return total / 86400 + "天";
            }
            return GetFullFormatTime(total);
        }

        /// <summary>
        /// 只显示最大的单位(如 3小时)
        /// </summary>
        public static string GetSingleTime(double seconds)
        {
            // Same as ToSingleTime with count 1, so 12000 s gives 3小时.
            return ToSingleTime(seconds, 1);
        }

        public static string GetSingleTime(TimeSpan span)
        {
            return ToSingleTime(span.TotalSeconds, 1);
        }

        /// <summary>
        /// 从最大的单位起显示至多count个单位(如 1天2小时)
        /// </summary>
        public static string ToSingleTime(double seconds, int count)
        {
            long total = Math.Max(0, (long)seconds);
            StringBuilder sb = new StringBuilder();
            int shown = 0;
            for (int i = 0; i < TimeUnits.Length && shown < count; i++)
            {
                long amount = total / TimeUnitSeconds[i];
                total %= TimeUnitSeconds[i];
                // Once a unit is shown, the following ones are shown even when zero. 86405 s with
                // count 2 gives 1天0小时.
                if (amount > 0 || shown > 0)
                {
                    sb.Append(amount).Append(TimeUnits[i]);
                    shown++;
                }
            }
            if (sb.Length == 0)
            {
                // An all-zero duration prints 0秒. A count of 0 or less also ends here, because the
                // loop never runs.
                sb.Append("0").Append(TimeUnits[TimeUnits.Length - 1]);
            }
            return sb.ToString();
        }
    }
}
