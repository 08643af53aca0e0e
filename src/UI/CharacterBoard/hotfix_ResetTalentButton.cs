/*
 * Shows a confirmation dialog that quotes the gem cost of resetting the shown hero's talents. On
 * confirm it checks the reset state and then performs the reset, shows the no-gem tip, or reports
 * that no reset is needed. A nested handler object carries the soul stone count captured before
 * the reset into the result callback, so the success message can report it once the reset answers.
 * Every method first checks its static XLua hotfix delegate and runs that instead of its own body
 * when one is set.
 */
namespace UI
{
    using GameClient;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class ResetTalentButton : MonoBehaviour
    {
        /// <summary>
        /// Static XLua hotfix delegates, one per method. Each stays null unless a hotfix assigns
        /// it, and while it is null the C# body runs.
        /// </summary>
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        [CompilerGenerated]
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnClick;
        [CompilerGenerated]
        private static __Gen_Hotfix_Delegate64 __Hotfix0_OnResetConfirm;

        public ResetTalentButton()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }

        private void OnClick()
        {
            if (__Hotfix0_OnClick != null)
            {
                __Hotfix0_OnClick.Invoke(this);
            }
            else
            {
                // OnResetConfirm is static, so the confirm path reads the hero again from
                // UIInfo.ShowHeroInfo rather than from this button.
                DialogRootController.instance.ShowDialog(DialogType.Notice, "是否花费" + UIInfo.ShowHeroInfo.ResetTalentGemCost + "钻石重置天赋加点？", new Action(ResetTalentButton.OnResetConfirm), null, 2, "确 定", "取 消");
            }
        }

        private static void OnResetConfirm()
        {
            if (__Hotfix0_OnResetConfirm != null)
            {
                __Hotfix0_OnResetConfirm();
            }
            else
            {
                // The confirm dialog is closed first in every state, including the states that
                // only show a tip.
                DialogRootController.instance.CloseDialog();
                ResetTalentState resetTalentState = UIInfo.ShowHeroInfo.GetResetTalentState();
                ResetResultHandler handler = new ResetResultHandler();
                switch (resetTalentState)
                {
                    case ResetTalentState.CanReset:
                        // The used soul stone count is captured before ResetTalent is called, so
                        // the success message shows the value as it stood before the reset rather
                        // than whatever Rank holds when the callback fires.
                        handler.soulCount = UIInfo.ShowHeroInfo.Rank.CurrentUsedSoulStone;
                        UIInfo.ShowHeroInfo.ResetTalent(new Action<bool>(handler.OnResetResult));
                        break;

                    case ResetTalentState.NoGem:
                        UIInfo.ShowNoGemTip();
                        break;

                    case ResetTalentState.NoNeed:
                        DialogRootController.instance.ShowTipDialog("天赋未升级，不用重置");
                        break;
                }
            }
        }

        /// <summary>
        /// Holds per-reset state for the asynchronous result callback; a new instance is created on
        /// each confirm.
        /// </summary>
        private sealed class ResetResultHandler
        {
            internal int soulCount;
            [CompilerGenerated]
            private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
            [CompilerGenerated]
            private static __Gen_Hotfix_Delegate66 __Hotfix0_OnResetResult;
            [CompilerGenerated]
            private static __Gen_Hotfix_Delegate64 __Hotfix0_OnRewardConfirm;

            public ResetResultHandler()
            {
                if (_c__Hotfix0_ctor != null)
                {
                    _c__Hotfix0_ctor(this);
                }
            }

            internal void OnResetResult(bool ret)
            {
                if (__Hotfix0_OnResetResult != null)
                {
                    __Hotfix0_OnResetResult(this, ret);
                }
                else if (ret)
                {
                    // Only a true result shows the message and refreshes the board, and a false
                    // result does nothing. For example, with 30 stones captured the text reports
                    // 30.
                    DialogRootController.instance.ShowDialog(DialogType.Notice, "天赋重置成功，获得了 " + this.soulCount + " 个灵魂石", new Action(ResetResultHandler.OnRewardConfirm), null, 1, "确 定", "取 消");
                    CharacterBoard.instance.DataUpdate();
                }
            }

            private static void OnRewardConfirm()
            {
                if (__Hotfix0_OnRewardConfirm != null)
                {
                    __Hotfix0_OnRewardConfirm();
                }
                else
                {
                    DialogRootController.instance.CloseDialog();
                }
            }
        }
    }
}
