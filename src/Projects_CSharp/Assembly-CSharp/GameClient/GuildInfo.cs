/*
 * Holds the client-side model of one guild and sends the guild's network actions. State comes from
 * a server JSON object through Init, and the member and request collections are filled from it.
 * Each action first runs ModGuild.CheckOperationState over pairs of failure states and arguments.
 * Any result other than Success goes straight to the optional onDone, and no request is sent.
 * Otherwise a PackItem is queued on WsClient.Ins, and its callback changes local state only when
 * the pack succeeds. It then reports Success or NetError. Several members read or write shared
 * client state such as Client.Me.Guild and Client.System.DailyValue rather than fields of this
 * instance.
 */
namespace GameClient
{
	using System;
	using System.Collections.Generic;
	using XPlugin.Extensions;
	using XPlugin.Data.Json;
	using XPlugin.Security.AntiCheatValue;
	using UnityEngine;

	public class GuildInfo
	{
		public string ID;
		public string Name;
		public string Notice;
		public GuildLevel Level;
		public cint Prestige;
		public CommonIcon Icon;
		public GuildJoinPolicy JoinPolicy;
		public cint RequireLevel;
		/// <summary>
		/// Kept equal to the Members count by AddMember, RemoveMember and Init when member data is
		/// present; otherwise it holds the server's reported count.
		/// </summary>
		public cint CurrentMembers;
		/// <summary>
		/// Keyed by GuildPlayer.PlayerID, so at most one entry exists per player.
		/// </summary>
		public Dictionary<string, GuildPlayer> Members;
		public List<GuildRequestJoin> RequsetList;
		public GuildAcrossFight GuildAcrossFight;
		public int Ranking;

		/// <summary>
		/// Set from the server's Apply flag in Init, and set to true after a join request that the
		/// guild did not accept immediately.
		/// </summary>
		public bool AlreadyRequestJoin;

		/// <summary>
		/// Builds an empty guild at level 1 with 0 experience and non-null collections, so callers
		/// can read Members and Icon without null checks.
		/// </summary>
		public GuildInfo()
		{
			this.Name = string.Empty;
			this.Notice = string.Empty;

			this.Icon = new CommonIcon();
			this.Members = new Dictionary<string, GuildPlayer>();
			this.RequsetList = new List<GuildRequestJoin>();
			this.GuildAcrossFight = new GuildAcrossFight();

			this.Level = new GuildLevel(1, 0);
		}
		/// <summary>
		/// Creates the collections before calling Init, because Init fills Members and assigns Icon
		/// parts rather than creating them.
		/// </summary>
		public GuildInfo(JObject json)
		{
			this.Name = string.Empty;
			this.Notice = string.Empty;

			this.Icon = new CommonIcon();
			this.Members = new Dictionary<string, GuildPlayer>();
			this.RequsetList = new List<GuildRequestJoin>();
			this.GuildAcrossFight = new GuildAcrossFight();

			this.Init(json);
		}

		/// <summary>
		/// Reads through LevelData, so it needs Client.Guild.Levels to contain an entry for the
		/// current level.
		/// </summary>
		public int MembersLimit
		{
			get
			{
				return (int)this.LevelData.MemberLimit;
			}
		}

		public GuildLevelData LevelData
		{
			get
			{
				return Client.Guild.Levels[(int)(LevelModel)this.Level];
			}
		}

		/// <summary>
		/// Returns -1 when no icon content is set; the setter replaces the content with the entry
		/// Client.Icon returns for the id.
		/// </summary>
		public int IconID
		{
			get
			{
				if (this.Icon.Content != null)
					return this.Icon.Content.ID;
				else
					return -1;
			}
			set
			{
				this.Icon.Content = Client.Icon[value];
			}
		}

		/// <summary>
		/// Follows the same -1 rule as IconID, but for the icon frame.
		/// </summary>
		public int FrameID
		{
			get
			{
				if (this.Icon.Frame != null)
					return this.Icon.Frame.ID;
				else
					return -1;
			}
			set
			{
				this.Icon.Frame = Client.Icon[value];
			}
		}

