/*
 * The hero list board. It is a singleton, and the cells look it up for the current race and to
 * rebuild after an unlock. SetRaceData stores the race and rebuilds the list from Client.Me: owned
 * and unlockable heroes come first, then a split line and the locked heroes. The list is given to
 * scrollContent either animated or at once, depending on isIEnum. OnShow and OnBack set isIEnum
 * and the effect mode: the animation is skipped when going from the list to Character and restored
 * on return. OnDisable saves the bar value and scroll offset, and OnEnable restores them.
 */
using UnityEngine;
using GameClient;
using System.Collections.Generic;
using XLua;
namespace UI
{
	[Hotfix]
	public class HeroListBoard : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake. The Instance property below falls back to FindObjectOfType.
		/// </summary>
		public static HeroListBoard instance;

		/// <summary>
		/// 滑动列表脚本
		/// </summary>
		public AdvenceListContent scrollContent;
		/// <summary>
		/// 好感度滑动条
		/// </summary>
		public UIProgressBar bar;
		/// <summary>
		/// 英雄种族标签
		/// </summary>
		public HeroListTag[] heroListTag;

		public UIEffectDialog uieffect;

		List<GameClient.HeroInfoItem> data=new List<GameClient.HeroInfoItem>(); //HeroInfoItem列表数据
		/// <summary>
		/// Rows handed to scrollContent. Null entries are padding cells, and SetHeroIndexByID
		/// searches this list by hero ID.
		/// </summary>
		List<object> myItemList=new List<object>(); //传入scrollContent的列表

		int raceIndex;//当前种族下标
		bool isIEnum;//是否使用滚动播放
		int index;//数据下标
		/// <summary>
		/// Runs after every list build. ShowHero adds to it when the list is not built yet.
		/// </summary>
		System.Action afterSetList;//设置列表数据后事件
		/// <summary>
		/// True while scrollContent holds data. It is cleared in OnDisable together with the scroll
		/// data.
		/// </summary>
		bool hasSetList;

		//　上一次的滚动高度 
		float scrY;

		/// <summary>
		/// Index -1 means no hero is waiting to be scrolled into view.
		/// </summary>
		public HeroListBoard()
		{
			index = -1;
		}

		#region MonoBehaviour
		/// <summary>
		/// The handlers added to MainNGUIController here are removed in OnDestroy.
		/// </summary>
		void Awake () 
		{
			instance = this;
			isIEnum = true;
			MainNGUIController.Instance.OnShow += OnShow;
			MainNGUIController.Instance.OnBack += OnBack;
		}

		void Start()
		{
			IniListData ();
		}

		void OnDestroy()
		{
			MainNGUIController.Instance.OnShow -= OnShow;
			MainNGUIController.Instance.OnBack -= OnBack;
		}

		/// <summary>
		/// Without the animation, data is set at once and the saved scroll offset is applied when
		/// scrolling finishes. With the animation, filling waits until the effect dialog reports it
		/// is done.
		/// </summary>
		void OnEnable()
		{
			if (!isIEnum)
			{
				SetDataOnEnable ();
				scrollContent.OnDone += () => 
				{
					scrollContent.ScrollView.MoveRelative(new Vector3(0,scrY,0));
				};
			}
			else
			{
				uieffect.onDone += SetDataOnEnable;
			}
		}

		void SetBarValue()
		{
			bar.value = UIInfo.HeroListBarValue;
		}

		/// <summary>
		/// Saves the bar value and the negated clip offset, then clears the list so the next enable
		/// builds it fresh.
		/// </summary>
		void OnDisable()
		{
			UIInfo.HeroListBarValue = bar.value;
			
			//清空下滚动列表
			scrollContent.ClearData();
			hasSetList = false;
			
			//记录一下相对滚动
			scrY = - scrollContent.ScrollView.panel.clipOffset.y;
		}

		#endregion

		#region 外部函数
		/// <summary>
		/// 设置英雄列表
		/// </summary>
		/// <param name="_heroList">英雄对象表.</param>
		void SetHeroListData(List<GameClient.HeroInfoItem> _heroList)
		{
			// splitLineIndex stays -1 when no hero is locked, which hides the split line.
			int splitLineIndex = -1;
			int showCounter = 0;

			//allShowHero 传给显示英雄类
			UIInfo.ShowHeroDataList = Client.Me.GetAllHeros (raceIndex);

			myItemList = new List<object> ();

			for (int i = 0, count = _heroList.Count; i < count; i++)
			{
				GameClient.HeroInfoItem temp = null;
				//计算已获得的数量
				if (_heroList[i].CanBeUnlocked && !_heroList[i].SoulStone.HasHighRatingHero || _heroList[i].SoulStone.HasHighRatingHero)
				{
					showCounter++;
				}
				//添加未点亮列表分割栏
				if (!_heroList[i].CanBeUnlocked && !_heroList[i].SoulStone.HasHighRatingHero)
				{
					// Only the first locked hero after the owned and unlockable run starts the
					// locked section.
					if (i == 0 || _heroList[i - 1].SoulStone.HasHighRatingHero || _heroList[i - 1].CanBeUnlocked)
					{
						//如果前面英雄已经获得数量为单数，则添加空HeroInfoItem，以保证未获得对象在最左列
						if (showCounter % 2 == 1)
						{
							// An odd count gets a null padding cell so locked heroes start in the
							// left column. For example, 5 shown heroes add a null, so row 3 begins
							// locked.
							myItemList.Add(temp);
						}
						// The row of the split line. For example, i = 5 gives CeilToInt(2.5) = 3.
						splitLineIndex = Mathf.CeilToInt(i / 2f);
					}
				}
				//添加英雄对象
				temp = _heroList[i];
				myItemList.Add(temp);
			}

			//显示分割线
			if (splitLineIndex >= 0)
			{
				// The line sits between rows. For row 3, y = -(2 × cellHeight + (cellHeight +
				// lineHeight) / 2).
				scrollContent.splitLines[0].isShow = true;
				//设置位置
				scrollContent.splitLines[0].pos.y = -((splitLineIndex - 1) * 
				                                      scrollContent.cellHeight + 
				                                      (scrollContent.cellHeight + scrollContent.splitLines[0].height) / 2f);
			}
			else
			{
				scrollContent.splitLines[0].isShow = false;
			}

			// isIEnum chooses an animated or an immediate fill.
			scrollContent.setData(myItemList, isIEnum);

			if (hasSetList == false)
			{
				hasSetList = true;
			}

			if (afterSetList != null)
			{
				afterSetList();
			}
		}			

