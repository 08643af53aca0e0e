/*
 * Seconds elapsed since a timestamp by server time; negative when the timestamp lies ahead.
 */
namespace GameClient
{
    public static partial class DateTimeExt
    {
        /// <summary>
        /// 从时间戳到现在（服务器时间）过去的秒数
        /// </summary>
        public static long GetTimeSpan(this long timeStamp)
        {
            return Client.System.NowTimeStamp - timeStamp;
        }
    }
}
