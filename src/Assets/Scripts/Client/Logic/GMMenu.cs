using UnityEngine;

namespace GameClient
{
    /// <summary>
    /// GM菜单：登陆账号是GM时由LoginManager启用
    /// </summary>
    public class GMMenu : MonoBehaviour
    {
    }
}
