/*
 * One cell of the hero list. OnSetItemData receives a GameClient.HeroInfoItem, or null for an
 * empty padding cell, and draws it as an owned hero or as a soul-stone progress card. While bound,
 * it subscribes IsRedPointShow to the hero's NotifyMark. It unsubscribes when the data changes or
 * the cell is disabled, so a recycled cell never stays attached to an old hero. A click opens the
 * Character menu, offers a gold unlock, or previews the unowned hero at its current rating.
 */
using UnityEngine;
using GameClient;
using System.Collections.Generic;
using XLua;
namespace UI
{
	[Hotfix]
	public class HeroInfoItem : BaseListItem
	{
		public  GameObject infos;	//数据父体
		public UISprite icon;		//hero头像
		
		public UISprite frame;		//框架 
		public UISprite career;		//类型
		public UIProgressBar chipBar;//hero碎片完成度
		public UILabel heroName;	//Hero名
		public UILabel level;		//Hero等级
		public UILabel battlePower;	//Hero战斗力
		public UILabel chipText;	//当前碎片数/碎片总数
		public UISprite[] stars;	//星级
		public UISprite[] sprRuneStone;
		public UISprite[] sprPlusSign;
		public UISprite[] sprBackground;
		
		public GameObject chip; 	//背景碎片图显示
		public GameObject has; 		//背景英雄图显示
		public GameObject redPoint;	//红点显示
		
		public GameObject goLight;//可召唤时光亮提示
		
		/// <summary>
		/// The bound entry. It stays null for padding cells, and every drawing path returns early
		/// on null.
		/// </summary>
		private GameClient.HeroInfoItem data;
		/// <summary>
		/// Tracks whether IsRedPointShow is attached to data.MyInfo.NotifyMark.OnChange, so the
		/// handler is never added twice or removed when it was never added.
		/// </summary>
		private bool isAddRedPoint = false;

		/// <summary>
		/// Detaches the red-point handler so a disabled cell gets no notifications. OnSetItemData
		/// reattaches it the next time the cell is filled.
		/// </summary>
		void OnDisable()
		{
			if (data != null && data.MyInfo != null && isAddRedPoint)
			{
				//移除对onChangeRedPoint注册的调用函数
				data.MyInfo.NotifyMark.OnChange -= IsRedPointShow;
				isAddRedPoint = false;
			}
		}

		/// <summary>
		/// 红点是否应该显示
		/// </summary>
		/// <param name="_isShow">If set to <c>true</c> is show.</param>
		public void IsRedPointShow(bool _isShow)
		{
			// The red point shows only if the notification is on and the hero is owned, so it
			// stays hidden for unowned cards.
			if (redPoint != null)
			{
				//蓝卡以上水晶及红点同时显示
				redPoint.SetActive(_isShow && data.SoulStone.HasHighRatingHero);
			}
		}

		public override void OnSetItemData (int index, object obj)
		{
			base.OnSetItemData (index, obj);
			
			// A null entry is the padding cell that HeroListBoard inserts. It hides the whole
			// content and keeps the cell's place in the grid.
			if ((GameClient.HeroInfoItem)obj == null)
			{
				//不显示此Info
				if (infos.activeSelf)
				{
					infos.SetActive (false);
				}
			}
			else
			{
				//显示此Info
				if (!infos.activeSelf)
				{
					infos.SetActive (true);
				}
			}
			
			// A new reference means a full redraw. The same reference only refreshes, and
			// RefreshData redraws the same way.
			if (data != (GameClient.HeroInfoItem)obj)
			{
				// The handler must come off the old hero before data is replaced, or that hero's
				// notifications would still drive this cell.
				if (data != null && data.MyInfo != null && isAddRedPoint)
				{
					//移除对onChangeRedPoint注册的调用函数
					data.MyInfo.NotifyMark.OnChange -= IsRedPointShow;
					isAddRedPoint = false;
				}
				
				//如果是新数据，则设置，
				data = (GameClient.HeroInfoItem)obj;
				//隐藏红点显示
				redPoint.SetActive(false);
				SetItemData();
			}
			else
			{
				//如果是同一数据，则刷新
				RefreshData ();
			}
			
			// Runs after either branch, so a newly bound hero with MyInfo gets the handler exactly
			// once.
			if (data != null && data.MyInfo != null && !isAddRedPoint)
			{
				//对Hero对象RuneState加入调用函数
				data.MyInfo.NotifyMark.OnChange += IsRedPointShow;
				isAddRedPoint = true;
			}
		}

