/*
 * Dialog for entering invite codes. On enable it asks Client.Invite for state and, once the
 * callback runs, shows the player's own code in myCode. SendCode stops with a tip when inputCode
 * is empty; otherwise it submits the code and shows a success tip only when the callback reports
 * true.
 */
using UnityEngine;
using XLua;
using GameClient;
namespace UI
{
    [Hotfix]
    public class InviteCodeDialog : MonoBehaviour
    {
        public UIInput myCode;
        public UIInput inputCode;

        public void OnEnable()
        {
            Client.Invite.GetState(ret =>
            {
                ShowMyInviteCode();
            });
        }

        public void SendCode()
        {
            if (string.IsNullOrEmpty(inputCode.value))
            {
                DialogRootController.instance.ShowTipDialog("请输入邀请码");
            }
            else
            {
                Client.Invite.UseInviteCode(inputCode.value, ret =>
                {
                    if (ret)
                    {
                        DialogRootController.instance.ShowTipDialog("成功兑换邀请码");
                    }
                });
            }
        }

        public void ShowMyInviteCode()
        {
            myCode.value = Client.Invite.MyInviteCode;
        }
    }
}
