/*
 * Shows the special-sell activity. On enable it fetches the SpecialSell activities, gives them all
 * to scrollContent and shows the first one's time, detail and task list. A task becomes an
 * ExchangeTaskItem when its checker is an ExchangeChecker, otherwise a SpecialTaskItem; both kinds
 * are pooled in paired active and disabled lists, and disabled items are reused before new ones
 * are instantiated. A coroutine then repositions the table and scrolls to a chosen task. Paid
 * orders and navigating back to this dialog refresh the active items, and disabling unsubscribes
 * and returns all items to the pools.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameClient;

namespace UI
{
	public class SpecialSellDialog : UnityEngine.MonoBehaviour {
		public static SpecialSellDialog instance;
		public AdvenceListContent scrollContent;

		public UILabel labTime;
		public UILabel labDetail;
		public UIProgressBar progressBar;

		public UITable table;
		public GameObject goInfo;

		public GameObject goEmpty;

		public GameObject initTaskPos;

		public ActivityInfo info;
		
		/// <summary>
		/// Items currently shown; the matching disable lists hold hidden items waiting for reuse.
		/// </summary>
		private List<SpecialTaskItem> taskItemList =  new List<SpecialTaskItem>();
		private List<SpecialTaskItem> disableItemList = new List<SpecialTaskItem>();

		private List<ExchangeTaskItem> exItemList = new List<ExchangeTaskItem>();
		private List<ExchangeTaskItem> disableexItemList = new List<ExchangeTaskItem>();

		public UIScrollView scrollView;
		/// <summary>
		/// Task widget to scroll to, chosen in ShowContent and used by SetToInit; null means no
		/// scrolling.
		/// </summary>
		private UIWidget widTarget;
		private void Awake()
		{
			instance = this;
		}

		private void OnEnable()
		{
			// Handlers are added here and removed in OnDisable, so each enable registers them
			// once.
			MainNGUIController.Instance.OnBack += OnMenuBack;

			Client.EventMgr.AddListener(EventEnum.System_OrderPaied, OnOrderPaied);
			UpdateList();
		}

		private void OnDisable()
		{
			MainNGUIController.Instance.OnBack -= OnMenuBack;
			Client.EventMgr.RemoveListener(EventEnum.System_OrderPaied, OnOrderPaied);
			ClearContent();
		}

		public void OnOrderPaied(EventEnum eventType, params object[] args)
		{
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

		public void UpdateList()
		{
			Client.Activity.NeedShow = false;
			List<ActivityInfo> infoList = Client.Activity.GetActivityList(ActivityType.SpecialSell);
			if (infoList.Count > 0)
			{

				goEmpty.SetActive(false);
				goInfo.SetActive(true);
				ShowContent(infoList[0]);

				// scrollContent.setData takes plain objects, so the activities are copied into a
				// List<object>.
				List<object> list = new List<object>();
				for (int i = 0, cnt = infoList.Count; i < cnt; i++)
				{
					list.Add(infoList[i]);
				}

				scrollContent.setData(list);
			}
			else
			{
				goInfo.SetActive(false);
				goEmpty.SetActive(true);
			}
		}

		/// <summary>
		/// 显示公告内容
		/// </summary>
		/// <param name="notice"></param>
		public void ShowContent(ActivityInfo notice)
		{
			// On null the content already on screen stays as it was.
			if (notice == null)
			{
				Debug.LogError("======= 无公告信息 ======");
				return;
			}

			info = notice;

			labTime.gameObject.SetActive(true);
			labTime.text = "[00680f][c]活动时间：[/c][-]" + notice.GetTimeDesc(ActivityTimeType.Normal);
			labDetail.gameObject.SetActive(true);
			labDetail.text = notice.Detail;

			notice.Read();

			List<TaskInfo> taskList = notice.GetTaskList();
			// All shown items are hidden and moved to their pools before the new task list is
			// built, so the build below can reuse them.
			foreach(var t in taskItemList)
            {
				t.gameObject.SetActive(false);
            }

			disableItemList.AddRange(taskItemList.ToArray());
			taskItemList.Clear();

			foreach (var t in exItemList)
			{
				t.gameObject.SetActive(false);
			}
			disableexItemList.AddRange(exItemList.ToArray());
			exItemList.Clear();

			widTarget = null;
			int parentDepth = 0;
			UIPanel panel = GetComponentInParent<UIPanel>();
			if (panel != null)
			{
				parentDepth = panel.depth;
			}
			for ( int i =0;i<taskList.Count; i++)
			{
				//添加任务项
				if (taskList[i].TaskChecker is GameClient.ExchangeChecker)
				{
					ExchangeTaskItem exItem = null;
					// The first pooled item is reused if there is one; otherwise the prefab is
					// instantiated under initTaskPos with unit scale. Either way items are stacked
					// 220 units apart, e.g. task 3 at y -660.
					if (disableexItemList.Count > 0)
					{
						exItem = disableexItemList[0];
						exItem.gameObject.SetActive(true);
						exItem.transform.SetLocalPositionY(-i * 220);
						disableexItemList.RemoveAt(0);
					}
					else
					{
						var obj = MainNGUIController.Instance.LoadMenuAsObject(ListItemName.SpecileSellExchangTaskItem.ToString(), ListItemName.None);
						var go = Instantiate(obj, initTaskPos.transform.position, Quaternion.identity) as GameObject;
						go.transform.SetParent(initTaskPos.transform);
						go.transform.localScale = Vector3.one;
						go.transform.SetLocalPositionY(-i * 220);

						exItem = go.GetComponent<ExchangeTaskItem>();
					}
					// Sibling index i + 2 keeps the items in task order and leaves the first two
					// child slots ahead of them.
					exItem.transform.SetSiblingIndex(i + 2);
					exItem.SetItemData(taskList[i]);
					var panelcmp = exItem.transform.GetComponentInChildren<UIPanel>();
					if (panelcmp != null)
					{
						// Rebases the item's inner panel on the dialog panel's depth, keeping only
						// its last digit as an offset, e.g. parent 30 and item 12 give 32.
						panelcmp.depth = parentDepth + (panelcmp.depth % 10);
					}

					exItemList.Add(exItem);

					// An exchange task becomes the scroll target only if it is not the first task,
					// the first task is not Doing and this one is Doing; the first match wins.
					if (widTarget == null && i > 0 && taskList[0].State != TaskState.Doing && taskList[i].State == TaskState.Doing)
					{
						widTarget = exItem.widThis;
					}
				}
				else
				{
					SpecialTaskItem _item = null;
					if (disableItemList.Count > 0)
					{
						_item = disableItemList[0];
						_item.gameObject.SetActive(true);
						_item.transform.SetLocalPositionY(-i * 220);
						disableItemList.RemoveAt(0);
					}
					else
					{
						var obj = MainNGUIController.Instance.LoadMenuAsObject(ListItemName.SpecileSellTaskItem.ToString(), ListItemName.None);
						var go = Instantiate(obj, initTaskPos.transform.position, Quaternion.identity) as GameObject;
						go.transform.SetParent(initTaskPos.transform);
						go.transform.localScale = Vector3.one;
						go.transform.SetLocalPositionY(-i * 220);

						_item = go.GetComponent<SpecialTaskItem>();
					}
					_item.transform.SetSiblingIndex(i + 2);
					_item.SetItemData(taskList[i]);
					taskItemList.Add(_item);

					// Plain tasks use a wider rule: the first task must be neither Doing nor
					// Completed, and this one must be either of those.
					if (widTarget == null && i > 0 && taskList[0].State != TaskState.Doing && taskList[0].State != TaskState.Completed)
					{
						if (taskList[i].State == TaskState.Doing || taskList[i].State == TaskState.Completed)
						{
							widTarget = _item.widThis;
						}
					}
				}

			}
			// Layout and scrolling run in a coroutine and start one frame later.
			StartCoroutine(SetToInit());
		}

		void OnMenuBack(MainNGUIType last, MainNGUIType now)
		{
			// Refreshes only when navigation lands on the SpecialSell dialog.
			if (now.dialog == DialogType.SpecialSell)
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

		public IEnumerator SetToInit()
		{
			// After one frame the panel is hidden by alpha while the table repositions and the
			// panel is turned off and on over the next frames, so the scroll is done before
			// anything shows again.
			yield return null;

			scrollView.panel.alpha = 0;
			table.Reposition();
			scrollView.panel.gameObject.SetActive(false);
			yield return null;
			scrollView.panel.gameObject.SetActive(true);
			yield return null;
			ScrollToTask(widTarget);
			scrollView.panel.alpha = 1;
			yield return 0;
			progressBar.value = 0;//设置scrollview的位置
		}

		/// <summary>
		/// 清除界面
		/// </summary>
		public void ClearContent()
		{
			labTime.gameObject.SetActive(false);
			labDetail.gameObject.SetActive(false);
			// Besides pooling the items as ShowContent does, this also clears the scroll list,
			// hides the labels and the info root, and drops info.
			scrollContent.ClearData();

			foreach (var t in taskItemList)
			{
				t.gameObject.SetActive(false);
			}
			disableItemList.AddRange(taskItemList.ToArray());
			taskItemList.Clear();

			foreach (var t in exItemList)
			{
				t.gameObject.SetActive(false);
			}
			disableexItemList.AddRange(exItemList.ToArray());
			exItemList.Clear();

			info = null;

			goInfo.SetActive(false);
		}

		private void ScrollToTask(UIWidget wid)
		{
			if (wid != null)
			{
				// The scroll limit is the full content height minus the visible clip height,
				// floored at zero.
				float max = scrollView.bounds.extents.y * 2 - scrollView.panel.baseClipRegion.w;   //达到最低需要往上移动的距离
				if (max < 0) max = 0;
				// Resetting first means the move below is measured from the start position.
				scrollView.ResetPosition();
				// E.g. a content half-height of 600 with a clip of 500 gives max 700; a widget at
				// y -880 with height 200 and padding 10 gives |-880+100+10| = 770, which is
				// clamped to 700.
				float pos = Mathf.Abs(wid.transform.localPosition.y+wid.height/2f +table.padding.y);   //widthTarget的中心位置

				if (pos > max) pos = max;
				scrollView.MoveRelative(new Vector3(0, pos));
			}
		}
	}
}
