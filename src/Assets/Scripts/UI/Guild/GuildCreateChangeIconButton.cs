/*
 * Passes a click on its object to the creation board's icon picker.
 */
using UnityEngine;

namespace UI
{
    public class GuildCreateChangeIconButton : MonoBehaviour
    {
        void OnClick()
        {
            GuildCreateBoard.instance.ChangeIconButton();
        }
    }
}
