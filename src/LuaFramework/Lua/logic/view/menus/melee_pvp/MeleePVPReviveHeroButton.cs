/*
 * Handles reviving all melee heroes. It refuses when no hero is dead, asks to confirm a free
 * revive while free times remain, and otherwise offers a paid revive for ReviveGemCost gems. On a
 * successful callback, either path shows a tip and refreshes MeleePVPBoard.
 */
using GameClient;
using UnityEngine;

namespace UI
{
    public class MeleePVPReviveHeroButton : MonoBehaviour
    {
        private void OnClick()
        {
            if (!Client.Melee.IsAnyHeroDead)
            {
                DialogRootController.instance.ShowTipDialog("您当前没有英雄阵亡，无需复活");
                return;
            }

            if (Client.Melee.RemainFreeReviveTimes > 0)
            {
                DialogRootController.instance.ShowDialog(
                    DialogType.Notice,
                    "是否确定复活所有英雄？", 
                    delegate {
                        // Closes the notice before requesting the free revive. The tip and board
                        // refresh run only when the callback reports success; a failure shows
                        // nothing here.
                        DialogRootController.instance.CloseDialog();
                        Client.Melee.ReviveFree(delegate(bool isSuccessed) {
                            if (isSuccessed)
                            {
                                DialogRootController.instance.ShowTipDialog("所有英雄已复活");
                                MeleePVPBoard.instance.UpdateShow();
                            }
                        });
                    },
                    null ,
                    2, 
                    "确 定",
                    "取 消");
            }
            else
            {
                // The prompt counts today's paid revives starting from one. For example, with
                // TodayPayReviveTime at 2 it calls this the third purchase.
                DialogRootController.instance.ShowDialog(
                    DialogType.Notice, 
                    "这是您今天第" + (Client.Melee.TodayPayReviveTime + 1) + "次购买复活\n是否要支付 " + Client.Melee.ReviveGemCost + " 钻石购买复活？",
                    delegate
                    {
                        DialogRootController.instance.CloseDialog();
                        // Free times are checked again when confirm is pressed, not only when the
                        // prompt opened. If some remain, the purchase is refused with a tip.
                        if (Client.Melee.RemainFreeReviveTimes <= 0)
                        {
                            // The gem amount is cast to int and must be at least ReviveGemCost.
                            // Otherwise the no-gem tip is shown and Revive is never called.
                            if ((int)Client.Me.Gem.Amount < Client.Melee.ReviveGemCost)
                            {
                                UIInfo.ShowNoGemTip();
                            }
                            else
                            {
                                Client.Melee.Revive(delegate(bool isSuccessed)
                                {
                                    if (isSuccessed)
                                    {
                                        DialogRootController.instance.ShowTipDialog("所有英雄已复活");
                                        MeleePVPBoard.instance.UpdateShow();
                                    }
                                });
                            }
                        }
                        else
                        {
                            DialogRootController.instance.ShowTipDialog("复活次数有剩余，无需购买复活");
                        }
                    },
                    null,
                    2,
                    "确 定",
                    "取 消");
            }

        }
    }
}
