/*
 * Enters a melee PVP mode: UpdateInfo stores the mode and enables the button when heroes are
 * available. A click offers a gem reset of the fight cooldown, opens the team menu or explains why
 * entry is blocked.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class PVPModeEnterButton : MonoBehaviour
    {
        private MeleeInfo info;
        private bool canEnter;
        public CommonButton button;

        public void UpdateInfo(GameClient.MeleeInfo _info)
        {
            info = _info;
            canEnter = false;

            if (info != null)
            {
                // Entry is allowed only with a non-null info that has at least one available hero.
                canEnter = info.GetAvailableHeros().Count > 0;
            }
            button.IsEnable = canEnter;
        }

        private void OnClick()
        {
            // The cooldown check comes first, so an active cooldown leads to the reset offer even
            // when heroes are available.
            if (info.PlayCDTime > 0)
            {
                if (Client.Melee.GetResetCDFunc().Unlocked)
                {
                    DialogRootController.instance.ShowDialog(DialogType.Notice, "当前场次无法进入，是否花费 " + info.ResetCDGemCost + " 钻石立即重置战斗CD？", () =>
                    {
                        DialogRootController.instance.CloseDialog();
                        // Gems and cooldown are checked again inside the confirm callback, because
                        // either may have changed while the dialog was open.
                        if (info.ResetCDGemCost > Client.Me.Gem.Amount)
                        {
                            UIInfo.ShowNoGemTip();
                        }
                        else if (info.PlayCDTime <= 0)
                        {
                            DialogRootController.instance.ShowTipDialog("无需重置战斗CD");
                        }
                        else
                        {
                            info.RestCD((isSuccessed) =>
                            {
                                if (isSuccessed)
                                {
                                    DialogRootController.instance.ShowTipDialog("重置战斗CD成功");
                                }
                            });
                        }
                    }, null, 2, "确 定", "取 消");
                }
                else
                {
                    // When the reset function is locked, a tip about unlocking it is shown instead
                    // of the dialog.
                    UIInfo.ShowFuncTip(Client.Melee.GetResetCDFunc());
                }
            }
            else if (info != null && canEnter)
            {
                // The chosen mode is stored in UIInfo.ShowMeleeInfo before the team menu opens.
                UIInfo.ShowMeleeInfo = info;
                MenuRootController.instance.ShowMenu(MenuType.MeleePVPTeam, false, 1);
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("当前无" + info.Data.LevelMin + "~" + info.Data.LevelMax + "级的可出战英雄，无法进入");
            }
        }
    }
}
