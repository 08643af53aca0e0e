/*
 * Shows one task row in an activity list and handles its claim button. SetItemData stores the task
 * and sets the name and the go-to target. It then uses the task's state to set the progress label,
 * the two status tags, the go-to button's visibility and the claim button's enabled state, and
 * places one reward icon per reward entry. Reward icons are kept in a private list and reused by
 * index across calls, so RefreshData can re-run SetItemData on the stored task. OnClick claims the
 * reward when the task is Completed; in the other handled states it shows a tip explaining why
 * nothing can be claimed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace UI
{
    public class AnnouncementTaskItem : MonoBehaviour
    {
        public UIWidget widThis;
        public Color32 nameColor = new Color32(77, 51, 37, 255);

        public UILabel labName;
        public UILabel labProgress;
        public UISprite sprCompletedTag;
        public UISprite sprGetRewardTag;
        public TaskGoToButton goToButton;

        public CommonButton button;

        public Transform posReward;
        /// <summary>
        /// Horizontal space added after each icon's sprite width when reward icons are placed in a
        /// row.
        /// </summary>
        public float gapWidth = 50;

        /// <summary>
        /// Reward icons created so far, reused by index on later calls; icons beyond the current
        /// reward count are hidden, not removed.
        /// </summary>
        private List<CommonItemIcon> listReward = new List<CommonItemIcon>();

        /// <summary>
        /// Task last passed to SetItemData; while it is null, OnClick does nothing and RefreshData
        /// returns at once.
        /// </summary>
        private GameClient.TaskInfo info;

        public void OnClick()
        {
            if (info != null)
            {
                switch (info.State)
                {
                    case GameClient.TaskState.Completed:
                        // The callback runs when the claim answers, and nothing happens unless it
                        // reports success.
                        info.GetReward((ret, itemsList) =>
                        {
                            if (ret)
                            {
                                // The reward dialog title reads "Task completed: " followed by the
                                // task's name, and it lists the items returned by the claim.
                                UIInfo.GetItemDialogTitle = "完成任务：" + info.Data.Name;
                                UIInfo.ShowRewardItemInfoList = itemsList;
                                DialogRootController.instance.ShowDialog(DialogType.GetItem, false);

                                // Either task dialog may be closed, hence the instance checks;
                                // each open one is asked to update its task info.
                                if (TaskDialog.instance != null)
                                    TaskDialog.instance.UpdateTaskInfo();

                                if (DailyTaskDialog.instance != null)
                                    DailyTaskDialog.instance.UpdateTaskInfo();
                            }
                        });
                        break;
                    case GameClient.TaskState.Rewarded:
                        // Tip: reward already claimed.
                        DialogRootController.instance.ShowTipDialog("奖励已领取");
                        break;
                    case GameClient.TaskState.Doing:
                        // Doing and Fail both show the same tip, "task not yet completed".
                        DialogRootController.instance.ShowTipDialog("任务尚未完成");
                        break;
                    case GameClient.TaskState.Locked:
                        // Tip: task not yet opened.
                        DialogRootController.instance.ShowTipDialog("任务尚未开启");
                        break;
                    case GameClient.TaskState.Fail:
                        DialogRootController.instance.ShowTipDialog("任务尚未完成");
                        break;
                }
            }
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="_info"></param>
        public void SetItemData(GameClient.TaskInfo _info)
        {
            // A null task leaves both the row and the stored task unchanged.
            if (_info == null)
                return;

            info = _info;

            if (labName != null)
                labName.text = info.Data.Name;

            // The row's GameObject is renamed to the task ID so rows can be told apart by name.
            gameObject.name = info.Data.ID.ToString();

            // The go-to target is set on every call; the state switch below decides whether the
            // button is visible.
            goToButton.SetData(info.Data.GotoViewName, info.Data.GotoViewArgs, info.Data.GotoBtnText);

            switch (info.State)
            {
                // Completed: the progress text is hidden, the claim tag is shown, the go-to button
                // is hidden and the claim button is enabled.
                case GameClient.TaskState.Completed:
                    if (labProgress != null)
                    {
                        labProgress.text = string.Empty;
                        labProgress.alpha = 0;
                    }
                    if (sprGetRewardTag != null)
                        sprGetRewardTag.alpha = 1;
                    if (sprCompletedTag != null)
                        sprCompletedTag.alpha = 0;

                    goToButton.gameObject.SetActive(false);

                    if (button != null)
                        button.IsEnable = true;

                    break;
                case GameClient.TaskState.Rewarded:
                    if (labProgress != null)
                    {
                        labProgress.text = string.Empty;
                        labProgress.alpha = 0;
                    }
                    if (sprGetRewardTag != null)
                        sprGetRewardTag.alpha = 0;
                    if (sprCompletedTag != null)
                        sprCompletedTag.alpha = 1;

                    goToButton.gameObject.SetActive(false);

                    if (button != null)
                        button.IsEnable = true;

                    break;
                case GameClient.TaskState.Doing:
                    if (labProgress != null)
                    {
                        labProgress.text = info.ProgressStr;
                        labProgress.alpha = 1;
                    }
                    if (sprGetRewardTag != null)
                        sprCompletedTag.alpha = 0;
                    if (sprCompletedTag != null)
                        sprGetRewardTag.alpha = 0;

                    // The go-to button appears only when the task names a view to open.
                    goToButton.gameObject.SetActive(!string.IsNullOrEmpty(info.Data.GotoViewName));

                    if (button != null)
                        button.IsEnable = true;

                    break;
                case GameClient.TaskState.Locked:
                    if (labProgress != null)
                    {
                        // Locked shows the "not opened" text and disables the claim button.
                        labProgress.text = "未开启";
                        labProgress.alpha = 1;
                    }
                    if (sprGetRewardTag != null)
                        sprCompletedTag.alpha = 0;
                    if (sprCompletedTag != null)
                        sprGetRewardTag.alpha = 0;

                    goToButton.gameObject.SetActive(!string.IsNullOrEmpty(info.Data.GotoViewName));

                    if (button != null)
                        button.IsEnable = false;

                    break;
                case GameClient.TaskState.Fail:
                    if (labProgress != null)
                    {
                        labProgress.text = "未完成";
                        labProgress.transform.parent.gameObject.SetActive(true);
                    }
                    if (sprGetRewardTag != null)
                        sprCompletedTag.alpha = 0;
                    if (sprCompletedTag != null)
                        sprGetRewardTag.alpha = 0;

                    goToButton.gameObject.SetActive(false);

                    if (button != null)
                        button.IsEnable = false;

                    break;
            }

            // One icon per reward entry. When the list is empty the whole block is skipped, so
            // icons from an earlier call keep whatever state they had.
            var list = info.Data.RewardList;

            if (list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] == null)
                        continue;

                    // Entries before i that were null were skipped without creating icons, so this
                    // loop fills the gap and hides the fillers; only the icon for index i is used.
                    // Example: three entries with the second null and no icons yet: i=0 creates
                    // icon 0; at i=2 two icons are added, the first hidden and the second used for
                    // index 2.
                    if (listReward.Count <= i)
                    {
                        while (listReward.Count <= i)
                        {
                            GameObject go = MainNGUIController.Instance.LoadMenuAsGameObject(posReward, ListItemName.AnnounceIconItem.ToString());
                            CommonItemIcon item = go.GetComponent<CommonItemIcon>();
                            listReward.Add(item);
                            if (listReward.Count <= i)
                                item.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        // Surplus icons are hidden when the last entry is reached with an icon
                        // that already exists; for example, going from five rewards to three hides
                        // icons 3 and 4.
                        if (i == list.Count - 1)
                        {
                            for (int n = list.Count; n < listReward.Count; n++)
                            {
                                listReward[n].gameObject.SetActive(false);
                            }
                        }
                    }

                    // A reused icon may have been hidden by an earlier call with a longer list.
                    if (!listReward[i].gameObject.activeSelf)
                        listReward[i].gameObject.SetActive(true);

                    listReward[i].SetItemIconData(list[i].Data, list[i].Amount);
                    // Icons sit in one row at i times (sprite width + gapWidth); with width 80 and
                    // gap 50, index 2 lands at x = 260. A null entry keeps its slot, leaving a
                    // gap.
                    listReward[i].transform.SetLocalPositionX(i * (listReward[i].sprIcon.width + gapWidth));
                    listReward[i].labName.color = nameColor;
                }
            }
        }

        /// <summary>
        /// Reapplies the stored task to the row; does nothing before the first SetItemData.
        /// </summary>
        public void RefreshData()
        {
            SetItemData(info);
        }
    }
}