		/// <summary>
		/// Matches only by ID, so a separately loaded GuildInfo for the player's guild also counts
		/// as theirs.
		/// </summary>
		public bool IsMyGuild
		{
			get
			{
				return Client.Me.Guild != null && Client.Me.Guild.ID == this.ID;
			}
		}
		/// <summary>
		/// Returns null for other guilds, or when the player is missing from Members.
		/// </summary>
		public GuildPlayer MyPlayer
		{
			get
			{
				if (this.IsMyGuild)
					return this.GetMember(Client.Me.PlayerID);
				else
					return null;
			}
		}
		/// <summary>
		/// The setter does nothing when MyPlayer is null, and the getter reports GuildDuty.None in
		/// that case.
		/// </summary>
		public GuildDuty MyDuty
		{
			get
			{
				GuildPlayer mine = this.MyPlayer;
				if (mine != null)
					return mine.Duty;
				else
					return GuildDuty.None;
			}
			set
			{
				GuildPlayer mine = this.MyPlayer;
				if (mine != null)
					mine.Duty = value;
			}
		}

		/// <summary>
		/// Maps the member's duty to its display label, and returns an empty string for unknown
		/// players or any duty not listed.
		/// </summary>
		public string GetDutyName(string PlayerID)
		{
			string result = string.Empty;
			GuildPlayer player = this.GetMember(PlayerID);
			if (player != null)
			{
				switch (player.Duty)
				{
					case GuildDuty.Elder:
						result = "长老";
						break;
					case GuildDuty.Master:
						result = "帮主";
						break;
					case GuildDuty.Member:
						result = "帮众";
						break;
					case GuildDuty.TempMaster:
						result = "副帮主";
						break;
				}
			}
			return result;
		}

		/// <summary>
		/// Stored in the daily values under GuildDonateTime rather than on this instance, so every
		/// GuildInfo object shares the same count.
		/// </summary>
		public int TodayDonateTimes
		{
			get
			{
				return Client.System.DailyValue["GuildDonateTime"].OptInt();
			}
			set
			{
				Client.System.DailyValue["GuildDonateTime"] = (JToken)value;
			}
		}

		public int ApplyMasterCost
		{
			get
			{
				return Client.System.GetMiscValue<int>("Guild.ApplyMasterCost");
			}
		}

		/// <summary>
		/// Returns null when the id is absent, because TryGetValue leaves the out value at its
		/// default.
		/// </summary>
		public GuildPlayer GetMember(string playerID)
		{
			GuildPlayer result;
			this.Members.TryGetValue(playerID, out result);
			return result;
		}
		/// <summary>
		/// Returns the first member found whose duty is Master, or null if none is.
		/// </summary>
		public GuildPlayer GetMaster()
		{
			foreach (var item in Members.Values)
			{
				if (item.Duty == GuildDuty.Master)
					return item;
			}

			return null;
		}
		/// <summary>
		/// Replacing an existing entry leaves CurrentMembers unchanged, and only a new player
		/// raises it by one.
		/// </summary>
		public void AddMember(GuildPlayer player)
		{
			if (this.Members.ContainsKey(player.PlayerID))
			{
				this.Members[player.PlayerID] = player;
			}
			else
			{
				this.Members.Add(player.PlayerID, player);
				this.CurrentMembers++;
			}
		}
		/// <summary>
		/// The count drops only when the player was present, so removing an unknown id twice
		/// changes nothing.
		/// </summary>
		public void RemoveMember(string playerID)
		{
			if (this.Members.ContainsKey(playerID))
			{
				this.Members.Remove(playerID);
				this.CurrentMembers--;
			}
		}
		/// <summary>
		/// Returns a sorted copy, so sorting does not change Members. Larger duty enum values come
		/// first, and equal duties are ordered by higher level first. For example, duties 3 and 1
		/// put the member with 3 first. Equal duty and level compare as 0, so their relative order
		/// is not fixed.
		/// </summary>
		public List<GuildPlayer> GetMemberList()
		{
			List<GuildPlayer> result = new List<GuildPlayer>(this.Members.Values);
			result.Sort((lhs, rhs) =>
			{
				if (lhs == rhs)
					return 0;

				// 按职务
				if (lhs.Duty != rhs.Duty)
					return lhs.Duty < rhs.Duty ? 1 : -1;

				// 按等级
				if (lhs.Level.Level.Value != rhs.Level.Level.Value)
					return lhs.Level.Level.Value < rhs.Level.Level.Value ? 1 : -1;

				return 0;
			});
			return result;
		}

