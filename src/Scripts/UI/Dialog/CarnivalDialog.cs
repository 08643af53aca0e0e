/*
 * Shows the carnival activity: its title and time, an overall reward panel, a list of days, and
 * per-day activity tabs whose tasks are built from pooled item objects. OnEnable fills the header
 * and calls UpdateList, which feeds the day list and shows the activity's LastDayActivity. ShowDay
 * then sets up the tabs, and ShowContent builds the first activity's tasks. Task items are
 * recycled: current ones are hidden into disable lists and reused before any new prefab is
 * instantiated, with exchange tasks and other tasks kept in separate pools. BarValue keeps the
 * list's scroll offset across disable and enable, so that a non-resetting UpdateList can restore
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameClient;
using UnityEngine;
namespace UI
{
    public class CarnivalDialog : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake.
        /// </summary>
        public static CarnivalDialog instance;

        public CarnivalReward ActivityReward;
        public AdvenceListContent ListContent;
        public List<CarnivalToggle> ActivityToggles;
        public UILabel txtTitle;
        public UILabel txtTime;

        public GameObject goEmpty;

        public GameObject goInfos;
        public GameObject initTaskPos;
        public UIScrollView scrollView;
        public UITable table;
        public UIProgressBar progressBar;
        public UIToggle[] togActivities;
        public CommonRedPoint redPointMainReward;
        /// <summary>
        /// Current day; TogActivity indexes its ActivityInfos.
        /// </summary>
        public CarnivalDayActivity info;

        /// <summary>
        /// Items shown for the current activity; the disable list below holds hidden items for
        /// reuse.
        /// </summary>
        private List<AnnouncementTaskItem> taskItemList = new List<AnnouncementTaskItem>();
        private List<AnnouncementTaskItem> disableItemList = new List<AnnouncementTaskItem>();

        /// <summary>
        /// Same pair of active and pooled lists for tasks whose checker is an ExchangeChecker.
        /// </summary>
        private List<ExchangeTaskItem> exchangeTaskList = new List<ExchangeTaskItem>();
        private List<ExchangeTaskItem> disableExchangeTaskList = new List<ExchangeTaskItem>();

        /// <summary>
        /// The list panel's clip offset y, saved on disable and zeroed when UpdateList resets.
        /// </summary>
        private float BarValue;


        void Awake()
        {
            instance = this;
        }

        public void OnEnable()
        {
            txtTitle.text = Client.Carnival.Activity.Title;

            txtTime.text = "[c][00680f]活动时间：[-][/c]" + Client.Carnival.Activity.GetTimeDesc(ActivityTimeType.Normal);
            UpdateList();
            // Added here and removed in OnDisable, so the handler runs only while the dialog is
            // shown.
            MainNGUIController.Instance.OnBack += OnMenuBack;
        }

        public void OnDisable()
        {
            // Saved before leaving so UpdateList(false) can scroll back.
            BarValue = ListContent.ScrollView.panel.clipOffset.y;
            MainNGUIController.Instance.OnBack -= OnMenuBack;
        }

        public void RefreshData()
        {
            foreach (var item in taskItemList)
            {
                item.RefreshData();
            }
            foreach (var item in exchangeTaskList)
            {
                item.RefreshData();
            }
            ActivityReward.SetInfo();
        }

        /// <summary>
        /// isEnum true resets info to the first day and the scroll to the top; false keeps any
        /// current day and restores BarValue once the list is done. Either path ends in ShowDay
        /// with LastDayActivity.
        /// </summary>
        public void UpdateList(bool isEnum = true)
        {
            redPointMainReward.SetData(Client.Carnival.NotifyMark);
            var dayActivityInfos = Client.Carnival.Activity.DayActivites;

            // No days shows goEmpty and hides goInfos.
            goEmpty.SetActive(dayActivityInfos.Count <= 0);
            goInfos.SetActive(dayActivityInfos.Count > 0);

            if (dayActivityInfos.Count > 0)
            {
                ActivityReward.SetInfo();

                List<object> dayActivityObj = new List<object>();
                // Boxed one by one because setData takes a List<object>.
                for (int i = 0, max = dayActivityInfos.Count; i < max; i++)
                {
                    dayActivityObj.Add(dayActivityInfos[i] as object);
                }

                if (isEnum || info == null)
                {
                    info = dayActivityInfos[0];
                    BarValue = 0;
                }
                ListContent.setData(dayActivityObj, isEnum);
                if (!isEnum)
                {
                    // The scroll moves by the saved offset only after the list raises OnDone.
                    ListContent.OnDone += () =>
                    {
                        ListContent.ScrollView.MoveRelative(new Vector3(0, BarValue, 0));
                    };
                }
                // Replaces info unless LastDayActivity is null, in which case ShowDay only logs.
                ShowDay(Client.Carnival.Activity.LastDayActivity);
            }

        }

        /// <summary>
        /// index is the tab position and must be below ActivityInfos.Count.
        /// </summary>
        public void TogActivity(int index)
        {
            ShowContent(info.ActivityInfos[index]);
        }

        public void ShowDay(CarnivalDayActivity dayActivity)
        {
            if (dayActivity == null)
            {
                Debug.LogError("======= 无狂欢日信息 ======");
                return;
            }

            info = dayActivity;
            SetDayActivityToggle(info);
            // Requires at least one activity; the first one is shown and only the first toggle
            // stays on.
            ShowContent(info.ActivityInfos[0]);
            togActivities[0].Set(true);
            for (int i = 1; i < togActivities.Length; i++)
            {
                togActivities[i].Set(false);
            }
        }

        public void ShowContent(ActivityInfo notice)
        {
            if (notice == null)
            {
                Debug.LogError("======= 无狂欢活动信息 ======");
                return;
            }

            notice.Read();

            List<TaskInfo> tasks = notice.GetTaskList();
            // Shares goEmpty with UpdateList's no-days case.
            goEmpty.SetActive(tasks.Count <= 0);
            for (int i = 0; i < taskItemList.Count; i++)
            {
                taskItemList[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < exchangeTaskList.Count; i++)
            {
                exchangeTaskList[i].gameObject.SetActive(false);
            }

            // Every current item moves to its pool, and reuse takes items from the front.
            disableItemList.AddRange(taskItemList.ToArray());
            disableExchangeTaskList.AddRange(exchangeTaskList.ToArray());
            taskItemList.Clear();
            exchangeTaskList.Clear();

            foreach (var t in tasks)
            {
                if (t.TaskChecker is ExchangeChecker)
                {
                    ExchangeTaskItem exchangeTaskItem = null;
                    if (disableExchangeTaskList.Count > 0)
                    {
                        exchangeTaskItem = disableExchangeTaskList[0];
                        exchangeTaskItem.gameObject.SetActive(true);
                        // Reused items return to the anchor before their data is set.
                        exchangeTaskItem.transform.position = initTaskPos.transform.position;
                        disableExchangeTaskList.RemoveAt(0);
                    }
                    else
                    {
                        // With the pool empty, the prefab is loaded, instantiated at the anchor,
                        // parented under it and given a scale of one.
                        UnityEngine.GameObject item = MainNGUIController.Instance.LoadMenuAsObject(ListItemName.ExchangeTaskItem.ToString(), ListItemName.None) as GameObject;
                        GameObject taskItem = Instantiate(item, initTaskPos.transform.position, Quaternion.identity) as GameObject;
                        taskItem.transform.SetParent(initTaskPos.transform);
                        taskItem.transform.localScale = Vector3.one;
                        exchangeTaskItem = taskItem.GetComponent<ExchangeTaskItem>();
                    }
                    // The child order follows the task's list position plus two; IndexOf returns
                    // the first match.
                    exchangeTaskItem.transform.SetSiblingIndex(tasks.IndexOf(t) + 2);
                    exchangeTaskItem.SetItemData(t);
                    exchangeTaskList.Add(exchangeTaskItem);
                }
                else
                {
                    AnnouncementTaskItem taskItem = null;
                    if (disableItemList.Count > 0)
                    {
                        taskItem = disableItemList[0];
                        taskItem.gameObject.SetActive(true);
                        taskItem.transform.position = initTaskPos.transform.position;
                        disableItemList.RemoveAt(0);
                    }
                    else
                    {
                        ListItemName listItemName = ListItemName.AnnouncementTaskItem;
                        UnityEngine.GameObject item = MainNGUIController.Instance.LoadMenuAsObject(listItemName.ToString(), ListItemName.None) as GameObject;
                        GameObject goTaskItem = Instantiate(item, initTaskPos.transform.position, Quaternion.identity) as GameObject;
                        goTaskItem.transform.SetParent(initTaskPos.transform);
                        goTaskItem.transform.localScale = Vector3.one;
                        taskItem = goTaskItem.GetComponent<AnnouncementTaskItem>();
                    }
                    taskItem.transform.SetSiblingIndex(tasks.IndexOf(t) + 2);
                    taskItem.SetItemData(t);
                    taskItemList.Add(taskItem);
                }
            }
            // The layout is finished over the next frames.
            StartCoroutine(SetToInit());
        }

        /// <summary>
        /// Spreads the refresh over several frames: hide the panel, reposition the table, toggle
        /// the panel off and on, then show it again. The bar goes to 0.001 and then to 0, so the
        /// final 0 is always a change of value.
        /// </summary>
        public IEnumerator SetToInit()
        {
            yield return null;
            scrollView.panel.alpha = 0;
            table.Reposition();
            scrollView.panel.gameObject.SetActive(false);
            yield return null;
            scrollView.panel.gameObject.SetActive(true);
            yield return null;
            progressBar.value = 0.001f;
            yield return null;
            scrollView.panel.alpha = 1;
            yield return null;
            progressBar.value = 0f;
            yield break;
        }
        /// <summary>
        /// Refreshes only when the menu returns to the Carnival dialog.
        /// </summary>
        void OnMenuBack(MainNGUIType last, MainNGUIType now)
        {
            if (now.dialog == DialogType.Carnival)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Checked in order: claimable claims the reward; already claimed, still running (IsBegin),
        /// or neither each shows its own tip.
        /// </summary>
        public void GetReward()
        {
            if (Client.Carnival.Activity.CanGetReward)
            {
                Client.Carnival.Activity.GetReward((ret, itemsList) =>
                {
                    if (ret)
                    {
                        // On success, this dialog closes and GetItem opens with the activity title
                        // plus a suffix and the returned items.
                        DialogRootController.instance.CloseDialog();
                        UIInfo.GetItemDialogTitle = Client.Carnival.Activity.Title + "奖励";
                        UIInfo.ShowRewardItemInfoList = itemsList;
                        DialogRootController.instance.ShowDialog(DialogType.GetItem, false);
                    }
                });
            }
            else if (Client.Carnival.Activity.HasGetReward)
            {
                DialogRootController.instance.ShowTipDialog("奖励已领取");
            }
            else if (Client.Carnival.Activity.IsBegin)
            {
                DialogRootController.instance.ShowTipDialog("活动结束时可以领取奖励");
            }
            else
            {
                DialogRootController.instance.ShowTipDialog("当前无奖励可以领取");
            }
        }

        private void SetDayActivityToggle(CarnivalDayActivity dayActivity)
        {
            // The smaller of the activity and toggle counts: 5 activities with 4 toggles fills 4
            // toggles.
            int infoLen = dayActivity.ActivityInfos.Count > ActivityToggles.Count ? ActivityToggles.Count : dayActivity.ActivityInfos.Count;
            for (int i = 0; i < infoLen; i++)
            {
                ActivityToggles[i].goThis.SetActive(true);
                ActivityToggles[i].txtName.text = dayActivity.ActivityInfos[i].Title;
              
				dayActivity.ActivityInfos[i].NotifyMark.OnChange += ActivityToggles[i].SetRedPoint;
            }
            // Hides toggles beyond the activity count; the loop does nothing when there are more
            // activities than toggles.
            for (int i = dayActivity.ActivityInfos.Count; i < ActivityToggles.Count; i++)
            {
                ActivityToggles[i].goThis.SetActive(false);
            }
            // Requires at least one toggle.
            ActivityToggles[0].togThis.value = true;
        }
    }
}
