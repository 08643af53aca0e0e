using UnityEngine;

namespace GameClient
{
    /// <summary>
    /// GM菜单：挂在场景中，登陆返回is_gm时启用
    /// </summary>
    public class GMMenu : MonoBehaviour
    {
    }
}
