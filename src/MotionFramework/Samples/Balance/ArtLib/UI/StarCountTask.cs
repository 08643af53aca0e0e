/*
 * Shows one star-reward chest and claims it on click. The chest is either the campaign's current
 * rank task or the current guild chapter's next box. Whichever Show method ran last sets
 * isGuildBattle, which decides what OnClick checks and claims. After a successful claim, the
 * rewards dialog opens and the same Show method runs again to refresh the chest.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClient;

namespace UI
{
    /// <summary>
    /// 冒险界面的星数宝箱：普通/精英战役为战役总星数任务，公会副本为章节评分宝箱
    /// </summary>
    public class StarCountTask : MonoBehaviour
    {
        public UILabel labProgress;         // 星数进度
        public UIProgressBar progressBar;
        public GameObject goCanGet;         // 可领取提示

        private bool isGuildBattle;

        /// <summary>
        /// 显示战役总星数任务的宝箱
        /// </summary>
        public void ShowBoxReward()
        {
            isGuildBattle = false;
            TaskInfo task = Client.Campaign.GetCurrentRankTask();
            // The chest hides itself when there is no current task.
            gameObject.SetActive(task != null);
            if (task == null)
            {
                return;
            }
            int goal = task.Data.TaskGoal;
            labProgress.text = task.ProgressStr;
            // Progress of 12 against a goal of 30 gives 0.4, clamped to 0..1; a goal of 0 shows a
            // full bar.
            progressBar.value = goal > 0 ? Mathf.Clamp01(task.Progress / (float)goal) : 1f;
            goCanGet.SetActive(task.CanGetReward);
        }

        /// <summary>
        /// 显示公会副本章节评分宝箱
        /// </summary>
        public void ShowGuildBattleBoxReward()
        {
            isGuildBattle = true;
            GuildChapterInfo chapter = Client.Campaign.CurrentGuildChapter;
            // A NextBoxId of 0 hides the chest.
            gameObject.SetActive(chapter != null && chapter.NextBoxId != 0);
            if (chapter == null || chapter.NextBoxId == 0)
            {
                return;
            }
            labProgress.text = chapter.ChapterStar + "/" + chapter.NextBoxStar;
            progressBar.value = chapter.NextBoxStar > 0 ? Mathf.Clamp01(chapter.ChapterStar / (float)chapter.NextBoxStar) : 1f;
            // The chest becomes claimable once the chapter's stars reach the next box's threshold.
            goCanGet.SetActive(chapter.ChapterStar >= chapter.NextBoxStar);
        }

        /// <summary>
        /// 点击宝箱领取奖励
        /// </summary>
        private void OnClick()
        {
            if (isGuildBattle)
            {
                GuildChapterInfo chapter = Client.Campaign.CurrentGuildChapter;
                // State is read again at click time, because it may have changed since the last
                // Show.
                if (chapter == null || chapter.ChapterStar < chapter.NextBoxStar)
                {
                    DialogRootController.instance.ShowTipDialog("评分不足，无法领取");
                    return;
                }
                // Only a successful reply shows rewards and refreshes; a failure leaves the chest
                // unchanged.
                chapter.GetTeamReward((ret, list) =>
                {
                    if (ret)
                    {
                        ShowRewards(list);
                        ShowGuildBattleBoxReward();
                    }
                });
            }
            else
            {
                TaskInfo task = Client.Campaign.GetCurrentRankTask();
                if (task == null || !task.CanGetReward)
                {
                    DialogRootController.instance.ShowTipDialog("星数不足，无法领取");
                    return;
                }
                task.GetReward((ret, list) =>
                {
                    if (ret)
                    {
                        ShowRewards(list);
                        ShowBoxReward();
                    }
                });
            }
        }

        private void ShowRewards(List<RewardItemInfo> list)
        {
            // The shared UIInfo fields are set before the GetItem dialog is opened.
            UIInfo.ShowRewardItemInfoList = list;
            UIInfo.GetItemDialogTitle = "恭喜获得";
            DialogRootController.instance.ShowDialog(DialogType.GetItem, false);
        }
    }
}
