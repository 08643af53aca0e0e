using UnityEngine;

namespace UI
{
    /// <summary>
    /// 转盘上的一项：angle 为它在转盘上的角度
    /// </summary>
    public class RotateItem : MonoBehaviour
    {
        public float angle;
    }
}
