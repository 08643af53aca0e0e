/*
 * On click, opens the GetPlace dialog for the soul stone of the hero held in UIInfo.ShowHeroInfo.
 */
using UnityEngine;
using Game;
using GameClient;
using XLua;

namespace UI
{
    public class CharacterSoulButton : MonoBehaviour
    {
        [LuaCallCSharp]
        void OnClick()
        {
            DialogRootController.instance.ShowDialog(DialogType.GetPlace, UIInfo.ShowHeroInfo.SoulStone);
        }
    }
}
