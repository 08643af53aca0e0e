/*
 * Draws one task row: name, progress text or state tags, a go-to button and a row of reward icons,
 * and handles clicks on the row. SetItemData stores the task and redraws everything from its State
 * and reward list; RefreshData redraws from the stored task. Clicking a completed task claims its
 * reward, shows the received items and asks the task dialogs, if open, to reload. Other states
 * only show a tip. Reward icons are pooled in listReward and reused across redraws, with surplus
 * icons hidden.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using GameClient;

namespace UI
{
    public class SpecialTaskItem : UnityEngine.MonoBehaviour
    {
        public UIWidget widThis;
        /// <summary>
        /// Colour applied to the name label of every reward icon on each redraw.
        /// </summary>
        public Color32 nameColor = new Color32(0x4d, 0x33, 0x25, 0xff);
        public UILabel labName;
        public UILabel labProgress;

        public UISprite sprCompletedTag;
        public UISprite sprGetRewardTag;

        public TaskGoToButton goToButton;
        public CommonButton button;

        public Transform posReward;
        /// <summary>
        /// Gap added to the icon width between reward slots, in local units.
        /// </summary>
        public float gapWidth = 50f;

        /// <summary>
        /// Pool of reward icons that grows as needed and never shrinks; unused icons are hidden
        /// rather than destroyed.
        /// </summary>
        private List<CommonItemIcon> listReward = new List<CommonItemIcon>();
        private TaskInfo info;
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public SpecialTaskItem()
        {
            if (SpecialTaskItem._c__Hotfix0_ctor != null)
            {
                SpecialTaskItem._c__Hotfix0_ctor.Invoke(this);
            }
        }
        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_OnClick;
        public void OnClick()
        {
            if (__Hotfix0_OnClick != null)
            {
                __Hotfix0_OnClick.Invoke(this);
                return;
            }
            if (info != null)
            {
                switch (info.State)
                {
                    case TaskState.Completed:
                        // Only a successful claim shows the received items, titled with the task
                        // name, and reloads the open task dialogs.
                        info.GetReward((ret, itemsList) =>
                            {
                                if (ret)
                                {
                                    UIInfo.GetItemDialogTitle = "完成任务：" + info.Data.Name;
                                    UIInfo.ShowRewardItemInfoList = itemsList;
                                    DialogRootController.instance.ShowDialog(DialogType.GetItem, false);
                                    if (TaskDialog.instance != null)
                                    {
                                        TaskDialog.instance.UpdateTaskInfo();
                                    }
                                    if (DailyTaskDialog.instance != null)
                                    {
                                        DailyTaskDialog.instance.UpdateTaskInfo();
                                    }
                                }
                            });
                        break;
                    case TaskState.Rewarded:
                        DialogRootController.instance.ShowTipDialog("奖励已领取");
                        break;
                    case TaskState.Doing:
                        DialogRootController.instance.ShowTipDialog("任务尚未完成");
                        break;
                    case TaskState.Locked:
                        DialogRootController.instance.ShowTipDialog("任务尚未开启");
                        break;
                    // A failed task shows the same tip as one still in progress.
                    case TaskState.Fail:
                         DialogRootController.instance.ShowTipDialog("任务尚未完成");
                        break;
                }
            }
        }

        private static XLua.__Gen_Hotfix_Delegate9 __Hotfix0_SetItemData;
        public void SetItemData(TaskInfo _info)
        {
            if (__Hotfix0_SetItemData != null)
            {
                __Hotfix0_SetItemData.Invoke(this, _info);
                return;
            }
            // Null is ignored, so the row keeps its previous task and display.
            if (_info == null)
            {
                return;
            }
            info = _info;

            // 名字
            if (labName != null)
            {
                labName.text = info.Data.Name;
            }

            // 重命名SpecialTask为TaskID，便于任务交互提示引导
            gameObject.name = info.Data.ID.ToString();

            // 恢复状态
            goToButton.SetData(info.Data.GotoViewName, info.Data.GotoViewArgs, info.Data.GotoBtnText);

            // Each state sets the progress label, the two tags, the go-to button and whether the
            // row button is enabled. The Fail case sets its text and activates the label's parent
            // without changing the label's alpha.
            switch (info.State)
            {
                case TaskState.Completed: // 未领取奖励
                    if (labProgress != null)
                    {
                        labProgress.text = string.Empty;
                        labProgress.alpha = 0f;
                    }

                    if (sprGetRewardTag != null)
                    {
                        sprGetRewardTag.alpha = 1f;
                    }
                    if (sprCompletedTag != null)
                    {
                        sprCompletedTag.alpha = 0f;
                    }

                    goToButton.gameObject.SetActive(false);
                    if (button != null)
                    {
                        button.IsEnable = true;
                    }
                    break;
                case TaskState.Rewarded: // 已领取奖励
                    if (labProgress != null)
                    {
                        labProgress.text = string.Empty;
                        labProgress.alpha = 0f;
                    }

                    if (sprGetRewardTag != null)
                    {
                        sprGetRewardTag.alpha = 0f;
                    }

                    if (sprCompletedTag != null)
                    {
                        sprCompletedTag.alpha = 1f;
                    }

                    goToButton.gameObject.SetActive(false);
                    if (button != null)
                    {
                        button.IsEnable = true;
                    }
                    break;
                case TaskState.Doing: // 未完成
                    if (labProgress != null)
                    {
                        labProgress.text = info.ProgressStr;
                        labProgress.alpha = 1f;
                    }
                    if (sprCompletedTag != null)
                    {
                        sprCompletedTag.alpha = 0f;
                    }
                    if (sprGetRewardTag != null)
                    {
                        sprGetRewardTag.alpha = 0f;
                    }
                    // The go-to button shows only when the task names a view to go to.
                    goToButton.gameObject.SetActive(!string.IsNullOrEmpty(info.Data.GotoViewName));
                    if (button != null)
                    {
                        button.IsEnable = true;
                    }
                    break;
                case TaskState.Locked: // 未开启
                    if (labProgress != null)
                    {
                        
                        labProgress.text = "未开启";
                        labProgress.alpha = 1f;
                    }
                    if (sprCompletedTag != null)
                    {
                        sprCompletedTag.alpha = 0f;
                    }
                    if (sprGetRewardTag != null)
                    {
                        sprGetRewardTag.alpha = 0f;
                    }
                    goToButton.gameObject.SetActive(!string.IsNullOrEmpty(info.Data.GotoViewName));
                    if (button != null)
                    {
                        button.IsEnable = false;
                    }
                    break;
                case TaskState.Fail: // 未完成
                    if (labProgress != null)
                    {
                        labProgress.text = "未完成";
                        labProgress.transform.parent.gameObject.SetActive(true);
                    }
                    if (sprCompletedTag != null)
                    {
                        sprCompletedTag.alpha = 0f;
                    }
                    if (sprGetRewardTag != null)
                    {
                        sprGetRewardTag.alpha = 0f;
                    }
                    goToButton.gameObject.SetActive(false);
                    if (button != null)
                    {
                        button.IsEnable = false;
                    }
                    break;
            }

            List<ItemInfo> list = info.Data.RewardList;
            // Walks the rewards by index, growing the pool as needed. A null entry is skipped but
            // still reserves its slot position.
            if (list.Count > 0)
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    if (list[i] == null)
                    {
                        continue;
                    }

                    if (listReward.Count <= i)
                    {
                        // Loads icons until the pool has i+1 entries. Icons added for earlier,
                        // skipped indices are hidden. For example, with an empty pool, a null
                        // list[0] and i = 1, two icons load and the first stays hidden.
                        while (listReward.Count <= i)
                        {
                            var go = MainNGUIController.Instance.LoadMenuAsGameObject(posReward, ListItemName.SpecileSellIconItem.ToString()) as GameObject;
                            CommonItemIcon item = go.GetComponent<CommonItemIcon>();
                            listReward.Add(item);
                            if (listReward.Count <= i)
                                item.gameObject.SetActive(false);
                        }
                    }
                    else if (i == list.Count - 1)  // 删除多余
                    {
                        // Surplus icons are hidden only when the pool was already large enough at
                        // the last index. For example, a pool of 5 with 3 rewards hides icons 3
                        // and 4.
                        for (int j = list.Count; j < listReward.Count; ++j)
                        {
                            listReward[j].gameObject.SetActive(false);
                        }
                    }

                    // Re-shows an icon that an earlier redraw hid.
                    if (!listReward[i].gameObject.activeSelf)
                    {
                        listReward[i].gameObject.SetActive(true);
                    }
                    listReward[i].SetItemIconData(list[i].Data, (int)list[i].Amount);
                    // x = i × (icon width + gap). For example, with width 80 and gap 50, index 2
                    // sits at 260.
                    listReward[i].transform.SetLocalPositionX(i * (listReward[i].sprIcon.width + gapWidth));
                    listReward[i].labName.color = nameColor;
                }
            }
            else
            {
                // With no rewards, every pooled icon is hidden.
                foreach (var it in listReward)
                {
                    if (it.gameObject.activeSelf)
                    {
                        it.gameObject.SetActive(false);
                    }
                }
            }
        }

        private static XLua.__Gen_Hotfix_Delegate0 __Hotfix0_RefreshData;
        public void RefreshData()
        {
            if (__Hotfix0_RefreshData != null)
            {
                __Hotfix0_RefreshData.Invoke(this);
                return;
            }
            // Redraws from the stored task; before the first SetItemData this does nothing,
            // because null is ignored.
            this.SetItemData(info);
        }
    }
}