		/// <summary>
		/// 设置英雄标签数据
		/// </summary>
		void SetHeroTagsData()
		{
			//获取所有英雄种族
			List<CareerData> allCareerData = Client.Hero.GetAllCareers ();
			
			//总长
			for (int i = 0, count = heroListTag.Length; i < count; i++)
			{
				// Tags beyond the number of careers get null, which disables and hides them.
				if (i < allCareerData.Count)
				{
					heroListTag[i].SetTagData (allCareerData[i]);
				}
				else
				{
					heroListTag[i].SetTagData (null);
				}
			}	
		}

		/// <summary>
		/// 设置种族选项
		/// </summary>
		/// <param name="_index">Index.</param>
		public void SetRaceData(int _index)
		{
			// The race is also written to UIInfo.ShowHeroClass so the tags and the Character menu
			// read the same filter.
			raceIndex = _index;
			
			UIInfo.ShowHeroClass = _index;
			
			//刷新英雄数据
			UpdateListData ();
		}
		
		public void UpdateListData()
		{
			// The list is fetched again on every call, so unlocks and race changes are reflected.
			data = Client.Me.GetShowHeros (); //获取当前种族Hero的HeroInfoItem列表
					
			SetHeroListData (data); 
		}
		
		public void RefreshData()
		{
			scrollContent.RefreshItemData ();
		}

		/// <summary>
		/// 事件初始化
		/// </summary>
		public void IniListData ()
		{
			SetHeroTagsData();
		}

		/// <summary>
		/// 设置英雄信息
		/// </summary>
		public void SetDataOnEnable()
		{
			SetRaceData (UIInfo.ShowHeroClass);
		}

		/// <summary>
		/// 获取英雄种族
		/// </summary>
		/// <value>The index of the race.</value>
		public int RaceIndex
		{
			get
			{
				return raceIndex;
			}
		}

		/// <summary>
		/// 设置直接显示某英雄在界面最上方
		/// </summary>
		/// <param name="_index">Index.</param>
		public void ShowHero(int _index)
		{
			// If the list already exists, it scrolls now. Otherwise the scroll waits until the
			// list is built.
			index = _index;

			if (hasSetList)
			{
				SetHeroIndexByID ();
			}
			else
			{
				afterSetList += SetHeroIndexByID;
			}

		}

		private void SetHeroIndexByID()
		{
			// The first row whose hero ID matches sets the scroll index once scrolling finishes.
			// Null padding rows are skipped.
			for (int i = 0; i < myItemList.Count; i++)
			{
				if (myItemList[i] != null && ((GameClient.HeroInfoItem)myItemList[i]).heroData.ID == index)
				{
					scrollContent.OnDone += () => { scrollContent.index = i; };
					break;
				}
			}
			// The request is reset whether or not a match was found.
			index = -1;
		}

		#endregion
		
		public static HeroListBoard Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<HeroListBoard> ();
				}
				
				return instance;
			}
		}

		/// <summary>
		/// Going back from Character to HeroList with no dialog turns the animated fill and the
		/// effect on again.
		/// </summary>
		private void OnBack(MainNGUIType last, MainNGUIType now)
		{
			if (last.menu == MenuType.Character && now.menu == MenuType.HeroList && now.dialog == DialogType.None)
			{
				isIEnum = true;
				uieffect.mode = UIEffectDialog.UIAnimationMode.Both;
			}
		}

		/// <summary>
		/// Opening Character from the list turns the animation off so the list comes back at once.
		/// Entering the list from anywhere else turns it on.
		/// </summary>
		private void OnShow(MainNGUIType last, MainNGUIType now)
		{
			if (last.menu == MenuType.HeroList && now.menu == MenuType.Character && now.dialog == DialogType.None)
			{
				isIEnum = false;
				uieffect.mode = UIEffectDialog.UIAnimationMode.None;
			}
			else if (last.menu != MenuType.Character && now.menu == MenuType.HeroList && now.dialog == DialogType.None)
			{
				isIEnum = true;
				uieffect.mode = UIEffectDialog.UIAnimationMode.Both;
			}
		}

	}
}