		public override void RefreshData ()
		{
			//重设数据
			SetItemData ();
		}

		void OnClick()
		{
			if (data == null)
			{
				return;
			}
			
			// Owned heroes open the Character menu with their real info and the board's current
			// race as the class filter.
			if (data.SoulStone.HasHighRatingHero)
			{
				//已经拿到
				UIInfo.ShowHeroInfo = data.MyInfo;
				UIInfo.ShowHeroClass = HeroListBoard.instance.RaceIndex;
				
				MenuRootController.instance.ShowMenu (MenuType.Character);
			}
			else if (data.CanBeUnlocked)
			{
				// The hero data is captured before the callback so the new-hero effect uses the
				// hero that was unlocked at click time.
				HeroData iData = data.heroData;
				// The confirmation text shows the gold cost and the name. The delegate runs on
				// confirm, and the null argument leaves cancel without a handler.
				DialogRootController.instance.ShowDialog (DialogType.Notice, "花费" + data.heroData.UnlockGoldCost + "金币召唤英雄：" + data.heroData.Name + "？",
									delegate{
										// Gold is checked again when the player confirms. If it is
										// short, this dialog closes and the gold tip opens.
										if (data.GetUnlockState() == HeroUnlockState.NoGold)
										{
											DialogRootController.instance.CloseDialog();
											UIInfo.ShowNoGoldTip("金币不足，是否使用炼金术？");
										}
										else
										{
											// On success the dialog closes, the board rebuilds its
											// list so this hero moves to the owned section, and
											// the new-hero effect plays.
											data.Unlock(ret => 
											            {
												if (ret)
												{
													DialogRootController.instance.CloseDialog();
													HeroListBoard.instance.UpdateListData();
													MainNGUIController.Instance.GetNewHero(iData);
												}
											});
										}
									}, 
									null, 2, "确 定", "取 消");
			}
			else
			{
				// For an unowned, locked hero, a preview info is built from the static data with
				// the card's rating applied, then shown in the Character menu.
				UIInfo.ShowHeroInfo = data.heroData.CreateHeroInfo ();
				UIInfo.ShowHeroInfo.Rating.SetRating (data.rating);
				UIInfo.ShowHeroClass = HeroListBoard.instance.RaceIndex;
				
				//显示英雄碎片是否足够
				MenuRootController.instance.ShowMenu (MenuType.Character);
			}
		}
		
		#region 私有函数
		
