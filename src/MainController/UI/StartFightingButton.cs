/*
 * Starts or prepares a fight for the level stored in UIInfo.BattleLevel, branching on its exact
 * runtime type. For campaign and trial levels it sets the fight class, then starts directly when
 * the team has one hero and only one is available, or otherwise opens the fight-prepare menu.
 * Guild campaign levels are first checked for a full clear and for remaining attempts. They then
 * call EnterPrepare and continue in its callback only when the prepare state is None.
 */
using UnityEngine;
using GameClient;
using System;

namespace UI
{
	public class StartFightingButton : MonoBehaviour
	{
		void OnClick()
		{
            // GetType compares exact types, so a subclass of these info types matches none of the
            // branches and the click does nothing.
            if (UIInfo.BattleLevel.GetType() == typeof(CampaignInfo))
            {
                UIInfo.FightClass = FightPrepareClass.Adventure;
				
                //如果副本队伍中只有一个上阵英雄且玩家只有一个英雄，那么可以直接进入副本
                if (Client.Campaign.Team.ActualCount == 1 && Client.Me.MyHerosCount == 1)
                {
                    CampaignEnterState state = ((CampaignInfo)UIInfo.BattleLevel).GetEnterState();
                    // Any state other than CanEnter is shown to the player instead of starting the
                    // game.
                    if (state == CampaignEnterState.CanEnter)
                    {
                        ((CampaignInfo)UIInfo.BattleLevel).StartGame();
                    }
                    else
                    {
                        CampaignEnterMsg.ShowEnterState(state);
                    }                   
                }
                else
                {
                    MenuRootController.instance.ShowMenu(MenuType.FightPrepare);
                }
            }
            else if (UIInfo.BattleLevel.GetType() == typeof(TrialInfo))
            {
                UIInfo.FightClass = FightPrepareClass.Trials;				
                
                TrialInfo info = UIInfo.BattleLevel as TrialInfo;
                CampaignEnterState state = info.GetEnterState();
                // Trials count the heroes available to the trial rather than all owned heroes.
                if (info.Team.ActualCount == 1 && info.GetAvailableHeros().Count == 1)
                {
                    Debug.LogError("*********Team:" + info.Team.ActualCount + ";my hero:" + info.GetAvailableHeros().Count);
                    if (state == CampaignEnterState.CanEnter)
                    {
                        info.StartGame();
                    }
                    else
                    {
                        CampaignEnterMsg.ShowEnterState(state);
                    }
                }
                else
                {
                    MenuRootController.instance.ShowMenu(MenuType.FightPrepare);
                }
			}
            else if (UIInfo.BattleLevel.GetType() == typeof(GuildCampaignInfo))
            {
                GuildCampaignInfo battleInfo = UIInfo.BattleLevel as GuildCampaignInfo;
                // A clear rank of 3 or zero remaining attempts stops the click before EnterPrepare
                // is called.
                if (battleInfo.ClearRank == 3)
                {
                    DialogRootController.instance.ShowTipDialog("当前副本已通关");
                    return;                    
                }
                if (battleInfo.RemainPlayTimes <= 0)
                {
                    DialogRootController.instance.ShowTipDialog("剩余挑战次数不足");
                    return;
                }
                battleInfo.EnterPrepare(ret =>
                {
                    // A false result ends the callback without any message.
                    if (ret)
                    {
                        if (battleInfo.PrepareState == CampaignPrepareState.None)
                        {
                            UIInfo.FightClass = FightPrepareClass.Adventure;						
                            // The direct-start check uses the regular campaign team and the total
                            // hero count, the same as for normal campaigns.
                            if (Client.Campaign.Team.ActualCount == 1 && Client.Me.MyHerosCount == 1)
                            {
                                CampaignEnterState state = ((CampaignInfo)UIInfo.BattleLevel).GetEnterState();
                                if (state == CampaignEnterState.CanEnter)
                                {
                                    battleInfo.StartGame();
                                }
                                else
                                {
                                    CampaignEnterMsg.ShowEnterState(state);
                                }                   
                            }
                            else
                            {
                                // Records the prepare start time from the system clock before
                                // opening the prepare menu.
                                battleInfo.PrepareTimeStamp = Client.System.NowTimeStamp;
                                MenuRootController.instance.ShowMenu(MenuType.FightPrepare);
                            }
                        }
                        else
                        {
                            // Any non-None state other than InPrepare is reported as another
                            // player fighting, and the level dialog's player panel is updated with
                            // the holding player.
                            string strTip = battleInfo.PrepareState == CampaignPrepareState.InPrepare ? "其他玩家正在准备，请稍后再试" : "其他玩家正在战斗，请稍后再试";
                            DialogRootController.instance.ShowTipDialog(strTip);
                            GameLevelInfoDialog.instance.playerInfo.SetData(battleInfo.BattlePlayer, battleInfo.PrepareState);
                        }
                        
                    }
                });
            }
		}






	}
	
	
}
