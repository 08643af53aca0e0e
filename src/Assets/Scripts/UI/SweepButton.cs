/*
 * Sweep button for the level held in UIInfo.BattleLevel, which can be a CampaignInfo or a
 * TrialInfo. UpdateInfo runs on enable and after each successful sweep: it picks the level type,
 * clears the gem flag and sets count and the label text. OnClick checks the multi-sweep and
 * gem-sweep unlocks and decides whether gems pay for the sweep. UseSweep checks the sweep state,
 * asks for confirmation when gems are used, runs the sweep and on success shows the result dialog.
 * Campaign and trial levels follow the same steps.
 */
using UnityEngine;
using GameClient;

namespace UI
{
    public class SweepButton : MonoBehaviour
    {
        /// <summary>
        /// Sweeps per click; UpdateInfo overwrites it on multi-sweep buttons, while a single-sweep
        /// button keeps the inspector value.
        /// </summary>
        public int count = 1;
        public UILabel labButtonText;
        public bool isMultiSweep;                   ///< 是否多次扫荡按钮
        public CommonButton commonButton;

        /// <summary>
        /// Set by OnClick when tickets are missing or too few and gem sweeping is unlocked; only
        /// UpdateInfo sets it back to false.
        /// </summary>
        private bool isUseGem;
        /// <summary>
        /// UpdateInfo leaves at most one of campaignInfo and trialInfo set; OnClick and UseSweep
        /// test campaignInfo first.
        /// </summary>
        private CampaignInfo campaignInfo;
        private TrialInfo trialInfo;

        void OnEnable()
        {
            UpdateInfo();
        }

        void OnClick()
        {
            if (campaignInfo != null)
            {
                if (isMultiSweep && !campaignInfo.GetMultiSweepFunc().Unlocked)
                {
                    UIInfo.ShowFuncTip(campaignInfo.GetMultiSweepFunc());
                    return;
                }
                // Gems are used when the player has no ticket item, or has fewer tickets than
                // count and gem sweep is unlocked; for example, 3 tickets with count 10 and gem
                // sweep unlocked means gems. With no ticket item and gem sweep locked, the unlock
                // tip is shown and nothing is swept.
                if (Client.Me.SweepTicket == null || (Client.Me.SweepTicket.Amount < count && campaignInfo.GetGemSweepFunc().Unlocked))
                {
                    isUseGem = true;
                    if (!campaignInfo.GetGemSweepFunc().Unlocked)
                    {
                        UIInfo.ShowFuncTip(campaignInfo.GetGemSweepFunc());
                        return;
                    }
                }

                UseSweep();
            }
            else if (trialInfo != null)
            {
                if (isMultiSweep && !trialInfo.GetMultiSweepFunc().Unlocked)
                {
                    UIInfo.ShowFuncTip(trialInfo.GetMultiSweepFunc());
                    return;
                }
                // Same ticket and gem rule as the campaign branch, using the trial's unlock
                // checks.
                if (Client.Me.SweepTicket == null || (Client.Me.SweepTicket.Amount < count && trialInfo.GetGemSweepFunc().Unlocked))
                {
                    isUseGem = true;
                    if (!trialInfo.GetGemSweepFunc().Unlocked)
                    {
                        UIInfo.ShowFuncTip(trialInfo.GetGemSweepFunc());
                        return;
                    }
                }

                UseSweep();
            }
        }
        private void UseSweep()
        {
            if (campaignInfo != null)
            {
                // Only CanEnter goes on to sweep; any other state is passed to CampaignEnterMsg,
                // which shows its message.
                CampaignEnterState result = campaignInfo.GetSweepState(count, isUseGem);
                if (result == CampaignEnterState.CanEnter)
                {
                    if (isUseGem)
                    {
                        // The cost shown is the per-sweep gem cost times count, for example 20 × 5
                        // = 100 diamonds, and the sweep runs only after the player confirms.
                        DialogRootController.instance.ShowDialog(DialogType.Notice, "是否支付" + campaignInfo.SweepGemCost * count + "钻石扫荡关卡" + count + "次？",
                            () =>
                            {
                                DialogRootController.instance.CloseDialog();
                                campaignInfo.Sweep(count, isUseGem, (ret, sweepResult) =>
                                {
                                    if (ret)
                                    {
                                        // The result is handed to the sweep dialog through UIInfo,
                                        // and UpdateInfo refreshes count and label because tickets
                                        // or remaining plays have changed.
                                        UIInfo.ShowSweepResult = sweepResult;
                                        DialogRootController.instance.ShowDialog(DialogType.Sweep, false);
                                        UpdateInfo();
                                    }
                                });
                            });
                    }
                    else
                    {
                        campaignInfo.Sweep(count, isUseGem, (ret, sweepResult) =>
                        {
                            if (ret)
                            {
                                UIInfo.ShowSweepResult = sweepResult;
                                DialogRootController.instance.ShowDialog(DialogType.Sweep, false);
                                UpdateInfo();
                            }
                        });
                    }
                }
                else
                {
                    CampaignEnterMsg.ShowEnterState(result);
                }
            }
            else if (trialInfo != null)
            {
                // Mirrors the campaign path with the trial's sweep state, gem cost and sweep call.
                CampaignEnterState result = trialInfo.GetSweepState(count, isUseGem);
                if (result == CampaignEnterState.CanEnter)
                {
                    if (isUseGem)
                    {
                        DialogRootController.instance.ShowDialog(DialogType.Notice, "是否支付" + trialInfo.SweepGemCost * count + "钻石扫荡关卡" + count + "次？", 
                            () =>{
                            DialogRootController.instance.CloseDialog();
                            trialInfo.Sweep(count, isUseGem, (ret, sweepResult) =>
                            {
                                if (ret)
                                {
                                    UIInfo.ShowSweepResult = sweepResult;                                    
                                    DialogRootController.instance.ShowDialog(DialogType.Sweep, false);
                                    UpdateInfo();
                                }
                            });
                        });
                    }
                    else
                    {
                        trialInfo.Sweep(count, isUseGem, (ret, sweepResult) =>
                        {
                            if (ret)
                            {
                                UIInfo.ShowSweepResult = sweepResult;
                                DialogRootController.instance.ShowDialog(DialogType.Sweep, false);
                                UpdateInfo();
                            }
                        });
                    }
                }
                else
                {
                    CampaignEnterMsg.ShowEnterState(result);
                }
            }
        }