		/// <summary>
		/// 设置英雄数据
		/// 根据英雄的等级显示的不同效果
		/// 等级-1，使用碎片数表示
		/// 等级-2，已获取
		/// </summary>
		void SetItemData()
		{
			// Padding cells keep their hidden state and are not drawn.
			if (data == null)
			{
				return;
			}
			
			//头像
			icon.atlas = UIData.GetUIAtlas (data.heroData.Icon.Content.AtlasName);
			icon.spriteName = data.heroData.Icon.Content.SpriteName;
			
			//头框
			HeroIcon myIcon = null;
			if (data.MyInfo != null)
			{
				myIcon = data.MyInfo.GetIcon ();
			}
			
			// The frame sprite name is the frame prefix plus the rating number.
			frame.spriteName = UIData.HeroFrameName + data.rating;
			
			//英雄类型图标
			career.spriteName = UIData.HeroCareerIconName + data.heroData.Career.ID;
			
			//英雄名
			heroName.text = data.heroData.Name;
			
			//名字
			gameObject.name = data.heroData.ID.ToString ();
			// Unowned cards show soul-stone progress and a gray icon. Owned cards show level,
			// stars, battle power and rune slots.
			if (!data.SoulStone.HasHighRatingHero)
			{
				//未拥有
				if (data.rating > 1)
				{
					// Ratings above 1 add a two-digit suffix to the object name. For example, ID
					// 12 at rating 3 becomes "1203", which keeps names distinct when one hero
					// appears at several ratings.
					gameObject.name = data.heroData.ID.ToString () + string.Format ("{0:00}", data.rating);
				}
				
				//进度条
				chip.SetActive (true);
				has.SetActive (false);
				
				//数值
				if (!data.CanBeUnlocked)
				{
					// Shows current and required soul stones, for example "7/20". Once the hero
					// can be unlocked, the text says it can be summoned and the glow turns on.
					chipText.text = data.NowSoulStone + "/" + data.heroData.UnlockSoulStoneCost;
					goLight.SetActive (false);
				}
				else
				{
					chipText.text = "可召唤";
					goLight.SetActive (true);
				}
				
				//位置
				chipBar.value = data.NowSoulStone / (float)data.heroData.UnlockSoulStoneCost;
				
				//颜色
				icon.color = UIData.Gray;
			}
			else
			{
				//已拥有
				//英雄名
				heroName.text += myIcon.RatingSuffix;
				
				//颜色&碎片数
				icon.color = Color.white;
				chip.SetActive (false);
				has.SetActive (true);
				
				//等级
				level.text = data.MyInfo.Level.ToString ();
				
				//数星
				StarLayout ((int)data.MyInfo.Rank);
				
				//战斗力
				battlePower.text = data.MyInfo.BattlePoint.ToString ();

				//符文
				List<RuneStoneInfo> runestoneList = data.MyInfo.RuneStones;
				
				// Each rune slot i draws the same index in sprRuneStone, sprPlusSign and
				// sprBackground, so those arrays need at least as many entries as the hero has
				// rune stones.
				for (int i = 0; i < runestoneList.Count; i++)
				{
					switch (runestoneList[i].GetEquipState())
					{
					// An equipped rune shows its own icon on a visible background with no plus
					// sign.
					case RuneStoneEquipState.Equiped:
						sprRuneStone[i].atlas = UIData.GetUIAtlas (runestoneList[i].Data.Icon.Content.AtlasName);
						sprRuneStone[i].spriteName = runestoneList[i].Data.Icon.Content.SpriteName;
						
						sprRuneStone[i].color = Color.white;
						sprPlusSign[i].color = Color.clear;
						sprBackground[i].color = Color.white;
						break;
						
					case RuneStoneEquipState.NotHave:
						sprRuneStone[i].color = Color.clear;
						sprPlusSign[i].color = Color.clear;
						sprBackground[i].color = Color.white;
						break;
					// A green plus means this slot can have a rune equipped or fused now.
					case RuneStoneEquipState.CanBeFused:
					case RuneStoneEquipState.CanEquip:
						sprRuneStone[i].color = Color.clear;
						sprPlusSign[i].color = Color.green;
						sprBackground[i].color = Color.clear;
						break;
					// A grey plus means the slot needs a higher level first.
					case RuneStoneEquipState.RequireLevel:
					case RuneStoneEquipState.CanBeFusedRequireLevel:
						sprRuneStone[i].color = Color.clear;
						sprPlusSign[i].color = UIData.GreyForPlus;
						sprBackground[i].color = Color.clear;
						break;
					}
				}
			}
		}

		/// <summary>
		/// 星级布局
		/// </summary>
		/// <param name="_count">Count.</param>
		private void StarLayout(int _count)
		{
			// A rank above the number of star sprites leaves the stars as they were.
			if (_count > stars.Length)
			{
				return;
			}
			
			// The visible stars are centered around x = 0 with a spacing of 0.9 × star width. For
			// a count of 3, they sit at -0.9w, 0 and +0.9w.
			for (int i = 0; i < stars.Length; i++)
			{
				if (i < _count)
				{
					stars[i].gameObject.SetActive (true);
					//水平布局星星
					stars[i].transform.localPosition = new Vector3 ((i - (_count - 1f) / 2f) * (stars[i].width) * 0.9f,
					                                                stars[i].transform.localPosition.y,
					                                                stars[i].transform.localPosition.z);
				}
				else
				{
					stars[i].gameObject.SetActive (false);
				}
			}
		}
		#endregion
	}
}
