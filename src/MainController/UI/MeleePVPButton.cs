/*
 * Grays or whitens the melee PvP button by its feature's unlock state on enable. On click, it
 * opens the mode list, or shows the feature's description as a tip if the feature is locked.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class MeleePVPButton : MonoBehaviour
    {
        public UISprite sprButton;

        void OnEnable()
        {
            if (Client.Melee.GetFunc().Unlocked)
            {
                sprButton.color = Color.white;
            }
            else
            {
                sprButton.color = UIData.Gray;
            }
        }

        void OnClick()
        {
            if (Client.Melee.GetFunc().Unlocked)
            {
                DialogRootController.instance.ShowDialog(DialogType.MeleePVPModeList);
            }
            else
            {
                DialogRootController.instance.ShowTipDialog(Client.Melee.GetFunc().Description);
            }
        }
    }
}
