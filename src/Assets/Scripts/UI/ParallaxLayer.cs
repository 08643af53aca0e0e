using System;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 视差滚动的背景组件
    /// </summary>
    public class ParallaxLayer : MonoBehaviour
    {
        /// <summary> 背景层的设置 </summary>
        [NonSerialized]
        public ParallaxLayerDef Def;

        /// <summary>
        /// 设置滚动位置
        /// </summary>
        /// <param name="left">最左位置</param>
        /// <param name="right">最右位置</param>
        /// <param name="position">BackGroundMovement滚动位置 [0~1]</param>
        /// <param name="speed">滚动速度</param>
        public void SetPosition(float left, float right, float position, float speed)
        {
            // Negated and scaled by speed. With bounds -200..600 at position 0.5 the lerp gives
            // 200, so a layer at speed 0.5 sits at -100.
            transform.SetLocalPositionX(-Mathf.Lerp(left, right, position) * speed);
        }
    }
}
