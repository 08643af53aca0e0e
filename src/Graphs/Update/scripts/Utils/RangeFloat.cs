using System;

namespace OBROBEXUtility
{
    /// <summary>
    /// 浮点数区间 [min, max]
    /// </summary>
    [Serializable]
    public class RangeFloat
    {
        public float min;
        public float max;

        /// <summary>
        /// 区间内的随机值
        /// </summary>
        public float Random
        {
            get { return UnityEngine.Random.Range(min, max); }
        }

        public bool InsideRange(float value)
        {
            return value >= min && value <= max;
        }
    }
}

namespace LTHUtility
{
    /// <summary>
    /// 同一个区间类型在 LTHUtility 下的名字
    /// </summary>
    [Serializable]
    public class RangeFloat : OBROBEXUtility.RangeFloat
    {
    }
}
