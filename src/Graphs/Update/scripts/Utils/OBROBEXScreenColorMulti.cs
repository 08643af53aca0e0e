using UnityEngine;

namespace Game
{
    /// <summary>
    /// 相机屏幕颜色叠乘效果：启用时画面乘以 color
    /// </summary>
    public class OBROBEXScreenColorMulti : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
