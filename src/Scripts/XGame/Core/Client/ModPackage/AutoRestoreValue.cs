/*
 * Regenerating counter: one point returns every RestoreTime seconds while below MaxValue. Only a
 * base value and the last restore timestamp are stored, and the live amount is derived on each
 * read. Every setter rewrites that pair, then NotifyChange raises OnChange if the derived amount
 * moved.
 */
using System;
using XPlugin.Data.Json;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    /// <summary>
    /// 随时间自动恢复的数值（体力、技能点）：低于上限时每RestoreTime秒恢复1点，
    /// 服务器下发数值与最近一次恢复的时间戳
    /// </summary>
    public class AutoRestoreValue
    {
        /// <summary>
        /// 数值变化（旧值，新值）
        /// </summary>
        public event Action<int, int> OnChange;

        /// <summary>
        /// 能否超过上限（道具、购买等增加）
        /// </summary>
        protected bool canOverflow;
        protected cint value;
        protected clong restoreTimeStamp;

        public cint MaxValue;

        /// <summary>
        /// 恢复1点所需的秒数
        /// </summary>
        public int RestoreTime;

        public AutoRestoreValue(bool canOverflow, int maxValue, int restoreTime)
        {
            this.canOverflow = canOverflow;
            MaxValue = maxValue;
            RestoreTime = restoreTime;
            restoreTimeStamp = Client.System.NowTimeStamp;
        }

        /// <summary>
        /// 当前值（含已恢复的部分）
        /// </summary>
        public int NowValue
        {
            get
            {
                if (value >= MaxValue || RestoreTime <= 0)
                    return value;
                // Example: value 3, MaxValue 10, RestoreTime 300 and 700 seconds elapsed restore
                // 2, giving 5, never above MaxValue.
                long restored = (Client.System.NowTimeStamp - restoreTimeStamp) / RestoreTime;
                return (int)Math.Min(value + restored, (long)MaxValue);
            }
        }

        public bool IsRestoring
        {
            get { return RestoreTime > 0 && NowValue < MaxValue; }
        }

        /// <summary>
        /// 距离恢复下一点的秒数
        /// </summary>
        public int RestoreNextTime
        {
            get
            {
                // Also guards the modulo below against a zero RestoreTime.
                if (!IsRestoring)
                    return 0;
                // Continuing: 700 % 300 = 100 seconds into the current point, so 200 remain.
                long passed = (Client.System.NowTimeStamp - restoreTimeStamp) % RestoreTime;
                return (int)(RestoreTime - passed);
            }
        }

        /// <summary>
        /// 距离恢复满的秒数
        /// </summary>
        public int RestoreAllTime
        {
            get
            {
                if (!IsRestoring)
                    return 0;
                // Continuing: 200 + (10 - 5 - 1) * 300 = 1400 seconds until full.
                return RestoreNextTime + (MaxValue - NowValue - 1) * RestoreTime;
            }
        }

        /// <summary>
        /// 读取登陆数据 {"Value":数值,"Time":最近恢复时间戳}
        /// </summary>
        public void Init(JObject json)
        {
            SetValue(json["Value"].AsInt(), json["Time"].AsLong());
        }

        /// <summary>
        /// 设置数值和最近一次恢复的时间戳
        /// </summary>
        public void SetValue(int newValue, long timeStamp)
        {
            int oldValue = NowValue;
            value = canOverflow ? newValue : Math.Min(newValue, (int)MaxValue);
            restoreTimeStamp = timeStamp;
            NotifyChange(oldValue);
        }

        /// <summary>
        /// 增减数值，从满值减少时从现在开始恢复
        /// </summary>
        public void ChangeValue(int delta)
        {
            int now = NowValue;
            long time = Client.System.NowTimeStamp;
            if (now < MaxValue && RestoreTime > 0)
                time -= (time - restoreTimeStamp) % RestoreTime;
            // Floors at zero; SetValue clamps above MaxValue unless overflow is allowed.
            SetValue(Math.Max(0, now + delta), time);
        }

        public void SetMaxValue(int maxValue)
        {
            SetConfig(maxValue, RestoreTime);
        }

        /// <summary>
        /// 修改上限和恢复时间（VIP等级变化）
        /// </summary>
        public void SetConfig(int maxValue, int restoreTime)
        {
            int now = NowValue;
            long time = Client.System.NowTimeStamp;
            // Uses the old RestoreTime, so it must run before the fields are reassigned.
            if (now < MaxValue && RestoreTime > 0)
                time -= (time - restoreTimeStamp) % RestoreTime;
            MaxValue = maxValue;
            RestoreTime = restoreTime;
            value = now;
            restoreTimeStamp = time;
            // OnChange fires only if the new settings alone shift the derived amount, such as a
            // shorter restore time turning carried-over seconds into whole points.
            NotifyChange(now);
        }

        protected void NotifyChange(int oldValue)
        {
            int newValue = NowValue;
            if (oldValue != newValue && OnChange != null)
                OnChange(oldValue, newValue);
        }
    }
}
