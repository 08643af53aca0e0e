/*
 * Drives the activity announcement panel: it reads the normal activity list, fills the left scroll
 * list, and shows the chosen activity's time, text, jump buttons, task rows, exchange rows, gift
 * packages and detail picture. OnEnable builds everything through UpdateList, which picks the
 * entry to show and passes it to ShowContent. List entries call ShowContent directly through the
 * static instance. Task and exchange rows are pooled: ShowContent and ClearContent move shown rows
 * into the disable lists, and later calls reuse those before instantiating prefabs. SetToInit then
 * lays the table out over several frames and scrolls to widTarget.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameClient;

namespace UI
{
    /// <summary>
    /// 活动公告
    /// </summary>
    public class AnnouncementDialog : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and used by list entries and async callbacks to reach the dialog; it is not
        /// cleared on disable.
        /// </summary>
        public static AnnouncementDialog instance;                  //对话框单例
        public AdvenceListContent scrollContent;                    //滚动列表
        public UILabel labTime;                                     //活动时间
        public UILabel labDetail;                                   //活动详情
        public UIProgressBar progressBar;                           //进度条
        public UITable table;
        public TaskGoToButton taskGoto;                             //任务跳转
        public TaskGoToButton detailGoto;                           //信件跳转
        public GameObject goContent;
        public GameObject goList;
        public GameObject goEmpty;
        public GameObject initTaskPos;                              //任务初始位置
        public AdvenceListContent lopGiftPackages;                  //礼包滚动列表
        /// <summary>
        /// Holds the activity last passed to ShowContent. List entries compare their ID with it to
        /// set their toggle, ShowContent compares it with the new activity to decide whether to
        /// request gift rewards, and ClearContent resets it to null so the next UpdateList selects
        /// the first activity.
        /// </summary>
        public ActivityInfo info;                                   //当前活动
        public UIScrollView scrollView;
        public UITexture imgDetailPic;                              //详情图片
        public UIWidget widDetailPic;
        public BoxCollider colDetailPic;
        List<AnnouncementTaskItem> taskItemList = new List<AnnouncementTaskItem>();     //任务列表
        /// <summary>
        /// Rows in taskItemList and exItemList are shown; rows in the disable lists are hidden,
        /// still parented under initTaskPos, and taken from index 0 when ShowContent needs a row.
        /// </summary>
        List<AnnouncementTaskItem> disableItemList = new List<AnnouncementTaskItem>();  //任务可复用列表
        List<ExchangeTaskItem> exItemList = new List<ExchangeTaskItem>();               //兑换列表
        List<ExchangeTaskItem> disableexItemList = new List<ExchangeTaskItem>();        //兑换可复用列表
        /// <summary>
        /// Row to scroll to after layout; ShowContent resets it and may set it to an in-progress
        /// row, and SetToInit passes it to ScrollToTask.
        /// </summary>
        UIWidget widTarget = null;                                  //用于位置定位的任务窗口

        /// <summary>
        /// 设置单例
        /// </summary>
        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        void OnEnable()
        {
            //请求任务数据
            UpdateList();

            // Paired with the removals in OnDisable so that reopening the dialog does not add
            // duplicate handlers.
            MainNGUIController.Instance.OnBack += OnMenuBack;
            Client.EventMgr.AddListener(EventEnum.System_OrderPaied, OnOrderPaied);
        }

        /// <summary>
        /// 清理信息并移除监听
        /// </summary>
        void OnDisable()
        {
            // Returns all rows to the pools and sets info to null, so the next OnEnable starts
            // again from the first activity.
            ClearContent();

            //移除消息界面返回事件
            MainNGUIController.Instance.OnBack -= OnMenuBack;
            Client.EventMgr.RemoveListener(EventEnum.System_OrderPaied, OnOrderPaied);
        }

        /// <summary>
        /// 更新列表
        /// </summary>
        public void UpdateInfo()
        {
            foreach (var item in taskItemList)
            {
                item.RefreshData();
            }
            foreach (var item in exItemList)
            {
                item.RefreshData();
            }
            // Rebuilds with isEnum false so the current selection is kept rather than jumping back
            // to the first activity.
            UpdateList(false);
        }

        /// <summary>
        /// 订单支付成功时,刷新任务状态
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="args"></param>
        public void OnOrderPaied(EventEnum eventType, params object[] args)
        {
            // Only the visible rows' state is refreshed; the list and the selection are left
            // unchanged.
            if (eventType == EventEnum.System_OrderPaied)
            {
                foreach (var item in taskItemList)
                {
                    item.RefreshData();
                }
                foreach (var item in exItemList)
                {
                    item.RefreshData();
                }
            }
        }

        /// <summary>
        /// 刷新列表
        /// isEnum 是否枚举活动信息
        /// </summary>
        public void UpdateList(bool isEnum = true)
        {
            Client.Activity.NeedShow = false;
            List<ActivityInfo> noticeList = Client.Activity.GetActivityList(ActivityType.Normal);
            //显示活动
            if (noticeList.Count > 0)
            {
                goEmpty.SetActive(false);
                goList.SetActive(true);
                goContent.SetActive(true);
                List<object> list = new List<object>();
                for (int i = 0, max = noticeList.Count; i < max; i++)
                {
                    list.Add(noticeList[i]);
                }

                // info is set to the entry to show before setData, so entries built during setData
                // mark the right toggle. It is then restored so ShowContent still sees the
                // previously shown activity. Example: with isEnum true and info holding B, info
                // becomes the first activity A for setData, goes back to B, and ShowContent(A)
                // sees B != A and requests gift rewards.
                ActivityInfo last = info;
                if (isEnum || info == null)
                {
                    info = noticeList[0];
                }
                scrollContent.setData(list, isEnum);
                ActivityInfo show = info;
                info = last;
                ShowContent(show);
            }
            else
            {
                //显示无公告
                goContent.SetActive(false);
                goList.SetActive(false);
                goEmpty.SetActive(true);
            }
        }

        /// <summary>
        /// 活动点击时,显示活动
        /// </summary>
        /// <param name="notice"></param>
        public void ShowContent(ActivityInfo notice)
        {
            if (notice == null)
            {
                Debug.LogError("======= 无公告信息 ======");
                return;
            }

            //活动时间
            labTime.gameObject.SetActive(!notice.IsForever);
            // The prefix uses NGUI colour markup. For activities marked IsForever the label is
            // hidden, but its text is still set.
            labTime.text = "[00680f][c]活动时间：[/c][-]" + notice.GetTimeDesc();

            //活动描述
            labDetail.gameObject.SetActive(!string.IsNullOrEmpty(notice.Detail));
            labDetail.text = notice.Detail;

            //初始化按钮
            detailGoto.gameObject.SetActive(false);

            //活动跳转
            taskGoto.transform.parent.gameObject.SetActive(!string.IsNullOrEmpty(notice.GotoViewName));
            // Button data is set even when its parent is hidden because GotoViewName is empty.
            taskGoto.SetData(notice.GotoViewName, notice.GotoViewArgs, notice.GotoBtnText);

            //标记已读
            notice.Read();

            //获取任务列表
            List<TaskInfo> list = notice.GetTaskList();

            //禁用之前的任务列表
            foreach (var item in taskItemList)
            {
                item.gameObject.SetActive(false);
            }

            //任务列表加入到可复用资源中
            disableItemList.AddRange(taskItemList.ToArray());
            // Every previous row is hidden and pooled before the new rows are laid out, so rows
            // shown for the previous activity can be reused in the loop below.
            taskItemList.Clear();

            //禁用之前的兑换列表
            foreach (var item in exItemList)
            {
                item.gameObject.SetActive(false);
            }

            //兑换列表加入到可复用资源中
            disableexItemList.AddRange(exItemList.ToArray());
            exItemList.Clear();

            //清空礼包
            lopGiftPackages.ClearData();

            //修改任务列表
            List<object> packageList = new List<object>();
            // Cleared so that a target from the previous activity is never scrolled to.
            widTarget = null;

            //获取depth
            int depth = 0;
            // Row panels are re-based on the depth of the nearest parent UIPanel; depth stays 0 if
            // there is none.
            UIPanel panel = GetComponentInParent<UIPanel>();
            if (panel != null)
            {
                depth = panel.depth;
            }
            // Each task goes to one branch by checker type. Growth fund sets up detailGoto, gift
            // packages are collected for lopGiftPackages, and exchange and other tasks get a
            // pooled row at y = -i*210. Rows use the task index, so a gift package at index 1
            // leaves a 210-unit gap before the row at index 2.
            for (int i = 0; i < list.Count; i++)
            {
                //成长基金定位
                if (list[i].TaskChecker is GrowthFundChecker)
                {
                    detailGoto.SetData(list[i].Data.GotoViewName, list[i].Data.GotoViewArgs, list[i].Data.GotoBtnText);
                    detailGoto.SetChecker(list[i].TaskChecker);
                    GrowthFundChecker gfc = list[i].TaskChecker as GrowthFundChecker;
                    // Only while the fund's goal is unmet does the panel request a growth fund
                    // reward and show detailGoto. On success the callback calls UpdateInfo through
                    // instance, which reshows the current activity.
                    if (gfc.TaskProgress < gfc.TaskGoal)
                    {
                        Client.Activity.GetGrowthFundReward((ret, reward) =>
                        {
                            if (ret && reward)
                            {
                                DialogRootController.instance.ShowTipDialog("成长基金恢复购买成功");
                                instance.UpdateInfo();
                            }
                        });
                        detailGoto.gameObject.SetActive(true);
                    }
                }
                //处理兑换
                else if (list[i].TaskChecker is ExchangeChecker)
                {
                    ExchangeTaskItem item = null;
                    if (disableexItemList.Count > 0)
                    {
                        item = disableexItemList[0];
                        item.gameObject.SetActive(true);
                        // Reused rows are repositioned too; for example, index 3 puts the row at
                        // local y -630.
                        item.transform.SetLocalPositionY(-i * 210);
                        disableexItemList.RemoveAt(0);
                    }
                    else
                    {
                        //初始化
                        UnityEngine.Object obj = MainNGUIController.Instance.LoadMenuAsObject(ListItemName.ExchangeTaskItem.ToString());
                        GameObject go = UnityEngine.Object.Instantiate(obj, initTaskPos.transform.position, Quaternion.identity) as GameObject;
                        go.transform.SetParent(initTaskPos.transform);
                        go.transform.localScale = Vector3.one;
                        go.transform.SetLocalPositionY(-i * 210);
                        item = go.GetComponent<ExchangeTaskItem>();
                    }

                    // Sibling order follows task order, offset by four places within initTaskPos.
                    item.transform.SetSiblingIndex(i + 4);

                    //显示任务数据
                    item.SetItemData(list[i]);
                    UIPanel tempPanel = item.transform.GetComponentInChildren<UIPanel>();
                    if (tempPanel != null)
                    {
                        // Keeps only the last digit of the row panel's own depth on top of the
                        // parent depth. Parent depth 30 and row depth 12 give 32, and reusing that
                        // row gives 30 + 2 = 32 again instead of growing.
                        tempPanel.depth = depth + tempPanel.depth % 10;
                    }
                    exItemList.Add(item);

                    //任务定位
                    if (widTarget == null && i > 0 && list[0].State != TaskState.Doing)
                    {
                        if (list[i].State == TaskState.Doing)
                        {
                            widTarget = item.widThis;
                            continue;
                        }
                    }
                }
                else if (list[i].TaskChecker is GiftPackageChecker)
                {
                    packageList.Add(list[i]);
                }
                else
                {
                    AnnouncementTaskItem item = null;
                    if (disableItemList.Count > 0)
                    {
                        item = disableItemList[0];
                        item.gameObject.SetActive(true);
                        item.transform.SetLocalPositionY(-i * 210);
                        disableItemList.RemoveAt(0);
                    }
                    else
                    {
                        //初始化
                        UnityEngine.Object obj = MainNGUIController.Instance.LoadMenuAsObject(ListItemName.AnnouncementTaskItem.ToString());
                        GameObject go = UnityEngine.Object.Instantiate(obj, initTaskPos.transform.position, Quaternion.identity) as GameObject;
                        go.transform.SetParent(initTaskPos.transform);
                        go.transform.localScale = Vector3.one;
                        go.transform.SetLocalPositionY(-i * 210);
                        item = go.GetComponent<AnnouncementTaskItem>();
                    }

                    item.transform.SetSiblingIndex(i + 4);

                    //显示任务数据
                    item.SetItemData(list[i]);
                    taskItemList.Add(item);

                    //任务定位
                    if (widTarget == null && i > 0 && list[0].State != TaskState.Doing && list[0].State != TaskState.Completed)
                    {
                        if (list[i].State == TaskState.Doing || list[i].State == TaskState.Completed)
                        {
                            widTarget = item.widThis;
                            continue;
                        }
                    }
                }
            }

            //初始化信息
            imgDetailPic.gameObject.SetActive(false);
            // Layout runs over the next frames, after the rows above have been activated.
            StartCoroutine(SetToInit());

            //刷新礼包
            lopGiftPackages.transform.parent.gameObject.SetActive(packageList.Count > 0);
            lopGiftPackages.setData(packageList, false);

            //切换活动时请求礼包奖励数据
            if (packageList.Count > 0 && info != notice)
            {
                Client.Activity.GetGiftPackageReward((ret, list2) =>
                {
                    if (ret && list2 != null)
                    {
                        UIInfo.GetItemDialogTitle = "成功购买";
                        UIInfo.ShowRewardItemInfoList = list2;
                        DialogRootController.instance.ShowDialog(DialogType.GetItem, false);
                    }
                });
            }

            //缓存当前选中的活动
            info = notice;
            
            //加载详情图片
            notice.DetailPic.LoadAsync(() =>
            {
                // The info check drops a picture that finishes loading after another activity has
                // been selected.
                if (notice.DetailPic.Pic != null && info == notice)
                {
                    imgDetailPic.mainTexture = notice.DetailPic.Pic;
                    widDetailPic.height = notice.DetailPic.Pic.height;
                    colDetailPic.size = new Vector2(notice.DetailPic.Pic.width, notice.DetailPic.Pic.height);
                    imgDetailPic.gameObject.SetActive(true);
                    // Unity does not start coroutines on an inactive object, so the relayout for
                    // the taller content is skipped if the dialog was closed in the meantime.
                    if (gameObject.activeInHierarchy)
                    {
                        StartCoroutine(SetToInit());
                    }
                }
            });
        }

        /// <summary>
        /// 监听界面退出事件
        /// </summary>
        /// <param name="last"></param>
        /// <param name="now"></param>
        void OnMenuBack(MainNGUIType last, MainNGUIType now)
        {
            // Rows are refreshed only when navigation returns to this dialog, for example after a
            // jump button led to another view.
            if (now.dialog == DialogType.Announcement)
            {
                foreach (var item in taskItemList)
                {
                    item.RefreshData();
                }
                foreach (var item in exItemList)
                {
                    item.RefreshData();
                }
                lopGiftPackages.RefreshItemData();
            }
        }

        /// <summary>
        /// 初始信息
        /// </summary>
        /// <returns></returns>
        public IEnumerator SetToInit()
        {
            yield return null;
            // The panel stays transparent while the table repositions and the panel is toggled off
            // and on across frames, so the jumps are not visible and ScrollToTask works with
            // refreshed bounds.
            scrollView.panel.alpha = 0;
            table.Reposition();

            //强制表格刷新一帧
            scrollView.panel.gameObject.SetActive(false);
            yield return null;
            scrollView.panel.gameObject.SetActive(true);
            yield return null;

            ScrollToTask(widTarget);
            scrollView.panel.alpha = 1;
            // yield return 0 waits one more frame before the progress bar is reset.
            yield return 0;
            //重置滚动条
            progressBar.value = 0;
        }

        /// <summary>
        /// 清理之前信息
        /// </summary>
        public void ClearContent()
        {
            labTime.gameObject.SetActive(false);
            labDetail.gameObject.SetActive(false);

            // Unlike ShowContent, this also empties the activity list and leaves lopGiftPackages
            // as it is.
            scrollContent.ClearData();

            //禁用之前的任务列表
            foreach (var item in taskItemList)
            {
                item.gameObject.SetActive(false);
            }

            //任务列表加入到可复用资源中
            disableItemList.AddRange(taskItemList.ToArray());
            taskItemList.Clear();

            //禁用之前的兑换列表
            foreach (var item in exItemList)
            {
                item.gameObject.SetActive(false);
            }

            //兑换列表加入到可复用资源中
            disableexItemList.AddRange(exItemList.ToArray());
            exItemList.Clear();

            info = null;
            goContent.SetActive(false);
        }

        /// <summary>
        /// 任务定位
        /// </summary>
        /// <param name="wid"></param>
        void ScrollToTask(UIWidget wid)
        {
            if (wid != null)
            {
                // clipY is the largest scroll distance: content height minus visible height,
                // clamped to 0 when everything fits.
                float clipY = scrollView.bounds.extents.y * 2 - scrollView.panel.baseClipRegion.w;
                if (clipY < 0)
                {
                    clipY = 0;
                }
                scrollView.ResetPosition();
                // The scroll distance is the widget's position plus half its height plus table
                // padding, capped at clipY. Example: content height 1200 and view height 800 give
                // clipY 400. A row at y -420 with height 200 and padding 2 gives 318. A row at y
                // -840 gives 738, which is capped to 400.
                float diff = Mathf.Abs(wid.transform.localPosition.y + wid.height / 2f + table.padding.y);
                if (diff > clipY)
                {
                    diff = clipY;
                }
                scrollView.MoveRelative(new Vector3(0, diff, 0));
            }
        }
    }
}
