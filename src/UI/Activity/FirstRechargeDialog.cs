/*
 * Drives the first-recharge dialog. Show stores the activity in a static field and opens the
 * dialog, and SetData reads it each time the dialog is enabled. SetData takes the activity's first
 * non-null task, places the task's reward icons, and sets the claim and go-to buttons. It runs
 * again whenever navigation returns to this dialog. getRewardBtn claims the reward when the task
 * is Completed, or shows a tip explaining why it cannot.
 */
using GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class FirstRechargeDialog : MonoBehaviour
    {
        public GameObject goRewardButton;

        /// <summary>
        /// Shared between Show and the dialog instance; Show must set it before the dialog becomes
        /// enabled, because SetData reads it at once.
        /// </summary>
        public static ActivityInfo activityInfo;

        public float gapWidth;
        public Transform posReward;

        private TaskInfo info;
        private List<CommonItemIcon> listReward = new List<CommonItemIcon>();

        public TaskGoToButton gotoBtn;

        public static void Show(ActivityInfo info)
        {
            activityInfo = info;
            DialogRootController.instance.ShowDialog(DialogType.FirstRecharge, false);
        }

        private void OnEnable()
        {
            // Subscribed only while enabled, so a closed dialog is not refreshed.
            MainNGUIController.Instance.OnBack += OnBack;
            SetData();
        }

        private void OnDisable()
        {
            MainNGUIController.Instance.OnBack -= OnBack;
        }

        private void OnBack(MainNGUIType last, MainNGUIType now)
        {
            // Refreshes whenever the current dialog becomes this one again, such as after a dialog
            // shown over it closes.
            if (now.dialog == DialogType.FirstRecharge)
            {
                SetData();
            }
        }

        private void SetData()
        {
            activityInfo.Read();

            // Takes the first non-null task in enumeration order; if none is found, info keeps
            // whatever task it held before.
            foreach (var it in activityInfo.TaskList.Values)
            {
                if (it != null)
                {
                    info = it;
                    break;
                }
            }

            SetItemData(info);

            // The claim button is shown only for a completed task.
            goRewardButton.SetActive(info.State == TaskState.Completed);

            // Doing and Locked tasks with a target view show and configure the go-to button; other
            // states hide it.
            if (info.State == TaskState.Doing || info.State == TaskState.Locked)
            {
                if (!string.IsNullOrEmpty(info.Data.GotoViewName))
                {
                    if (!gotoBtn.gameObject.activeSelf)
                        gotoBtn.gameObject.SetActive(true);

                    gotoBtn.SetData(info.Data.GotoViewName, info.Data.GotoViewArgs, info.Data.GotoBtnText);
                }
            }
            else
            {
                if (gotoBtn.gameObject.activeSelf)
                    gotoBtn.gameObject.SetActive(false);
            }
        }

        public void getRewardBtn()
        {
            if (info != null)
            {
                switch (info.State)
                {
                    case GameClient.TaskState.Completed:
                        // On success the reward dialog opens with the returned items under the
                        // title "Task completed: " plus the task name, and any open task dialog is
                        // asked to update.
                        info.GetReward((ret, itemsList) =>
                        {
                            if (ret)
                            {
                                UIInfo.GetItemDialogTitle = "完成任务：" + info.Data.Name;
                                UIInfo.ShowRewardItemInfoList = itemsList;
                                DialogRootController.instance.ShowDialog(DialogType.GetItem, false);

                                if (TaskDialog.instance != null)
                                    TaskDialog.instance.UpdateTaskInfo();

                                if (DailyTaskDialog.instance != null)
                                    DailyTaskDialog.instance.UpdateTaskInfo();
                            }
                        });
                        break;
                    // Rewarded, Doing and Locked only show tips; any other state, such as Fail,
                    // does nothing.
                    case GameClient.TaskState.Rewarded:
                        DialogRootController.instance.ShowTipDialog("奖励已领取");
                        break;
                    case GameClient.TaskState.Doing:
                        DialogRootController.instance.ShowTipDialog("任务尚未完成");
                        break;
                    case GameClient.TaskState.Locked:
                        DialogRootController.instance.ShowTipDialog("任务尚未开启");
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
            if (_info == null)
                return;

            info = _info;

            CommonItemIcon item = null;

            var list = info.Data.RewardList;

            if (list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] == null)
                        continue;

                    // Same pooling as the task rows: missing icons up to index i are loaded and
                    // named after the task ID, and fillers left by null entries are hidden.
                    if (listReward.Count <= i)
                    {
                        while (listReward.Count <= i)
                        {
                            GameObject go = MainNGUIController.Instance.LoadMenuAsGameObject(posReward, ListItemName.AnnounceIconItem.ToString());
                            item = go.GetComponent<CommonItemIcon>();
                            go.name = info.Data.ID.ToString();

                            listReward.Add(item);
                            if (listReward.Count <= i)
                                go.SetActive(false);
                        }
                    }
                    else
                    {
                        // Surplus icons beyond the list are hidden once the last entry reuses an
                        // icon that already exists.
                        if (i == list.Count - 1)
                        {
                            for (int n = list.Count; n < listReward.Count; n++)
                            {
                                listReward[n].gameObject.SetActive(false);
                            }
                        }
                    }
                    item = listReward[i];

                    if (!item.gameObject.activeSelf)
                        item.gameObject.SetActive(true);

                    // Names are hidden on these icons. They sit in one row at i times (sprite
                    // width + gapWidth); for example, width 80 and gap 20 put index 3 at x = 300.
                    item.IsShowName = false;
                    item.SetItemIconData(list[i].Data, list[i].Amount);
                    item.transform.SetLocalPositionX(i * (listReward[i].sprIcon.width + gapWidth));
                }
            }
        }
    }
}