		/// <summary>
		/// Checks the three join preconditions first, passing the guild's RequireLevel and the
		/// guild itself as their arguments.
		/// </summary>
		public void RequestJoin(Action<GuildOperationState> onDone = null)
		{
			var state = ModGuild.CheckOperationState(
				GuildOperationState.AlreadyInGuild, null,
				GuildOperationState.RequireLevel, new object[] { this.RequireLevel.Value },
				GuildOperationState.AlreadyRequestJoin, new object[] { this });
			if (state != GuildOperationState.Success)
			{
				if (onDone != null)
					onDone(state);
				return;
			}
			WsClient.Ins.AddPack(new PackItem()
			{
				M = "Guild",
				A = "RequestJoinGuild",
				P = new JArray()
				{
					this.ID,
				},
				CallBack = pack =>
				{
					if (pack.Success)
					{
						// A true first message means the player joined at once. The guild then
						// becomes the player's guild, and guild boss and team campaign state are
						// refreshed. False means the request is waiting for approval.
						if (pack.Msg[0].AsBool())
						{
							Client.Me.Guild = this;
							Client.GuildBoss.GetState();
                            Client.Campaign.GetTeamCampaignProgress();
						}
						else
						{
							AlreadyRequestJoin = true;
						}
					}
					// Both outcomes of a successful pack report Success, so callers must check
					// AlreadyRequestJoin or Client.Me.Guild to tell them apart.
					if (onDone != null)
						onDone(pack.Success ? GuildOperationState.Success : GuildOperationState.NetError);
				}
			});
		}

		/// <summary>
		/// Daily flag shared through Client.System.DailyValue; GetDailyReward sets it after a
		/// successful claim.
		/// </summary>
		public bool TodayGetGuildReward
		{
			get
			{
				return Client.System.DailyValue["GetGuildReward"].OptBool();
			}
			set
			{
				Client.System.DailyValue["GetGuildReward"] = (JToken)value;
			}
		}
		/// <summary>
		/// Passes a null list on any failure; on success each element of the first message becomes
		/// one GuildLog.
		/// </summary>
		public void GetEventLog(Action<GuildOperationState, List<GuildLog>> onDone = null)
		{
			var state = ModGuild.CheckOperationState(
				GuildOperationState.NotMyGuild, new object[] { this });
			if (state != GuildOperationState.Success)
			{
				if (onDone != null)
					onDone(state, null);
				return;
			}
			WsClient.Ins.AddPack(new PackItem()
			{
				M = "Guild",
				A = "GetEventLog",
				CallBack = pack =>
				{
					List<GuildLog> result = null;

					if (pack.Success)
					{
						result = new List<GuildLog>();
						foreach (var item in pack.Msg[0].AsArray())
						{
							result.Add(new GuildLog(item.AsObject()));
						}
					}

					if (onDone != null)
						onDone(pack.Success ? GuildOperationState.Success : GuildOperationState.NetError, result);
				}
			});
		}
		/// <summary>
		/// 领取每日奖励
		/// </summary>
		/// <param name="onDone"></param>
		public void GetDailyReward(Action<GuildOperationState, List<RewardItemInfo>> onDone = null)
		{
			var state = ModGuild.CheckOperationState(
				GuildOperationState.NotMyGuild, new object[] { this },
				GuildOperationState.AlreadyGotReward, new object[] { this });
			if (state != GuildOperationState.Success)
			{
				if (onDone != null)
					onDone(state, null);
				return;
			}
			WsClient.Ins.AddPack(new PackItem()
			{
				M = "Guild",
				A = "GetDailyReward",
				CallBack = pack =>
				{
					List<RewardItemInfo> result = null;

					if (pack.Success)
					{
						// Marked as claimed before the reward list is built, so the flag is set
						// even if building the list fails later.
						this.TodayGetGuildReward = true;

						// 客户端加协议指定的道具
						result = new List<RewardItemInfo>();
						// The reward items come from the current level's DailyReward table. The
						// server array then updates the bag amounts for those items.
						foreach (var item in this.LevelData.DailyReward)
						{
							result.Add(new RewardItemInfo(item));
						}

						Client.Bag.ApplyItemAmount(pack.Msg[0].AsArray(), result);
					}

					if (onDone != null)
						onDone(pack.Success ? GuildOperationState.Success : GuildOperationState.NetError, result);
				}
			});
		}

