/*
 * Contract for task statistics keyed by string: a root dictionary of clong values plus untyped get
 * and set.
 */
using System.Collections.Generic;
using XPlugin.Security.AntiCheatValue;

namespace GameClient
{
    /// <summary>
    /// 任务统计值的存取（普通任务、每日任务、活动任务各自保存并同步到服务器）
    /// </summary>
    public interface ITaskStat
    {
        Dictionary<string, clong> Root { get; }

        void SetStat(string key, object value);

        object GetStat(string key);
    }
}
