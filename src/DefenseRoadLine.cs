using UnityEngine;

namespace Game
{
    /// <summary>
    /// 防守路线：RoadLineDef 的旧名（GameModeDefense 已用 RoadLineDef），只有热更新委托仍以此名声明
    /// </summary>
    public class DefenseRoadLine : MonoBehaviour
    {
    }
}
