/*
 * Renders one task row in a list and handles clicks on it. OnSetItemData rebuilds the row when a
 * different task arrives and refreshes it otherwise; both paths end in SetItemData. SetItemData
 * fills the icon, texts and state tags, sets up the goto button and lays out a pool of reward
 * items that grows on demand. Clicking a completed task claims its reward, and OnGetRewardSuccess
 * then shows the items received and refreshes the open task dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameClient;

namespace UI
{
    public class TaskListItem:BaseListItem
    {
        public UILabel labName;
        public UILabel labDescribe;
        public UILabel labProgress;
        public UISprite sprItemIcon;
        public UISprite sprCompletedTag;
        public UISprite sprGetRewardTag;
        public TaskGoToButton goToButton;
        public CommonButton button;
        public Transform posReward;
        /// <summary>
        /// Pool of reward items; it only grows, and surplus items are hidden instead of destroyed.
        /// </summary>
        private List<CommonRewardItem> listReward;

        private TaskInfo info;

    	public TaskListItem()
    	{
            listReward = new List<CommonRewardItem>();
    	}

        private void OnClick()
        {
            if (info != null)
            {
                // Only Completed sends a reward claim; the other listed states just show a tip
                // text.
                switch (info.State)
                {
                    case TaskState.Completed:
                        info.GetReward(OnGetRewardSuccess);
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
                }
            }
        }

        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // Compared by reference. The same task object goes through RefreshData, which also
            // calls SetItemData, so both branches redraw the row.
            if (info != (TaskInfo)obj)
            {
                info = (TaskInfo)obj;
                SetItemData();
            }
            else
            {
                RefreshData();
            }
            
        }

        public override void RefreshData()
        {
            SetItemData();
        }

        public void SetItemData()
        {
            sprItemIcon.atlas = UIData.GetUIAtlas(info.Data.Icon.AtlasName);
            sprItemIcon.spriteName = info.Data.Icon.SpriteName;


            labName.text = info.Data.Name;
            gameObject.name = info.Data.ID.ToString();
            labDescribe.text = info.Data.Description;
            goToButton.SetData(info.Data.GotoViewName,info.Data.GotoViewArgs,info.Data.GotoBtnText);
            // Completed shows the get-reward tag and Rewarded shows the completed tag. Doing shows
            // the progress text, and Locked shows a not-opened label with the button disabled. The
            // goto button appears only for Doing and Locked tasks that have a goto name.
            switch (info.State)
            {
                case TaskState.Completed:
                    labProgress.text = string.Empty;
                    sprGetRewardTag.alpha = 1;
                    sprCompletedTag.alpha = 0;
                    goToButton.gameObject.SetActive(false);
                    button.IsEnable = true;
                    break;
                case TaskState.Rewarded:
                    labProgress.text = string.Empty;
                    sprGetRewardTag.alpha = 0;
                    sprCompletedTag.alpha = 1;
                    goToButton.gameObject.SetActive(false);
                    button.IsEnable = true;
                    break;
                case TaskState.Doing:
                    labProgress.text = info.ProgressStr;
                    sprCompletedTag.alpha = 0;
                    sprGetRewardTag.alpha = 0;
                    goToButton.gameObject.SetActive(!string.IsNullOrEmpty(info.Data.GotoViewName));
                    button.IsEnable = true;
                    break;
                case TaskState.Locked:
                    labProgress.text = "未开启";
                    sprCompletedTag.alpha = 0;
                    sprGetRewardTag.alpha = 0;
                    goToButton.gameObject.SetActive(!string.IsNullOrEmpty(info.Data.GotoViewName));
                    button.IsEnable = false;
                    break;

            }

            var list = info.Data.RewardList;
            // Every pooled item is hidden first, so a shorter reward list leaves no old entries
            // visible.
            for (int j = 0; j < listReward.Count; j++)
            {
                listReward[j].gameObject.SetActive(false);
            }
            if (list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++ )
                {
                    if (list[i] != null)
                    {
                        if (listReward.Count <= i)
                        {
                            // Grows the pool up to index i, and items created for earlier slots
                            // start hidden. Example: rewards [A, null, C] on an empty pool create
                            // item 0 when i is 0, then items 1 and 2 when i is 2, with item 1
                            // hidden.
                            while (listReward.Count <= i)
                            {
                                GameObject obj = MainNGUIController.Instance.LoadMenuAsGameObject(posReward, ListItemName.CommonRewardItem.ToString());
                                var comp = obj.GetComponent<CommonRewardItem>();
                                listReward.Add(comp);
                                if (listReward.Count <= i)
                                    comp.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            // On the last reward, pooled items beyond the list are hidden again.
                            if (i == list.Count - 1)
                            {
                                for (int j = list.Count; j < listReward.Count; j++)
                                {
                                    listReward[j].gameObject.SetActive(false);
                                }
                            }
                        }
                        if (!listReward[i].gameObject.activeSelf)
                        {
                            listReward[i].gameObject.SetActive(true);
                        }
                        listReward[i].SetItemData(list[i], false);

                        // Each item is placed after the previous one at the previous x plus its
                        // itemWidth; for example, items 100 wide sit at x 0, 100 and 200.
                        if (listReward.Count > 1 && i > 0)
                        {
                            listReward[i].transform.SetLocalPositionX(listReward[i - 1].transform.localPosition.x+listReward[i-1].itemWidth);
                        }
                        else
                        {
                            listReward[i].transform.SetLocalPositionX(0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts only on success: sets the GetItem dialog title and item list before opening that
        /// dialog, then refreshes whichever task dialogs currently have an instance.
        /// </summary>
        private void OnGetRewardSuccess(bool ret, List<RewardItemInfo> itemsList)
        {
            if (ret)
            {
                UIInfo.GetItemDialogTitle = "完成任务：" + info.Data.Name;
                UIInfo.ShowRewardItemInfoList = itemsList;
                DialogRootController.instance.ShowDialog(DialogType.GetItem);
                if (TaskDialog.instance != null)
                {
                    TaskDialog.instance.UpdateTaskInfo();
                }
                if (DailyTaskDialog.instance != null)
                {
                    DailyTaskDialog.instance.UpdateTaskInfo();
                }
            }
        }
     }
}
