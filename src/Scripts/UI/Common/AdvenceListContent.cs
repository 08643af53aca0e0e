/*
 * Builds a grid of list items from a data list under this transform. It reuses existing item
 * objects and creates new ones from a named menu prefab, or from itemPrefab when no name is set.
 * setData runs the build as a coroutine, yielding after each item when asked, or drains it at once
 * while the object is inactive. Rows are pushed down by each shown split line above them.
 * Afterwards the split line labels are placed and the scroll view is reset. After one more frame
 * every item gets OnStopedList and OnDone fires once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 列表分割线(位置由列表使用者设置，其下的行向下让出高度)
    /// </summary>
    [Serializable]
    public class ListSplitLine
    {
        public bool isShow;
        public Vector3 pos;
        /// <summary>
        /// Vertical space the line takes. When isShow is set, it is added to the offset of every
        /// row below it.
        /// </summary>
        public float height;
        /// <summary>
        /// Label text. An empty value leaves the label's current text in place.
        /// </summary>
        public string data;
        public UILabel label;
    }

    /// <summary>
    /// 列表：按数据用列表项预制体创建列表项，按行列排列
    /// </summary>
    public class AdvenceListContent : MonoBehaviour
    {
        /// <summary>
        /// 列表项预制体
        /// </summary>
        public ListItemName item = ListItemName.None;

        /// <summary>
        /// 列表项预制体(无列表项名时使用)
        /// </summary>
        public GameObject itemPrefab;

        public float cellWidth = 100f;
        public float cellHeight = 100f;

        /// <summary>
        /// 每行的列表项数
        /// </summary>
        public int rowCount = 1;

        /// <summary>
        /// BuildItems reads these in array order with one forward cursor, so a line is reached only
        /// after every earlier one has been passed.
        /// </summary>
        public ListSplitLine[] splitLines = new ListSplitLine[0];

        /// <summary>
        /// 列表填充完成(调用一次后清空)
        /// </summary>
        public Action OnDone;

        /// <summary>
        /// setData replaces this with the caller's list by reference, without copying it.
        /// </summary>
        private List<object> dataList = new List<object>();
        private List<BaseListItem> itemList = new List<BaseListItem>();
        /// <summary>
        /// The prefab name the current items were built from. setData compares it with item to
        /// decide whether those items can be reused.
        /// </summary>
        private ListItemName itemListName = ListItemName.None;
        private UIScrollView scrollView;
        private int showIndex;

        private void Awake()
        {
            scrollView = GetComponentInParent<UIScrollView>();
        }

        public UIScrollView ScrollView
        {
            get
            {
                if (scrollView == null)
                {
                    scrollView = GetComponentInParent<UIScrollView>();
                }
                return scrollView;
            }
        }

        /// <summary>
        /// 滚动到指定序号的列表项
        /// </summary>
        public int index
        {
            get { return showIndex; }
            set
            {
                showIndex = value;
                // Out-of-range values are still stored but do not scroll.
                if (ScrollView != null && value >= 0 && value < itemList.Count)
                {
                    ScrollView.ResetPosition();
                    // After the reset to the top, this moves the content by the item's distance
                    // from the top; an item at y = -300 gives +300.
                    ScrollView.MoveRelative(new Vector3(0, -itemList[value].transform.localPosition.y, 0));
                }
            }
        }

        /// <summary>
        /// 设置列表数据
        /// </summary>
        /// <param name="_dataList">数据，null项也占一格</param>
        /// <param name="isIEnum">是否逐帧创建列表项</param>
        public void setData(List<object> _dataList, bool isIEnum = true)
        {
            // Stops a build still running from an earlier call, so two builds never write the same
            // items.
            StopAllCoroutines();
            dataList = _dataList;
            if (itemListName != item)
            {
                // Items built from a different prefab cannot be reused, so they are destroyed
                // first.
                DestroyItems();
                itemListName = item;
            }
            IEnumerator build = BuildItems(isIEnum);
            // A coroutine cannot start on an inactive object, so the enumerator is drained in
            // place and everything is built at once. The yields then simply continue.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(build);
            }
            else
            {
                while (build.MoveNext())
                {
                }
            }
        }

        /// <summary>
        /// 清空数据和列表项
        /// </summary>
        public void ClearData()
        {
            StopAllCoroutines();
            dataList = new List<object>();
            DestroyItems();
        }

        private void DestroyItems()
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                // Skips entries whose objects Unity has already destroyed.
                if (itemList[i] != null)
                {
                    Destroy(itemList[i].gameObject);
                }
            }
            itemList.Clear();
        }

        /// <summary>
        /// 刷新所有列表项的显示
        /// </summary>
        public void RefreshItemData()
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].RefreshData();
            }
        }

        public BaseListItem[] getItemList()
        {
            return itemList.ToArray();
        }

        private IEnumerator BuildItems(bool isIEnum)
        {
            // Removes surplus items from the end when the new data is shorter. Items are kept when
            // the data grows.
            while (itemList.Count > dataList.Count)
            {
                Destroy(itemList[itemList.Count - 1].gameObject);
                itemList.RemoveAt(itemList.Count - 1);
            }

            // rowCount is the number of columns per row, and values below 1 count as 1.
            int columns = Mathf.Max(1, rowCount);
            int line = 0;
            float offset = 0;
            GameObject prefab = null;
            for (int i = 0; i < dataList.Count; i++)
            {
                int row = i / columns;
                // Split lines are checked only at the first item of each row, so a row is never
                // split.
                if (i % columns == 0)
                {
                    //让出分割线的高度
                    float top = -row * cellHeight + cellHeight / 2 - offset;
                    // Skips hidden lines and adds the height of each shown line at or above this
                    // row's top edge, allowing half the line's height plus 1 unit. Example: with
                    // cellHeight 100, row 2 and offset 0, top is -150. A shown line at y -120 with
                    // height 40 passes, since -120 >= -150 - 20 - 1. The offset becomes 40 and the
                    // row sits at -240.
                    while (line < splitLines.Length && (!splitLines[line].isShow || splitLines[line].pos.y >= top - splitLines[line].height / 2 - 1))
                    {
                        if (splitLines[line].isShow)
                        {
                            offset += splitLines[line].height;
                            top -= splitLines[line].height;
                        }
                        line++;
                    }
                }

                if (i >= itemList.Count)
                {
                    // The prefab is loaded only when a new item is needed, and at most once per
                    // build.
                    if (prefab == null)
                    {
                        prefab = item == ListItemName.None ? itemPrefab : MainNGUIController.Instance.LoadMenuAsObject(item.ToString(), item) as GameObject;
                    }
                    GameObject go = MainNGUIController.Instance.CopyGameObject(transform, prefab);
                    itemList.Add(go.GetComponent<BaseListItem>());
                }
                BaseListItem listItem = itemList[i];
                // The x position comes from the column and the y position from the row plus any
                // split line offset; with 3 columns, item 4 sits at (cellWidth, -cellHeight -
                // offset).
                listItem.transform.localPosition = new Vector3((i % columns) * cellWidth, -row * cellHeight - offset, 0);
                if (!listItem.gameObject.activeSelf)
                {
                    listItem.gameObject.SetActive(true);
                }
                // Reused items also get fresh data and their index on every build.
                listItem.OnSetItemData(i, dataList[i]);
                if (isIEnum)
                {
                    // Yielding once per item spreads the creation of a long list over several
                    // frames.
                    yield return null;
                }
            }

            for (int i = 0; i < splitLines.Length; i++)
            {
                if (splitLines[i].label != null)
                {
                    // The label of a hidden split line is hidden too.
                    splitLines[i].label.gameObject.SetActive(splitLines[i].isShow);
                    splitLines[i].label.transform.localPosition = splitLines[i].pos;
                    if (!string.IsNullOrEmpty(splitLines[i].data))
                    {
                        splitLines[i].label.text = splitLines[i].data;
                    }
                }
            }

            if (ScrollView != null)
            {
                ScrollView.ResetPosition();
            }
            // Waits one frame after the scroll reset before notifying items.
            yield return null;

            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].OnStopedList();
            }
            if (OnDone != null)
            {
                // OnDone is cleared before the call, so a handler that calls setData and sets a
                // new OnDone does not have it wiped.
                Action done = OnDone;
                OnDone = null;
                done();
            }
        }
    }
}
