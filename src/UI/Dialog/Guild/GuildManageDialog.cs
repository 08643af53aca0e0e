/*
 * Switches the guild management panel between an exit button and a disband button according to the
 * local player's duty, and handles the request to become guild leader. The visibility check runs
 * once on enable. While the panel stays enabled, it runs again on every MainNGUIController back
 * event through a handler that is added in OnEnable and removed in OnDisable. ApplyMaster branches
 * on the guild's ApplyMasterState: OK leads to a cost confirmation and the request, NoGem leads to
 * a recharge offer, and any other state shows the standard error message.
 */
using UnityEngine;

namespace UI
{
    public class GuildManageDialog : MonoBehaviour
    {
        public GameObject goExitButton;
        public GameObject goDisbandButton;
        void OnEnable()
        {
            // Called directly with the default null arguments so the buttons are correct before
            // any back event arrives.
            OnBack();
            MainNGUIController.Instance.OnBack += OnBack;
        }
        void OnDisable()
        {
            // Removing the handler stops a disabled panel from reacting to back events, and keeps
            // the next OnEnable from adding it a second time.
            MainNGUIController.Instance.OnBack -= OnBack;
        }
        /// <summary>
        /// OnBack
        /// 〈返回〉
        /// </summary>
        private void OnBack(MainNGUIType last = null,MainNGUIType now = null) 
        {
            // Master and TempMaster get the disband button and no exit button. Every other duty
            // gets the exit button only.
            switch (GameClient.Client.Me.Guild.MyDuty)
            {
                case GameClient.GuildDuty.TempMaster:
                case GameClient.GuildDuty.Master:
                    {
                        goExitButton.SetActive(false);
                        goDisbandButton.SetActive(true);
                    }
                    break;
                default:
                    {
                        goExitButton.SetActive(true);
                        goDisbandButton.SetActive(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// ApplyMaster
        /// 〈申请会长〉
        /// </summary>
        public void ApplyMaster()
        {
            var state = GameClient.Client.Me.Guild.ApplyMasterState;
            if (state == GameClient.GuildOperationState.OK)
            {
                DialogRootController.instance.ShowDialog(DialogType.Notice, "是否花费" + GameClient.Client.Me.Guild.ApplyMasterCost + "钻石申请成为会长？"
                    ,
                    () =>
                    {
                        DialogRootController.instance.CloseDialog();
                        // The gem amount is compared with ApplyMasterCost again after
                        // confirmation. If the player has too few gems, the dialog is already
                        // closed and no request is sent.
                        if (GameClient.Client.Me.Gem.Amount >= GameClient.Client.Me.Guild.ApplyMasterCost)
                        {
                            GameClient.Client.Me.Guild.ApplytoMaster((st) =>
                            {
                                if (st == GameClient.GuildOperationState.OK)
                                {
                                    DialogRootController.instance.ShowTipDialog("恭喜您已成为新的会长");
                                }
                                else
                                {
                                    GuildCallBackMsg.ShowCallBack(st);
                                }
                            });
                        }
                    },
                    null, (int)AlertDialog.AlertType.DOUBLE, "确 定", "取 消");
            }
            else if (state == GameClient.GuildOperationState.NoGem)
            {
                // Reached when the precomputed state is NoGem. Confirming closes this notice and
                // opens the diamond info screen instead of sending any request.
                DialogRootController.instance.ShowDialog(DialogType.Notice, "申请会长需花费" + GameClient.Client.Me.Guild.ApplyMasterCost + "钻石，您的钻石不足!\n是否充值？",
                    () =>
                    {
                        DialogRootController.instance.CloseDialog();
                        UIInfo.ShowDiamondInfo();
                    },
                    null, (int)AlertDialog.AlertType.DOUBLE, "确 定", "取 消");
            }
            else
            {
                GuildCallBackMsg.ShowCallBack(state);
            }
        }
    }
}
