/*
 * Shows the redemption-code button only when the reward-code function is unlocked; a click opens
 * the input dialog, or shows the function's description as a tip while it is locked.
 */
using GameClient;
using UnityEngine;
namespace UI
{
    public class CDKeyShowButton : MonoBehaviour
    {
        public UIWidget widThis;

        void OnEnable()
        {
            // The lock state is read only on enable, and the button is hidden through alpha, so
            // OnClick checks the lock again.
            widThis.alpha = Client.System.GetRewardCodeFunc().Unlocked ? 1 : 0;
        }

        void OnClick()
        {
            SystemFunc info = Client.System.GetRewardCodeFunc();
            if (info.Unlocked)
            {
                DialogRootController.instance.ShowDialog(DialogType.CDKeyInput, false);
            }
            else
            {
                DialogRootController.instance.ShowTipDialog(info.Description);
            }
        }
    }
}
