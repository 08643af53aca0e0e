/*
 * Opens the character menu when clicked; the Start and Update hooks are empty.
 */
using UnityEngine;

namespace UI
{
    public class CharacterButton : MonoBehaviour
    {
        void Start()
        {
        }

        void Update()
        {
        }

        void OnClick()
        {
            MenuRootController.instance.ShowMenu(MenuType.Character);
        }
    }
}
