/*
 * On click, returns to the main menu through the shared menu controller; Start and Update are
 * empty.
 */
namespace UI
{
    using Game;
    using UnityEngine;
    using XLua;

    public class BackToMainButton : MonoBehaviour
    {
        private void OnClick()
        {
            MenuRootController.instance.ShowMenu(MenuType.Main, false, 1);
        }

        private void Start()
        {
        }

        private void Update()
        {
        }
    }
}
