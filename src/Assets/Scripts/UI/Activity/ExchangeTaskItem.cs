/*
 * Shows one exchange task row with an exchange button. The row shows the items the exchange costs
 * starting at x 0, then an arrow, then the items it grants. SetItemData sets the name, progress
 * label, tags and exchange button by task state, then SetItemList lays out both item lists. That
 * layout happens only when the task's checker is an exchange checker. Icons are pooled: ResetList
 * hides every icon in use and moves it to a spare list, and SetListPos reuses spares before
 * loading new ones. With more than six items in total, any side with more than two is split over
 * two rows and the row grows taller.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace UI
{
    public class ExchangeTaskItem : MonoBehaviour
    {
        public UIWidget widThis;
        public Color32 nameColor = new Color32(77, 51, 37, 255);

        public UILabel labName;
        public UILabel labProgress;
        public UISprite sprCompletedTag;
        public UISprite sprGetRewardTag;
        public GameObject goExButton;

        public CommonButton button;

        public Transform posReward;

        public UIWidget widArrow;
        /// <summary>
        /// Extra row height added when some side is laid out in two rows.
        /// </summary>
        public float addHeight = 140;

        /// <summary>
        /// Horizontal step between item icons; also used to place the arrow and the start of the
        /// gained items.
        /// </summary>
        public float itemWidth = 160;
        /// <summary>
        /// Vertical distance between the two rows; items sit half of it above or below the centre
        /// line.
        /// </summary>
        public float itemHeight = 180;
        /// <summary>
        /// Base row height; Awake replaces this default with the widget's actual height.
        /// </summary>
        private float initHeight = 206;

        /// <summary>
        /// Icons currently shown, in layout order.
        /// </summary>
        private List<CommonItemIcon> listReward = new List<CommonItemIcon>();
        /// <summary>
        /// Hidden icons waiting for reuse; SetListPos takes them from the front.
        /// </summary>
        private List<CommonItemIcon> disList = new List<CommonItemIcon>();
        private GameClient.TaskInfo info;
        /// <summary>
        /// Set by SetItemList; null when the task's checker is not an exchange checker, in which
        /// case ExChangeButton does nothing.
        /// </summary>
        private GameClient.ExchangeChecker checker;

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="_info"></param>
        public void SetItemData(GameClient.TaskInfo _info)
        {
            if (_info == null)
                return;

            info = _info;

            if (labName != null)
                labName.text = info.Data.Name;

            gameObject.name = info.Data.ID.ToString();

            switch (info.State)
            {
                // Completed and Rewarded look the same here: completed tag shown, exchange button
                // hidden.
                case GameClient.TaskState.Completed:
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

                    goExButton.SetActive(false);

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

                    // Only a task in progress offers the exchange button.
                    goExButton.SetActive(true);

                    if (button != null)
                        button.IsEnable = true;

                    break;
                case GameClient.TaskState.Locked:
                    if (labProgress != null)
                    {
                        labProgress.text = "未开启";
                        labProgress.alpha = 1;
                    }
                    if (sprGetRewardTag != null)
                        sprCompletedTag.alpha = 0;
                    if (sprCompletedTag != null)
                        sprGetRewardTag.alpha = 0;

                    goExButton.SetActive(false);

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

                    goExButton.SetActive(false);

                    if (button != null)
                        button.IsEnable = false;

                    break;
            }

            // The item layout is rebuilt for every state, finished tasks included.
            SetItemList();
        }

        private void Awake()
        {
            // Keeps the designed height, so each layout adds addHeight to that base rather than to
            // a height already grown by an earlier layout.
            initHeight = widThis.height;
        }

        private void ResetList()
        {
            // Every shown icon is hidden and parked in order, so the next layout reuses them in
            // the same sequence.
            foreach (var var in listReward)
            {
                var.gameObject.SetActive(false);
            }
            disList.AddRange(listReward);
            listReward.Clear();
        }

        public void ExChangeButton()
        {
            if (checker != null)
            {
                // CanExchange asks for confirmation first; Limited and NoItem only show why not;
                // any other state does nothing.
                switch (checker.GetExchangeState())
                {
                    case GameClient.ExchangeState.CanExchange:
                        // The prompt asks whether to confirm the exchange, with Confirm and Cancel
                        // buttons.
                        DialogRootController.instance.ShowDialog(DialogType.Notice, "是否确认兑换？", () =>
                           {
                               DialogRootController.instance.CloseDialog();
                               // The prompt is closed before the request is sent; the reward
                               // dialog opens only on success, listing the returned items.
                               checker.Exchange((ret, list) =>
                               {
                                   if (ret)
                                   {
                                       UIInfo.ShowRewardItemInfoList = list;
                                       DialogRootController.instance.ShowDialog(DialogType.GetItem, false);
                                   }
                               });
                           }, null, 2, "确 定", "取 消");
                        break;
                    case GameClient.ExchangeState.Limited:
                        // Tip: exchange limit reached.
                        DialogRootController.instance.ShowTipDialog("已达兑换次数上限");
                        break;
                    case GameClient.ExchangeState.NoItem:
                        // Tip: required items are short.
                        DialogRootController.instance.ShowTipDialog("所需物品不足");
                        break;
                }
            }
        }

        private void SetItemList()
        {
            // The type test also rejects a null checker; then the method returns before ResetList,
            // so the previous icons stay as they were.
            if (info != null && info.TaskChecker is GameClient.ExchangeChecker)
            {
                checker = info.TaskChecker as GameClient.ExchangeChecker;
            }
            else
            {
                checker = null;
                return;
            }

            ResetList();

            var costList = checker.CostList;
            var getList = checker.GetList;
            var maxCount = costList.Count + getList.Count;
            // More than six items in total switches on two-row mode, which then applies to each
            // side holding more than two items.
            var isMul = maxCount > 6 ? true : false;

            // Height grows only when some side actually uses two rows. Example: 4 costs and 3
            // gains (7 items) gives initHeight + addHeight; 2 costs and 3 gains (5 items) keeps
            // initHeight.
            widThis.height = (costList.Count > 2 || getList.Count > 2) && isMul ? (int)(initHeight + addHeight) : (int)initHeight;
            // The arrow is placed past the last cost column by half an icon plus half its own
            // width. In two-row mode the column count is ceil(count/2). Example: 4 costs,
            // itemWidth 160, arrow width 40: 2 columns, so x = 1*160 + (160+40)/2 = 260.
            widArrow.transform.SetLocalPositionX((((isMul && costList.Count > 2) ? Mathf.Ceil(costList.Count / 2f) : costList.Count) - 1) * itemWidth + (itemWidth + widArrow.width) / 2);
            // Gained items start beyond the arrow; continuing the example, x = 260 + (40+160)/2 =
            // 360.
            var pos = new Vector3(widArrow.transform.localPosition.x + (widArrow.width + itemWidth) / 2, 0);

            SetListPos(Vector3.zero, costList.Count > 2 && isMul ? true : false, costList);
            SetListPos(pos, getList.Count > 2 && isMul ? true : false, getList);
        }

        /// <summary>
        /// In two-row mode the first Count/2 entries (integer division) go on the upper row at
        /// +itemHeight/2 and the rest on the lower row at -itemHeight/2. Each row restarts at
        /// pos.x. With an odd count, the shorter upper row is shifted by half an icon so it is
        /// centred over the lower row.
        /// </summary>
        private void SetListPos(Vector3 pos,bool isMul, List<GameClient.ItemInfo> list)
        {
            if (list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] == null)
                        continue;

                    CommonItemIcon item;
                    if(disList.Count==0)
                    {
                        GameObject go = MainNGUIController.Instance.LoadMenuAsGameObject(posReward, ListItemName.AnnounceIconItem.ToString());
                        item = go.GetComponent<CommonItemIcon>();
                        // Only newly loaded icons get the drag forwarder to the parent scroll
                        // view, so dragging over an icon scrolls the list; recycled icons already
                        // carry it.
                        var drag = item.gameObject.AddComponent<UIDragScrollView>();
                        drag.scrollView = transform.GetComponentInParent<UIScrollView>();
                        listReward.Add(item);
                    }
                    else
                    {
                        // Reuses the oldest spare icon, reactivates it and moves it back to the
                        // in-use list.
                        item = disList[0];
                        item.gameObject.SetActive(true);
                        disList.RemoveAt(0);
                        listReward.Add(item);
                    }
                    item.SetItemIconData(list[i].Data, list[i].Amount);
                    // Example with 3 items, itemWidth 160 and itemHeight 180, starting at x 0:
                    // item 0 goes to (80, 90), and items 1 and 2 go to (0, -90) and (160, -90).
                    item.transform.SetLocalPositionX(pos.x + i * itemWidth + (isMul? (i + 1 > list.Count / 2 ? -(list.Count / 2) * itemWidth : (list.Count % 2 == 0 ? 0 : itemWidth / 2)) : 0));
                    item.transform.SetLocalPositionY(pos.y + (isMul ? (i + 1 > list.Count / 2 ? -itemHeight / 2 : itemHeight / 2) : 0));
                    item.labName.color = nameColor;
                }
            }
        }

        /// <summary>
        /// Re-runs SetItemData on the stored task, which recycles all icons and lays them out
        /// again.
        /// </summary>
        public void RefreshData()
        {
            SetItemData(info);
        }
    }
}