        /// <summary>
        /// 更新按钮上的文字
        /// </summary>
        public void UpdateInfo()
        {
            isUseGem = false;
            // The type test is exact, so a subclass of either type matches neither branch and the
            // button keeps its previous state.
            if (UIInfo.BattleLevel.GetType() == typeof(CampaignInfo))
            {
                campaignInfo = UIInfo.BattleLevel as CampaignInfo;
                trialInfo = null;
                if (isMultiSweep)
                {
                    // Elite stages sweep as many times as plays remain; for example, 0 plays left
                    // shows "cannot sweep".
                    if (campaignInfo.Data.CampaignType == CampaignType.Elite)		
                    {
                        count = campaignInfo.RemainPlayTimes;
                        if (count <= 0)
                        {
                            labButtonText.text = "无法扫荡";
                        }
                        else
                        {
                            labButtonText.text = "扫荡" + count + "次";
                        }
                    }
                    else
                    {
                        
                        // Other stages sweep up to 10 times, or fewer when tickets are short: 7
                        // tickets gives 7, 25 tickets gives 10, and no ticket item gives 10.
                        if (Client.Me.SweepTicket != null && Client.Me.SweepTicket.Amount < 10)
                        {
                            count = (int)Client.Me.SweepTicket.Amount;
                        }
                        else
                        {
                            count = 10;
                        }

                        if (count <= 0)
                        {
                            labButtonText.text = "无法扫荡";
                        }
                        else
                        {
                            labButtonText.text = "扫荡" + count + "次";
                        }
                        
                    }
                }
                else
                {
                    // A single-sweep button only shows "sweep" and keeps its own count.
                    labButtonText.text = "扫荡";
                }
            }
            else if (UIInfo.BattleLevel.GetType() == typeof(TrialInfo))
            {
                trialInfo = UIInfo.BattleLevel as TrialInfo;
                campaignInfo = null;
                if (isMultiSweep)
                {
                    // A trial sweeps as many times as the chapter has plays left, reduced to the
                    // ticket count when tickets are fewer; 5 plays with 3 tickets gives 3.
                    count = trialInfo.Data.Chapter.RemainPlayTimes;
                    if (count > 0 && Client.Me.SweepTicket != null && Client.Me.SweepTicket.Amount < count)
                    {
                        count = (int)Client.Me.SweepTicket.Amount;
                    }
                    if (count <= 0)
                    {
                        labButtonText.text = "无法扫荡";
                    }
                    else
                    {
                        labButtonText.text = "扫荡" + count + "次";
                    }
                }
                else
                {
                    labButtonText.text = "扫荡";
                }
            }
        }

    }
}
