/*
 * Guild campaign entry button. While enabled, it keeps its red point in step with the current
 * guild chapter's notify mark through OnChange. With no chapter, the red point is simply hidden. A
 * click first refreshes team campaign progress. If the battle is open, players of Elder duty or
 * higher are asked about resetting a cleared chapter, and everyone else goes straight to the
 * adventure menu in team mode. If the battle is not open, Elder or higher opens the difficulty
 * dialog, and others get a tip.
 */
namespace UI
{
    using UnityEngine;
    using GameClient;

    public class GuildBattleButton : MonoBehaviour
    {        
        public GameObject redPoint;

        #region 活动
        void OnEnable()
        {
            // Without a current chapter nothing is subscribed, so the point is just hidden.
            if (Client.Campaign.CurrentGuildChapter == null)
            {
                SetRedPoint(false);
            }
            else
            {
                // SetRedPoint matches the OnChange signature, taking the new bool show state.
                Client.Campaign.CurrentGuildChapter.NotifyMark.OnChange += SetRedPoint;
            }
        }

        void OnDisable()
        {
            if (Client.Campaign.CurrentGuildChapter == null)
            {
                SetRedPoint(false);
            }
            else
            {
                // Removal mirrors the subscription in OnEnable.
                Client.Campaign.CurrentGuildChapter.NotifyMark.OnChange -= SetRedPoint;
            }
        }
        #endregion

        #region 点击事件
        void OnClick()
        {
            // When the progress request reports false, nothing happens and no message is shown.
            Client.Campaign.GetTeamCampaignProgress(delegate (bool ret)
            {
                if (ret)
                {
                    // CurrentGuildChapter is read after the progress refresh, so it reflects the
                    // fetched state.
                    if (Client.Campaign.CurrentGuildChapter.isBattleOpen)
                    {
                        //成功后判断是否要弹窗
                        if (Client.Campaign.CurrentGuildChapter.CampResetEnable && Client.Me.Guild.MyDuty >= GuildDuty.Elder)
                        {
                            // Only a resettable chapter combined with Elder duty or higher gets
                            // this question. The first callback opens the difficulty dialog, and
                            // the second closes the notice and enters the adventure menu like the
                            // plain branch below. The >= test relies on GuildDuty ordering.
                            DialogRootController.instance.ShowDialog(DialogType.Notice, "当前副本已通关，是否重置公会副本？", delegate 
                            {
                                DialogRootController.instance.ShowDialog(DialogType.GuildBattleDiff);
                            }, delegate 
                            {
                                DialogRootController.instance.CloseDialog();

                                AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                                // BattleLevel is cleared and ShowChapterType set to Team before
                                // ShowMenu, so the adventure menu is set up for team chapters when
                                // it opens.
                                UIInfo.BattleLevel = null;
                                UIInfo.ShowChapterType = CampaignType.Team;
                                BackGroundMovement.instance.HideTipObject();
                                MenuRootController.instance.ShowMenu(MenuType.Adventure);
                            }, 2, "确 定", "取 消");
                        }
                        else
                        {
                            AudioController.Instance.SetAudio(AudioName.Audio_Normal_Button, false, AudioState.Play);
                            UIInfo.BattleLevel = null;
                            UIInfo.ShowChapterType = CampaignType.Team;
                            BackGroundMovement.instance.HideTipObject();
                            MenuRootController.instance.ShowMenu(MenuType.Adventure);
                        }
                    }
                    else
                    {
                        //成功后判断是否要弹窗
                        if (Client.Me.Guild.MyDuty >= GuildDuty.Elder)
                        {
                            // Starting the campaign goes through the difficulty dialog, which is
                            // open only to Elder duty or higher.
                            DialogRootController.instance.ShowDialog( DialogType.GuildBattleDiff);
                        }
                        else
                        {
                            // The tip says Elder or higher duty is needed to open the guild
                            // campaign.
                            DialogRootController.instance.ShowTipDialog("需要长老及以上权限开启公会副本");
                        }
                    }
                }
            });                      
        }
        #endregion
        #region 方法
        /// <summary>
        /// 设置红点
        /// </summary>
        /// <param name="isShow"></param>
        void SetRedPoint(bool isShow)
        {
            redPoint.SetActive(isShow);
        }
        #endregion
    }
}
