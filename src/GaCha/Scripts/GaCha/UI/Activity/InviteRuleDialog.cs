/*
 * Each time the dialog is enabled, it fills two reward displays from Client.Invite: one with the
 * reward list for inviting and one with the reward list for being invited.
 */
using UnityEngine;
using XLua;
using GameClient;

namespace UI
{
    [Hotfix]
    public class InviteRuleDialog : MonoBehaviour
    {
        public ArenaRewardItem inviteReward;
        public ArenaRewardItem beInviteReward;

        void OnEnable()
        {
            SetData();
        }
        private void SetData()
        {
            inviteReward.SetItemData(Client.Invite.GetRewardList(ModInvite.InviteType.Invite));
            beInviteReward.SetItemData(Client.Invite.GetRewardList(ModInvite.InviteType.BeInvited));
        }
    }
}
