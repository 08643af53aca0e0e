/*
 * Fills the serializable carnival reward panel from Client.Carnival.Activity: item icon, detail
 * text, a "progress/goal" label, the button's enabled state and the progress bar. SetInfo caches
 * the activity that SetProgress reads, so SetInfo must run first.
 */
using GameClient;
using System;
using UnityEngine;
namespace UI
{
    [Serializable]
    public class CarnivalReward
    {
        public CommonItemIcon ItemIcon;
        public UILabel txtDesc;
        public UILabel txtProgress;
        public CommonButton RewardButton;
        public UIProgressBar sliProgress;

        private CarnivalActivity CarnivalActivity;
        public void SetInfo()
        {
            CarnivalActivity = Client.Carnival.Activity;
            ItemIcon.SetItemIconData(CarnivalActivity.ItemReward.Data);
            txtDesc.text = CarnivalActivity.Detail;
            txtProgress.text = CarnivalActivity.TaskProgress + "/" + CarnivalActivity.taskGoal;
            RewardButton.IsEnable = CarnivalActivity.CanGetReward;
            SetProgress();
        }

        public void SetProgress()
        {
            // A zero goal leaves the bar unchanged instead of dividing by zero; progress 3 with
            // goal 4 gives 0.75.
            if (CarnivalActivity.taskGoal != 0)
            {
                sliProgress.value = (float)CarnivalActivity.TaskProgress / CarnivalActivity.taskGoal;
            }
        }
    }
}