		/// <summary>
		/// 离开公会。
		/// </summary>
		/// <param name="onDone"></param>
		public void Leave(Action<GuildOperationState> onDone = null)
		{
			// Members whose duty is TempMaster or higher are refused through the DutyTooHigh check
			// before any request is sent.
			var state = ModGuild.CheckOperationState(
				GuildOperationState.NotMyGuild, new object[] { this },
				GuildOperationState.NeedGuildInfo, new object[] { this },
				GuildOperationState.DutyTooHigh, new object[] { this, GuildDuty.TempMaster });
			if (state != GuildOperationState.Success)
			{
				if (onDone != null)
					onDone(state);
				return;
			}
			WsClient.Ins.AddPack(new PackItem()
			{
				M = "Guild",
				A = "LeaveGuild",
				CallBack = pack =>
				{
					if (pack.Success)
					{
						// Clearing the player's guild is the only local change; this object's
						// Members still lists the player.
						Client.Me.Guild = null;
					}
					if (onDone != null)
						onDone(pack.Success ? GuildOperationState.Success : GuildOperationState.NetError);
				}
			});
		}
		/// <summary>
		/// 获取最新的请求列表。
		/// </summary>
		/// <param name="onDone"></param>
		public void GetRequestJoinList(Action<GuildOperationState, List<GuildRequestJoin>> onDone = null)
		{
			// Needs at least Elder duty, and the same duty check guards ChangeNotice and
			// ChangeSetting.
			var state = ModGuild.CheckOperationState(
				GuildOperationState.NotMyGuild, new object[] { this },
				GuildOperationState.NeedGuildInfo, new object[] { this },
				GuildOperationState.RequireHigherDuty, new object[] { this, GuildDuty.Elder });
			if (state != GuildOperationState.Success)
			{
				if (onDone != null)
					onDone(state, null);
				return;
			}
			WsClient.Ins.AddPack(new PackItem()
			{
				M = "Guild",
				A = "GetRequestJoinList",
				CallBack = pack =>
				{
					// Cleared before checking success, so a failed request leaves RequsetList
					// empty. The same list instance is handed to onDone in every case.
					RequsetList.Clear();

					if (pack.Success)
					{
						foreach (var item in pack.Msg[0].AsArray())
						{
							var requestJoin = new GuildRequestJoin();
							requestJoin.TargetGuild = this;
							requestJoin.InitInfo(item.AsObject());
							RequsetList.Add(requestJoin);
						}

						// The new-request marker is updated only on success, and shows whether any
						// requests remain.
						Client.Guild.NewRequestMark.ChangeNotify(RequsetList.Count > 0);
					}

					if (onDone != null)
						onDone(pack.Success ? GuildOperationState.Success : GuildOperationState.NetError, RequsetList);
				}
			});
		}
		/// <summary>
		/// 修改公告。
		/// </summary>
		/// <param name="notice"></param>
		/// <param name="onDone"></param>
		public void ChangeNotice(string notice, Action<GuildOperationState> onDone = null)
		{
			var _notice = notice;
			var state = ModGuild.CheckOperationState(
				GuildOperationState.NotMyGuild, new object[] { this },
				GuildOperationState.NeedGuildInfo, new object[] { this },
				GuildOperationState.RequireHigherDuty, new object[] { this, GuildDuty.Elder });
			if (state != GuildOperationState.Success)
			{
				if (onDone != null)
					onDone(state);
				return;
			}
			WsClient.Ins.AddPack(new PackItem()
			{
				M = "Guild",
				A = "ChangeNotice",
				P = new JArray()
				{
					_notice,
				},
				CallBack = pack =>
				{
					if (pack.Success)
					{
						// The notice is applied locally only after the server confirms the change.
						this.Notice = _notice;
					}
					if (onDone != null)
						onDone(pack.Success ? GuildOperationState.Success : GuildOperationState.NetError);
				}
			});
		}
		/// <summary>
		/// 修改设置。
		/// </summary>
		/// <param name="iconID"></param>
		/// <param name="joinPolicy"></param>
		/// <param name="requireLevel"></param>
		/// <param name="onDone"></param>
		public void ChangeSetting(int iconID, GuildJoinPolicy joinPolicy, int requireLevel, Action<GuildOperationState> onDone = null)
		{
			var _iconID = iconID;
			var _joinPolicy = joinPolicy;
			var _requireLevel = requireLevel;
			var state = ModGuild.CheckOperationState(
				GuildOperationState.NotMyGuild, new object[] { this },
				GuildOperationState.NeedGuildInfo, new object[] { this },
				GuildOperationState.RequireHigherDuty, new object[] { this, GuildDuty.Elder });
			if (state != GuildOperationState.Success)
			{
				if (onDone != null)
					onDone(state);
				return;
			}
			WsClient.Ins.AddPack(new PackItem()
			{
				M = "Guild",
				A = "ChangeSetting",
				P = new JArray()
				{
					_iconID,
					(int)_joinPolicy,
					_requireLevel,
				},
				CallBack = pack =>
				{
					if (pack.Success)
					{
						// Goes through the IconID setter, which looks up the icon again and leaves
						// the frame as it was.
						this.IconID = _iconID;
						this.JoinPolicy = _joinPolicy;
						// All three settings are written together, and only once the server
						// accepts them.
						this.RequireLevel = (cint)_requireLevel;
					}
					if (onDone != null)
						onDone(pack.Success ? GuildOperationState.Success : GuildOperationState.NetError);
				}
			});
		}
		/// <summary>
		/// 检查是否可以解散当前的公会。
		/// </summary>
		/// <returns></returns>
		public GuildOperationState GetDismissState()
		{
			// The check runs alone so callers can ask whether dismissal is allowed before calling
			// Dismiss. Dismissal needs Master duty, and HasOtherMember is checked with the guild
			// as its argument.
			return ModGuild.CheckOperationState(
				GuildOperationState.NotMyGuild, new object[] { this },
				GuildOperationState.NeedGuildInfo, new object[] { this },
				GuildOperationState.RequireHigherDuty, new object[] { this, GuildDuty.Master },
				GuildOperationState.HasOtherMember, new object[] { this });
		}
		/// <summary>
		/// 解散公会
		/// </summary>
		/// <param name="onDone"></param>
		public void Dismiss(Action<GuildOperationState> onDone = null)
		{
			// Uses the same check that GetDismissState exposes, so the UI and the action agree on
			// whether dismissal is allowed.
			var state = GetDismissState();
			if (state != GuildOperationState.Success)
			{
				if (onDone != null)
					onDone(state);
				return;
			}
			WsClient.Ins.AddPack(new PackItem()
			{
				M = "Guild",
				A = "DismissGuild",
				CallBack = pack =>
				{
					if (pack.Success)
					{
						Client.Me.Guild = null;
					}
					if (onDone != null)
						onDone(pack.Success ? GuildOperationState.Success : GuildOperationState.NetError);
				}
			});
		}
		/// <summary>
		/// 帮贡功能
		/// </summary>
		public  void Donate(int Index, GuildDonate data, Action<GuildOperationState, List<RewardItemInfo>> onDone)
		{
			// Checks only membership and guild info, with no duty requirement. onDone has no
			// default, but it is still checked for null on each path.
			var state = ModGuild.CheckOperationState(
				GuildOperationState.NotMyGuild, new object[] { this },
				GuildOperationState.NeedGuildInfo, new object[] { this });
			if (state != GuildOperationState.Success)
			{
				if (onDone != null)
					onDone(state, null);
				return;
			}
			WsClient.Ins.AddPack(new PackItem()
			{
				M = "Guild",
				A = "GuildDonate",
				P = new JArray()
				{
					Index
				},
				CallBack = pack =>
				{
					// The reply is read by position: the first message is today's donation count,
					// the second the remaining amount of the cost item, and the third the item
					// amounts for the bag.
					List<RewardItemInfo> result = null;

					if (pack.Success)
					{
						// 客户端加协议指定的道具
						result = new List<RewardItemInfo>();
						// 更新今天捐赠次数
						this.TodayDonateTimes = pack.Msg[0].AsInt();
						// 设置消化道具数量
						data.cost.Data.SetAmount(pack.Msg[1].AsInt());
						// 设置捐赠物品
						foreach (var item in data.items)
						{
							var reward = new RewardItemInfo(item);
							result.Add(reward);
						}

						Client.Bag.ApplyItemAmount(pack.Msg[2].AsArray(), result);

						// 派发帮贡之后操作
						Client.EventMgr.SendEvent(EventEnum.Guild_Donate, new System.Object[1] { Index });
					}

					if (onDone != null)
						onDone(pack.Success ? GuildOperationState.Success : GuildOperationState.NetError, result);
				}
			});
		}
		/// <summary>
		/// 挑战帮主的状态
		/// </summary>
		public GuildOperationState ApplyMasterState
		{
			// Checks Client.Me.Guild instead of this instance, so the result is the same whichever
			// GuildInfo it is read from. The gem check uses ApplyMasterCost.
			get
			{
				return ModGuild.CheckOperationState(
				GuildOperationState.NotMyGuild, new object[] { Client.Me.Guild },
				GuildOperationState.NeedGuildInfo, new object[] { Client.Me.Guild },
				GuildOperationState.AlreadyMaster, new object[] { Client.Me.Guild },
				GuildOperationState.MasterIsActive, new object[] { Client.Me.Guild },
				GuildOperationState.NoGem, new object[] { this.ApplyMasterCost });

			}
		}
		/// <summary>
		/// Refuses the request when ApplyMasterState is not Success, and passes that state to
		/// onDone.
		/// </summary>
		public void ApplytoMaster(Action<GuildOperationState> onDone = null)
		{
			var state = ApplyMasterState;
			if (state != GuildOperationState.Success)
			{
				if (onDone != null)
					onDone(state);
				return;
			}
			WsClient.Ins.AddPack(new PackItem()
			{
				M = "Guild",
				A = "GuildApplyMaster",
				CallBack = pack =>
				{
					if (pack.Success)
					{
						// After the gem balance is set from the reply, onDone is passed to
						// GetMyGuildInfo. Success is reported only after that refresh, so this
						// callback does not call onDone itself on success.
						Client.Me.Gem.SetAmount(pack.Msg[0].AsInt());
						// 强制刷新帮会信息
						Client.Guild.GetMyGuildInfo(onDone);
					}
					else
					{
						// A failed pack reports NetError here, and no guild refresh is made.
						if (onDone != null)
							onDone(GuildOperationState.NetError);
					}
				}
			});
		}

