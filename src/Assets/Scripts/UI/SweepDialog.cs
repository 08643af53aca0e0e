/*
 * Plays back a sweep result as a timed, scrolling sequence. IniData destroys the previous run's
 * objects, builds one SweepItem row per reward through SetSweepList, which chains each row's
 * position and start and end time from the row before, and then computes phase times. Update
 * advances a clock that reveals part[1], then part[2] with the extra rewards, and finally ends
 * playback, scrolling the list as it goes. QuickPlay zeroes the pending delays so the rest appears
 * at once, and a faster scroll runs after playback. goNoClik is shown during playback and hidden
 * once idle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace UI
{
    public class SweepDialog : MonoBehaviour
    {
        public static SweepDialog instance;

		public UIScrollBar scrollBar;
		public UIWidget moreBack;
		public GameObject goNoMoreItem;
        public GameObject[] part;
		public GameObject goNoClik;
		public Transform listPos;
		public Transform moreItemPos;
		public float scrSpeed = 4f;
		
		private ListItemName item = ListItemName.SweepIconItem;
		private ListItemName sweepItem = ListItemName.SweepItem;
		/// <summary>
		/// Vertical step per icon line, horizontal step of extra reward icons, and the fixed
		/// distance between two sweep rows.
		/// </summary>
		private int dropItemGap = 210;
		private int moreItemGap = 165;
		private int rewardGap = 375;
		private int rewardLine;
		
		private int groupCount = 6;
		
		private List<GameObject> goList = new List<GameObject>();
		private List<UITweener> tweList = new List<UITweener>();
		
		private GameClient.SweepResult result;
		private List<GameClient.GameReward> rewardList = new List<GameClient.GameReward>();
		
		private List<SweepItemData> sweepItemList = new List<SweepItemData>();
		
		private bool isPlay;
		private bool isQuickPlay;
		/// <summary>
		/// Seconds since playback began; Update compares it against partTime.
		/// </summary>
		private float oneceTime;
		/// <summary>
		/// Phase thresholds on oneceTime; Update sets entries 1 and 2 to -1 after firing so each
		/// fires once.
		/// </summary>
		private float[] partTime = new float[4];
		
        public Vector3[] iniPartPos;
		
        private float dropTime = 0.2f;
        private float sweepTime = 0.8f;

		void Awake()
		{
			instance = this;
		}
		
		void OnEnable()
		{
			// Re-enabling during playback keeps the running sequence instead of rebuilding it.
			if (isPlay == true)
				return;
			if (UIInfo.ShowSweepResult != null)
			{
				IniData(UIInfo.ShowSweepResult);
				
				if (goNoClik.activeSelf == false)
					goNoClik.SetActive(true);
			}
		}
		
		
		public void IniData(GameClient.SweepResult _result)
		{
			// Removes rows and extra icons of an earlier run before the lists are cleared.
			if (goList.Count > 0)
			{
				foreach (GameObject go in goList)
				{
					GameObject.Destroy(go);
				}
			}
			
			goList.Clear();
			tweList.Clear();
			sweepItemList.Clear();
			
			scrollBar.value = 0f;
			
			result = _result;
			rewardList = result.Rewards;
			
			for (int i = 0; i < rewardList.Count; i++)
			{
				SetSweepList(i);	
			}
			
			partTime[0] = dropTime;
			// Reads the last row's end time, so Rewards needs at least one entry. Rows ending at
			// 2.4 s with 3 extras give 0.2, 2.6, 3.1 and 3.7.
			partTime[1] = partTime[0] + sweepItemList[sweepItemList.Count - 1].endTime;
			partTime[2] = partTime[1] + 0.5f;
			partTime[3] = partTime[2] + result.Extra.Count * dropTime;
			
			// part[1] sits at the last row plus its offset, part[2] relative to part[1]; both stay
			// hidden until their phase.
			part[1].transform.localPosition = sweepItemList[sweepItemList.Count - 1].Pos + iniPartPos[1];
			part[2].transform.localPosition = part[1].transform.localPosition + iniPartPos[2];
			part[1].gameObject.SetActive(false);
			part[2].gameObject.SetActive(false);
			oneceTime = 0f;
			isPlay = true;
		}
		
		public void QuickPlay()
		{
			isQuickPlay = true;
			// A fresh all-zero array makes every phase in Update fire on the next frame, ending
			// playback; the isQuickPlay scroll then takes over.
			partTime = new float[4];
			foreach (UITweener tw in tweList)
			{
				tw.delay = 0;
			}
			// The SweepItem rows hold these same data objects, so rows not yet shown appear on
			// their next Update.
			foreach (SweepItemData data in sweepItemList)
			{
				data.startTime = 0;
			}
		}
		
		private void SetSweepList(int _index)
		{
			// get sweep data
			SweepItemData data = new SweepItemData();
			data.index = _index;
			data.reward = rewardList[_index];
			data.dicDropItem = data.reward.GetDroppedItemsList();
			// Index of the last six-wide icon line: 7 drops give (7-1)/6 = 1, 1 to 6 drops give 0.
			data.dropLine = (data.dicDropItem.Count - 1) / groupCount;
			
			if (_index == 0)
			{
				data.Pos = Vector3.zero;
				data.startTime = 0f;
				data.endTime = data.dicDropItem.Count * dropTime + sweepTime;
			}
			else
			{
				// Each row sits below the previous by that row's extra icon lines plus a fixed
				// gap: after a row at y 0 with dropLine 1, y = 0 - 210 - 375 = -585.
				data.Pos.y = sweepItemList[_index - 1].Pos.y - sweepItemList[_index - 1].dropLine * dropItemGap - rewardGap;
				data.startTime = sweepItemList[_index - 1].endTime;
				// Rows play one after another: a row with 3 drops runs 3*0.2 + 0.8 = 1.4 s from
				// the previous row's end.
				data.endTime = data.startTime + data.dicDropItem.Count * dropTime + sweepTime;
			}
			
			sweepItemList.Add(data);
			
			UnityEngine.Object obj = MainNGUIController.Instance.LoadMenuAsObject(sweepItem.ToString(), ListItemName.None);
			GameObject sweepItemGo = Instantiate(obj) as GameObject;
			sweepItemGo.transform.parent = listPos;
			sweepItemGo.transform.localScale = Vector3.one;
			sweepItemGo.transform.localPosition = sweepItemList[_index].Pos;
			
			SweepItem sweepItemComp = sweepItemGo.GetComponent<SweepItem>();
			sweepItemComp.SetData(sweepItemList[_index]);
			
			goList.Add(sweepItemGo);
		}
		
		void Update()
		{
			if (isPlay == true)
			{
				if (goNoClik.activeSelf == false)
					goNoClik.SetActive(true);
				
                oneceTime += Time.deltaTime;
				
                if (oneceTime >= partTime[1] && partTime[1] >= 0f)
                {
                    SetPart1();
                    partTime[1] = -1f;
                }
				
				if (oneceTime >= partTime[2] && partTime[2] >= 0f)
				{
					SetPart2(result.Extra);
					partTime[2] = -1f;
				}
				
				// Ends playback, refreshes the ticket count and clears UIInfo.ShowSweepResult so
				// OnEnable does not replay it.
				if (oneceTime >= partTime[3])
				{
					GameLevelInfoDialog.instance.UpdateSweepTicket();
                    UIInfo.ShowSweepResult = null;
					isPlay = false;
				}
				
				// While content overflows the view (barSize below 0.97), the bar creeps toward the
				// end.
				if (scrollBar.barSize < 0.97f && scrollBar.value < 1f)
				{
					scrollBar.value += Time.deltaTime * scrollBar.barSize * 10f;
				}
				
			}
			else if (isQuickPlay == true)
			{
				if (scrollBar.barSize < 0.97f && scrollBar.value < 1f)
				{
					// Speed is scrSpeed scaled by the overflow: barSize 0.5 gives 4 / (2 - 1) = 4
					// per second.
					scrollBar.value += Time.deltaTime * scrSpeed / (1f / scrollBar.barSize - 1f);
				}
				else
				{
					isQuickPlay = false;
				}
			}
			else
			{
				if (goNoClik.activeSelf == true)
					goNoClik.SetActive(false);
			}
		}
		
		private void SetPart1()
		{
			part[1].SetActive(true);
		}
		
		private void SetPart2(List<GameClient.RewardItemInfo> _list)
		{
			part[2].SetActive(true);
			
			if (_list.Count > 0)
			{
				goNoMoreItem.SetActive(false);
				// E.g. 7 extras give 2 lines and a 420-high background.
				rewardLine = Mathf.CeilToInt((float)_list.Count / (float)groupCount);
				moreBack.height = rewardLine * dropItemGap;
				
				UnityEngine.Object obj = MainNGUIController.Instance.LoadMenuAsObject(item.ToString(), ListItemName.None);
				
				int i = 0;
				foreach (GameClient.RewardItemInfo info in _list)
				{
					GameObject itemObj = Instantiate(obj) as GameObject;
					itemObj.transform.parent = moreItemPos;
					itemObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
					
					// Six icons per line: the eighth icon (i = 7) lands at x 165, y -210.
					itemObj.transform.localPosition = 
						new Vector3(i % groupCount * moreItemGap, -(i / groupCount) * dropItemGap, 0);
					
					DropItemIcon itemIcon = itemObj.GetComponent<DropItemIcon>();
					itemIcon.SetItemIconData(info.Data, (int)info.Amount);
					
					TweenAlpha tw = itemObj.GetComponent<TweenAlpha>();
					// Icons fade in 0.2 s apart; QuickPlay zeroes these delays through tweList.
					tw.delay = i * dropTime;
					tw.enabled = true;
					
					goList.Add(itemObj);
					tweList.Add(tw);
					i++;
				}
			}
			else
			{
				rewardLine = 0;
				goNoMoreItem.SetActive(true);
			}
		}
    }
}
