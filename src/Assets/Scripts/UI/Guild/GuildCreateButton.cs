/*
 * Passes a click on its object to the create handler of GuildCreateBoard.
 */
using UnityEngine;

namespace UI
{
    public class GuildCreateButton : MonoBehaviour
    {
        void OnClick()
        {
            GuildCreateBoard.instance.CreateGuildButton();
        }
    }
}
