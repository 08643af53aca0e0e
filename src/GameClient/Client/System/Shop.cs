/*
 * Client-side shop model. ShopInfo holds one shop's config and its current stock and polls itself
 * on the client timer, and ShopItemData is built from a database row. ShopItemInfo is one slot in
 * the stock the server returned. Stock is loaded by GetShopItem or RefreshShopItem, which rebuild
 * OnSaleItems from the server reply. Each ShopItemInfo keeps its list position as Index, and Buy
 * sends that position to the server. Update compares lastTime with the configured refresh hours to
 * light the notify mark and to refetch stock when a scheduled refresh has passed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using XPlugin.Data.Json;
using XPlugin.Data;
using XPlugin.Data.SQLite;
using XPlugin.Security;
using XPlugin.Security.AntiCheatValue;
using Mono.Data.Sqlite;
using UnityEngine;

namespace GameClient
{
	public class ShopInfo
	{
		public ShopData Data;
		public NotifyMark NotifyMark = new NotifyMark();

		public ShopInfo(ShopData data)
		{
			Data = data;
			// The callback is registered with the client timer here, so Update begins polling as
			// soon as the shop is created.
			Client.Timer.AddUpdateTimer(2f, Update);
		}

		public SystemFunc GetFunc()
		{
			return Client.Shop.GetFunc(Data.ShopType);
		}

		#region Refresh
		public int TodayManualRefresh
		{
			// The counter lives in the daily-value store under a per-shop key.
			get { return Client.System.DailyValue["Shop_" + Data.ID + "_ManualRefresh"].OptInt(); }
			set { Client.System.DailyValue["Shop_" + Data.ID + "_ManualRefresh"] = value; }
		}

		public int RefreshCost
		{
			// The cost doubles after every RefreshCost_b manual refreshes, using integer division.
			// For example, with RefreshCost_a=10, RefreshCost_b=3 and 7 refreshes today, 7/3=2 and
			// 2^2=4, so the cost is 40.
			get { return Data.RefreshCost_a * (int)Mathf.Pow(2, TodayManualRefresh / Data.RefreshCost_b); }
		}
		#endregion

		#region 物品信息
		public event Action OnAutoRefresh;
		/// <summary>
		/// Timestamp of the server's last stock refresh. A value of 0 means it has not been fetched
		/// yet, which IsAutoRefresh treats as a refresh that is due.
		/// </summary>
		protected long lastTime = 0L;
		public List<ShopItemInfo> OnSaleItems;

		public void GetLastRefreshTime(Action<bool> onDone = null)
		{
			WsClient.Ins.AddPack(new PackItem
			{
				M = "Shop",
				A = "GetLastRefreshTime",
				P = new JArray { Data.ID },
				OnDone = onDone,
				CallBack = pack =>
				{
					if (pack.Success)
					{
						lastTime = pack.Msg[0].AsLong();
						Update();
					}
				}
			});
		}

		public void GetShopItem(Action<bool, bool> onDone = null)
		{
			// The cached list is reused unless a scheduled refresh has passed since lastTime, and
			// in that case onDone reports "not new".
			if (OnSaleItems != null && !IsAutoRefresh())
			{
				onDone?.Invoke(true, false);
				return;
			}

			WsClient.Ins.AddPack(new PackItem
			{
				M = "Shop",
				A = "GetShopItem",
				P = new JArray { Data.ID },
				CallBack = pack =>
				{
					// lastTime is captured before the reply overwrites it. The second onDone flag
					// then tells the caller whether the server reported a different refresh time.
					long tempTime = lastTime;
					if (pack.Success)
					{
						OnSaleItems = new List<ShopItemInfo>();
						var items = pack.Msg[0].AsArray();
						for (int i = 0; i < items.Count; i++)
						{
							// Each entry is [shopItemID, soldOut, optional discount].
							var item = items[i].AsArray();
							var shopItemID = item[0].AsInt();
							var shopItem = new ShopItemInfo(this, shopItemID);
							shopItem.Index = i;
							shopItem.IsSoldOut = item[1].AsBool();
							if (item.Count >= 3)
							{
								shopItem.Discount = item[2].AsFloat();
							}
							OnSaleItems.Add(shopItem);
						}

						TodayManualRefresh = pack.Msg[1].AsInt();

						lastTime = pack.Msg[2].AsInt();
						Update();
					}
					onDone?.Invoke(pack.Success, tempTime != lastTime);
				}
			});
		}

		/// <summary>
		/// RefreshTime is read as ascending hours. With [0,12,18] at hour 20, no slot is later, so
		/// the result is 0+24=24, meaning midnight tomorrow.
		/// </summary>
		public int GetNextAutoRefreshTime()
		{
			int hour = Client.System.NowTime.Hour;
			foreach (var time in Data.RefreshTime)
			{
				if (time > hour) return time;
			}
			return Data.RefreshTime[0] + 24;
		}

		public ShopRefreshState GetRefreshState()
		{
			if (Data.RefreshCurrency.NowAmount < RefreshCost)
				return ShopRefreshState.NoCurrency;
			return ShopRefreshState.CanRefresh;
		}

		public bool CanRefresh { get { return GetRefreshState() == ShopRefreshState.CanRefresh; } }

		public void RefreshShopItem(Action<bool> onDone = null)
		{
			if (!CanRefresh)
			{
				onDone?.Invoke(false);
				return;
			}
			WsClient.Ins.AddPack(new PackItem
			{
				M = "Shop",
				A = "RefreshShopItem",
				P = new JArray { Data.ID },
				OnDone = onDone,
				CallBack = pack =>
				{
					if (pack.Success)
					{
						// This reply is laid out differently from GetShopItem: currency first,
						// then items, then the refresh count.
						Data.RefreshCurrency.SetAmount(pack.Msg[0].AsInt());
						OnSaleItems = new List<ShopItemInfo>();
						var items = pack.Msg[1].AsArray();
						for (int i = 0; i < items.Count; i++)
						{
							var item = items[i].AsArray();
							var shopItemID = item[0].AsInt();
							var shopItem = new ShopItemInfo(this, shopItemID);
							shopItem.Index = i;
							shopItem.IsSoldOut = item[1].AsBool();
							if (item.Count >= 3)
							{
								shopItem.Discount = item[2].AsFloat();
							}
							OnSaleItems.Add(shopItem);
						}

						TodayManualRefresh = pack.Msg[2].AsInt();

						Client.EventMgr.SendEvent(EventEnum.Shop_RefreshItem, Data.ID);
					}
				}
			});
		}
		#endregion

		void Update()
		{
			if(GetFunc().Unlocked)
			{
				bool isAutoRefresh = IsAutoRefresh();
				NotifyMark.ChangeNotify(isAutoRefresh);
				// send blocks a second fetch while one is pending. Fetching only happens when
				// someone listens to OnAutoRefresh, and the event fires only if the server's
				// refresh time changed.
				if (isAutoRefresh && OnAutoRefresh != null && !send)
				{
					send = true;
					GetShopItem((ret, newItem) =>
					{
						if (ret && newItem)
						{
							OnAutoRefresh?.Invoke();
						}
						send = false;
					});
				}
			}
			else
			{
				NotifyMark.ChangeNotify(false);
			}
		}

		bool IsAutoRefresh()
		{
			if (lastTime <= 0)
				return true;
			else
			{
				var nowTime = Client.System.NowTime;
				int hour = nowTime.Hour;
				// The loop scans from the latest slot down to find the most recent slot already
				// reached today. Stock fetched before that slot's timestamp is stale.
				for (int j = Data.RefreshTime.Count - 1; j >= 0; j--)
				{
					var time = Data.RefreshTime[j];
					if (hour >= time)
					{
						var refreshTime = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, Data.RefreshTime[j], 0, 0);
						return lastTime < refreshTime.ToTimeStamp();
					}
				}
				// If the hour is before every slot, the last slot of yesterday applies. For
				// example, with slots [6,18] at 03:00, the check is against 18:00 yesterday.
				if (Data.RefreshTime.Count > 0)
				{
					var refreshTime =
						new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, Data.RefreshTime[Data.RefreshTime.Count - 1], 0, 0);
					refreshTime = refreshTime.AddDays(-1);
					return lastTime < refreshTime.ToTimeStamp();
				}
			}
			// This is reached only with a positive lastTime and an empty RefreshTime, so such a
			// shop never auto-refreshes.
			return false;
		}

		bool send;
	}
	
	public class ShopItemData
	{
		public int ID;
		public ShopInfo Shop;

		public ItemData Item;
		public cint ItemAmount;

		public ItemData Currency;
		public cint CurrencyAmount;

		public ShopItemData(SqliteDataReader reader)
		{
			ID = (int)reader.GetValue("ID");
			// The Client.Shop indexer is used here, so shops must be loaded before their items.
			Shop = Client.Shop[(int)reader.GetValue("ShopID")];
			// When ItemID is null, Item and Currency stay null.
			if (reader.GetNullable<int>("ItemID") != null)
			{
				Item = Client.Item[(int)reader.GetValue("ItemID")];
				ItemAmount = (int)reader.GetValue("ItemAmount");
				Currency = Client.Item[(int)reader.GetValue("CurrencyID")];
				CurrencyAmount = (int)reader.GetValue("CurrencyAmount");
			}
		}
	}

	public class ShopItemInfo
	{
		public ShopInfo Shop;
		public ShopItemData Data;
		/// <summary>
		/// This is the position in the server's list, and Buy sends it to identify the slot. It
		/// stays -1 when an item is built directly from data.
		/// </summary>
		public int Index = -1;
		public bool IsSoldOut;
		public cfloat Discount;

		public ShopItemInfo(ShopInfo shop, int shopItemID)
			: this(shop, Client.Shop.GetShopItem(shopItemID))
		{
		}

		public ShopItemInfo(ShopInfo shop, ShopItemData data)
		{
			this.Shop = shop;
			this.Data = data;
		}

		public ShopItemBuyState GetBuyState()
		{
			if (IsSoldOut)
				return ShopItemBuyState.SoldOut;
			if (Data.Currency.NowAmount < Data.CurrencyAmount)
				return ShopItemBuyState.NoCurrency;
			return ShopItemBuyState.CanBuy;
		}

		public bool CanBuy
		{
			get { return GetBuyState() == ShopItemBuyState.CanBuy; }
		}

		public void Buy(Action<bool> onDone = null)
		{
			if (!CanBuy)
			{
				onDone?.Invoke(false);
				return;
			}

			WsClient.Ins.AddPack(new PackItem
			{
				M = "Shop",
				A = "Buy",
				P = new JArray { Shop.Data.ID, Index },
				OnDone = onDone,
				CallBack = pack =>
				{
					if (pack.Success)
					{
						Data.Currency.SetAmount(pack.Msg[0].AsInt());
						// The reply carries the new currency total and the bag changes. The slot
						// is then marked sold out locally, without a refetch.
						Client.Bag.ApplyItemAmount(pack.Msg[1].AsArray());

						IsSoldOut = true;

						Client.EventMgr.SendEvent(EventEnum.Shop_BuyItem, Shop.Data.ID, Data.ID);
					}
				}
			});
		}
	}
}