		/// <summary>
		/// Virtual, and called by the JSON constructor, so an override runs before any
		/// derived-class constructor body.
		/// </summary>
		public virtual void Init(JObject json)
		{
			// ID is read with AsString and the other fields with Opt readers that take defaults.
			// Level defaults to 1, and JoinPolicy defaults to RefuceAll.
			this.ID = json["ID"].AsString();
			this.Name = json["Name"].OptString();
			this.Notice = json["Notice"].OptString();
			this.Level = new GuildLevel(json["Level"].OptInt(1), json["Exp"].OptInt());
			this.Prestige = (cint)json["Prestige"].OptInt();
			var iconID = json["IconID"].GetInt();
			// The icon, and then the frame from the DefaultFrame setting, are set only when IconID
			// is present. Otherwise the existing Icon is kept.
			if (iconID.HasValue)
			{
				this.IconID = iconID.Value;
				this.FrameID = Client.System.GetMiscValue<int>("DefaultFrame");
			}
			this.JoinPolicy = json["JoinPolicy"].OptEnum<GuildJoinPolicy>(GuildJoinPolicy.RefuceAll);
			this.RequireLevel = (cint)json["RequireLevel"].OptInt();
			this.CurrentMembers = (cint)json["CurrentMembers"].OptInt();
			this.AlreadyRequestJoin = json["Apply"].OptBool();
			// Members is rebuilt only when the JSON has a Members object. Without one, existing
			// members stay, and CurrentMembers keeps the server count read above.
			var members = json["Members"].GetObject();
			if (members != null)
			{
				this.Members.Clear();
				foreach (var item in members)
				{
					var player = new GuildPlayer();
					player.InitInfo(item.AsObject());
					player.Guild = this;
					// Entries need distinct PlayerIDs, because Dictionary.Add throws on a repeated
					// key.
					this.Members.Add(player.PlayerID, player);
				}
				// The server's CurrentMembers is overwritten with the count actually loaded, for
				// example 5 when five entries are parsed.
				this.CurrentMembers = (cint)this.Members.Count;
			}
			this.Ranking = json["Ranking"].OptInt();
		}
	}
}
