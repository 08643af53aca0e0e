/*
 * Models friend gifts. FriendGiftInfo is one gift, built from server JSON, that can be claimed or
 * deleted; FriendGiftLog is one entry of the gift history, turned into a message with bracketed
 * colour tags. A gift's Cost, derived from its item or artifact data, decides GetStatus, and Get
 * sends a claim request only when that status is CanGet. Each claim or delete goes through
 * WsClient as a Friend pack keyed by the friend's PlayerID and the gift ID. On success it removes
 * the gift from the friend's GiftDict and calls CheckNotify.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;
namespace GameClient
{
	public class FriendGiftInfo
	{
		public FriendInfo Friend;
		public int ID;
		public FriendGiftType Type;
		public long Time;
		/// <summary>
		/// Holds an ItemInfo or an ArtifactInfo depending on Type, or null for any other type. The
		/// ItemInfo and ArtifactInfo properties read it by casting, so the one that does not match
		/// returns null.
		/// </summary>
		protected object Item;
		/// <summary>
		/// Set only by a successful claim, and checked first by GetStatus.
		/// </summary>
		public bool IsGot;

		public FriendGiftInfo(FriendInfo friend, int id, JObject json)
		{
			this.Friend = friend;
			this.ID = id;
			this.Type = json["Type"].AsEnum<FriendGiftType>();
			this.Time = json["Time"].AsLong();
			var itemJson = json["Item"].AsObject();
			switch(this.Type)
			{
			case FriendGiftType.Item:
				this.Item = new ItemInfo(itemJson["ID"].AsInt(), itemJson["Amount"].AsInt());
				break;
			case FriendGiftType.Artifact:
				// Artifacts carry an Index, taken as 0 when absent; a successful claim replaces it
				// with the index the server returns.
				this.Item = new ArtifactInfo(itemJson, itemJson["Index"].OptInt(0));
				break;
			default:
				UnityEngine.Debug.LogError("Not supported GiftType: " + this.Type);
				break;
			}
		}

        public ItemInfo ItemInfo { get { return this.Item as ItemInfo; } }
        public ArtifactInfo ArtifactInfo { get { return this.Item as ArtifactInfo; } }
		/// <summary>
		/// Built anew on each read. For an item gift, the ItemInfo made from GiveCost is multiplied
		/// by the gift's amount, so a GiveCost of 5 on a gift of 3 costs 15. An artifact's cost is
		/// not scaled. Null means claiming costs nothing.
		/// </summary>
		public ItemInfo Cost
		{
			get
			{
				ItemInfo cost = null;
				switch(Type)
				{
				case FriendGiftType.Item:
					cost = ItemInfo.Data.GiveCost;
					if(cost != null)
					{
						cost = new ItemInfo(cost);
						cost.Amount = cost.Amount * ItemInfo.Amount;
					}
					break;
				case FriendGiftType.Artifact:
					cost = ArtifactInfo.Data.FindRewardData().GiveCost;
					if(cost != null)
					{
						cost = new ItemInfo(cost);
					}
					break;
				default: break;
				}
				return cost;
			}
		}
		public bool CanGet { get { return this.GetStatus() == FriendGiftGetStatus.CanGet; } }
		/// <summary>
		/// Checks in order: first whether the gift is already claimed, then whether the player
		/// holds less than the cost, naming gems or gold when the cost is one of them. A gift with
		/// no cost is claimable unless already got.
		/// </summary>
		public FriendGiftGetStatus GetStatus()
		{
			if(IsGot) return FriendGiftGetStatus.AlreadyGot;
			var cost = Cost;
			if(cost != null && cost.Data.NowAmount < cost.Amount)
			{
				if(cost.Data.ItemType == ItemType.Gem)
					return FriendGiftGetStatus.NoGem;
				if(cost.Data.ItemType == ItemType.Gold)
					return FriendGiftGetStatus.NoGold;
				return FriendGiftGetStatus.NoCurrency;
			}
			return FriendGiftGetStatus.CanGet;
		}
		public void Get(Action<bool> onDone = null)
		{
			switch(this.Type)
			{
			case FriendGiftType.Item:
				this.GetItem(onDone);
				break;
			case FriendGiftType.Artifact:
				this.GetArtifact(onDone);
				break;
			default: break;
			}
		}
		protected void GetItem(Action<bool> onDone = null)
		{
			// A gift that cannot be claimed reports false to onDone at once and sends nothing.
			if(!this.CanGet)
			{
				if(onDone != null) onDone(false);
				return;
			}
			WsClient.Ins.AddPack(new PackItem
			{
				M = "Friend", A = "GetItem",
				P = new JArray{this.Friend.PlayerID, this.ID},
				OnDone = onDone,
				CallBack = pack =>
				{
					if(pack.Success)
					{
						var cost = this.Cost;
						// Msg[0], when numeric, is the new amount of the cost item; Msg[1] lists
						// item amounts that are applied to the bag.
						if(cost != null && pack.Msg[0].IsNumber)
						{
							cost.Data.SetAmount(pack.Msg[0].AsInt());
						}
						Client.Bag.ApplyItemAmount(pack.Msg[1].AsArray());
						this.IsGot = true;
						this.Friend.GiftDict.Remove(this.ID);
						this.Friend.CheckNotify();
					}
				},
			});
		}
		protected void GetArtifact(Action<bool> onDone = null)
		{
			// Also fails at once if the gift is not an artifact, so the cast in the callback sees
			// an ArtifactInfo.
			if(this.Type != FriendGiftType.Artifact || !this.CanGet)
			{
				if(onDone != null) onDone(false);
				return;
			}
			WsClient.Ins.AddPack(new PackItem
			{
				M = "Friend", A = "GetArtifact",
				P = new JArray{this.Friend.PlayerID, this.ID},
				OnDone = onDone,
				CallBack = pack =>
				{
					if(pack.Success)
					{
						var cost = this.Cost;
						if(cost != null && pack.Msg[0].IsNumber)
						{
							cost.Data.SetAmount(pack.Msg[0].AsInt());
						}
						(this.Item as ArtifactInfo).Index = pack.Msg[1].AsInt();
						Client.Artifact.AddInfo(this.Item as ArtifactInfo);
						this.IsGot = true;
						this.Friend.GiftDict.Remove(this.ID);
						this.Friend.CheckNotify();
					}
				},
			});
		}
		public void DeleteGift(Action<bool> onDone = null)
		{
			// Deleting skips the cost check, so a gift that cannot be claimed can still be
			// deleted; only unsupported types fail at once.
			if(this.Type != FriendGiftType.Artifact && this.Type != FriendGiftType.Item)
			{
				if(onDone != null) onDone(false);
				return;
			}
			WsClient.Ins.AddPack(new PackItem
			{
				M = "Friend", A = "DeleteGift",
				P = new JArray{this.Friend.PlayerID, this.ID},
				OnDone = onDone,
				CallBack = pack =>
				{
					if(pack.Success)
					{
						this.Friend.GiftDict.Remove(this.ID);
						this.Friend.CheckNotify();
					}
				},
			});
		}
	}

	public class FriendGiftLog
	{
		public FriendGiftType Type;
		public long Time;
		public string PlayerID;
		public string Nickname;
		public FriendGiftLogType LogType;
		/// <summary>
		/// The gift's item JSON: read by ID and Amount for items, and by ID and Level for
		/// artifacts.
		/// </summary>
		protected JObject data;
		public FriendGiftLog(JObject json)
		{
			this.Type = json["Type"].AsEnum<FriendGiftType>();
			this.Time = json["Time"].AsLong();
			this.PlayerID = json["PlayerID"].AsString();
			this.Nickname = json["Nickname"].AsString();
			this.LogType = json["LogType"].AsEnum<FriendGiftLogType>();
			this.data = json["Item"].OptObject();
		}
		public string GetMsg()
		{
			var template = string.Empty;
			var ret = new System.Text.StringBuilder();
			// The first part names the other player by nickname with the player ID in brackets.
			// For an unknown LogType the template stays empty and nothing is appended.
			switch(this.LogType)
			{
			case FriendGiftLogType.Give:
				template = "赠送给[c][6B8E23]{0}({1})[/c]";
				break;
			case FriendGiftLogType.Get:
				template = "收取[c][6B8E23]{0}({1})[/c]赠送的 ";
				break;
			case FriendGiftLogType.IsGot:
				template = "[c][6B8E23]{0}({1})[/c]领取了你赠送的 ";
				break;
			default: break;
			}
			ret.AppendFormat(template, this.Nickname, this.PlayerID);
			// The second part names what was given: an amount and an item name, or one artifact
			// with its rating name, name and level.
			switch(Type)
			{
			case FriendGiftType.Item:
				template = "[c][FF8000]{0}[/c]个[c][1874CD]{1}[/c]";
				var itemData = Client.Item[this.data["ID"].AsInt()];
				ret.AppendFormat(template, this.data["Amount"].AsInt(), itemData.Name);
				break;
			case FriendGiftType.Artifact:
				template = "[c][FF8000]1[/c]个[c][1874CD]{0}级神器{1}(Lv{2})[/c]";
				var artifactData = Client.Artifact[this.data["ID"].AsInt()];
				ret.AppendFormat(template, artifactData.Rating.Name, artifactData.Name, this.data["Level"].AsInt());
				break;
			default: break;
			}
			return ret.ToString();
		}
	}
}
