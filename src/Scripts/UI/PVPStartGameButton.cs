/*
 * Start-game button whose OnClick body is empty, so clicks do nothing.
 */
using GameClient;

namespace UI
{
    public class PVPStartGameButton : UnityEngine.MonoBehaviour
    {
        void OnClick()
        {
        }
    }
}
