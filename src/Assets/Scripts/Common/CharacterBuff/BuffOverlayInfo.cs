/*
 * One layer of a stackable buff. timer counts elapsed seconds and advances only when time is 0 or
 * more.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 可叠加buff的一层：数值、时间(小于 0 为手动停止)、附加数据与特效
    /// </summary>
    public class BuffOverlayInfo
    {
        public float value;
        public float time;
        public float timer;
        public object UserData;
        public GameObject effect;
    }
}
