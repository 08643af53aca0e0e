/*
 * Entry button for the invite-code dialog. Awake hides it while the reward-code function is
 * locked. OnClick checks the lock again, fetches invite state and opens the dialog only if that
 * call succeeds. While locked, it shows the function's description as a tip instead.
 */
using UnityEngine;
using UnityEngine.UI;
using XLua;
using GameClient;

namespace UI
{
    [Hotfix]
    public class ShowInviteCodeButton : MonoBehaviour
    {
        void Awake()
        {
            gameObject.SetActive(Client.System.GetRewardCodeFunc().Unlocked);
        }

        void OnClick()
        {
            // The lock is checked again here because Awake only sets visibility once.
            if (Client.System.GetRewardCodeFunc().Unlocked)
            {
                Client.Invite.GetState(ret =>
                {
                    if (ret)
                    {
                        DialogRootController.instance.ShowDialog(DialogType.InviteCode, false);
                    }
                });
            }
            else
            {
                DialogRootController.instance.ShowTipDialog(
                    Client.System.GetRewardCodeFunc().Description);
            }
        }
    }
}
