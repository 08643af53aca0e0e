/*
 * Holds the client-side state of the mine feature: static mine and map tables read from SQLite,
 * the player's own mine, the mine being viewed, the battle team used there, and daily attack and
 * occupy counters. Server requests go through WsClient as PackItems with module "Mine", and each
 * callback updates these shared fields before calling the caller's onDone. InitData fills the
 * lookup tables that GetPageIDs and AreaCount read, so it runs before InitInfo. InitInfo may chain
 * a GetTeam request and then SyncTeamInfo, which pushes SyncInfo when the server's battle point or
 * the owner's shown info differs from local data.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using XPlugin.Security;


namespace GameClient
{
	public class ModMine : ClientModule
	{
		/// <summary>
		/// Inclusive page bounds; the level lookups below return -1 for any page outside them.
		/// </summary>
		[NonSerialized]
		public int MinePageMin = 1;
		[NonSerialized]
		public int MinePageMax = 5;
		public NotifyMark NotifyMark = new NotifyMark();
		public MineInfo MyMine;
		public MineInfo CurrentMine;
		[NonSerialized]
		public TeamInfo Team;
		public Dictionary<int, MineData> MineDatas = new Dictionary<int, MineData>();
		public Dictionary<int, MineMapData> MineMapDatas = new Dictionary<int, MineMapData>();

		public SystemFunc GetFunc()
		{
			return Client.FuncMgr.GetFunc("Mine");
		}

		public int AreaCount
		{
			get { return MineMapDatas.Count; }
		}

		/// <summary>
		/// Daily limit from the VIP level minus the count already used; no clamping is applied.
		/// </summary>
		public int RemainAttackTimes
		{
			get { return DailyAttackTimes - MineAttackTimes; }
		}

		public int RemainOccupyTimes
		{
			get { return DailyOccupyTimes - MineOccupyTimes; }
		}

		public int DailyAttackTimes
		{
			get { return Client.Me.VIPLevel.Data.MineAttackTimes; }
		}

		public int DailyOccupyTimes
		{
			get { return Client.Me.VIPLevel.Data.MineOccupyTimes; }
		}

		public int MineAttackTimes
		{
			// Used counts live in the shared daily values; a missing key reads as 0.
			get { return Client.System.DailyValue["MineAttackTimes"].OptInt(0); }
			set { Client.System.DailyValue["MineAttackTimes"] = value; }
		}

		public int MineOccupyTimes
		{
			get { return Client.System.DailyValue["MineOccupyTimes"].OptInt(0); }
			set { Client.System.DailyValue["MineOccupyTimes"] = value; }
		}

		public void CheckNotify(Action<bool> onDone = null)
		{
		}

		/// <summary>
		/// Copies the given team into the existing Team through ApplyTo; a null argument is
		/// ignored.
		/// </summary>
		public void SetBattleTeam(TeamInfo team)
		{
			if (team != null)
			{
				team.ApplyTo(Team);
			}
		}

		public List<MineData> MineDataList
		{
			// Builds a new list on each read, so changing it does not alter MineDatas.
			get { return new List<MineData>(MineDatas.Values); }
		}

		/// <summary>
		/// Linear scan of every map entry; IDs come back in dictionary enumeration order.
		/// </summary>
		public List<int> GetPageIDs(int page0, int page1)
		{
			List<int> list = new List<int>();
			foreach (MineMapData data in MineMapDatas.Values)
			{
				if (page0 == data.Page0 && page1 == data.Page1)
				{
					list.Add(data.ID);
				}
			}

			return list;
		}

		public int GetRequireLevelMin(int minePage)
		{
			if (minePage < MinePageMin || minePage > MinePageMax)
			{
				return -1;
			}

			// The key is built from the page, e.g. page 3 reads "Mine.RequireLevelMin_3".
			return Client.System.GetMiscValue<int>("Mine.RequireLevelMin_" + minePage);
		}

		public int GetRequireLevelMax(int minePage)
		{
			if (minePage < MinePageMin || minePage > MinePageMax)
			{
				return -1;
			}

			return Client.System.GetMiscValue<int>("Mine.RequireLevelMax_" + minePage);
		}

		/// <summary>
		/// Returns the first page whose inclusive [min, max] range holds the level, e.g. with page
		/// 2 set to 20..39, level 25 gives 2; -1 when no page matches.
		/// </summary>
		public int GetRequireMinePage(int playerLevel)
		{
			int ret = -1;

			for (int i = MinePageMin; i <= MinePageMax; i++)
			{
				int min = GetRequireLevelMin(i);
				int max = GetRequireLevelMax(i);
				if (min != -1 && max != -1 && playerLevel >= min && playerLevel <= max)
				{
					ret = i;
					break;
				}
			}

			return ret;
		}

		public void InitInfo(int page0, int page1, Action<bool, List<MineInfo>> onDone = null)
		{
			// The only parameter is an array of the map IDs on the given page pair.
			PackItem initPack = new PackItem
							{ M = "Mine", A = "InitInfo",
							  P = new JArray
											{ new JArray(GetPageIDs(page0, page1))
											  },
							  CallBack = delegate(PackItem pack)
											{
												List<MineInfo> mineInfos = new List<MineInfo>();
												int tmpBattlePoint = 0;
												if (pack.Success)
												{
													// Msg[0] is an object whose entries each become a
													// MineInfo; Msg[1] is the player's own mine.
													foreach (JToken t in pack.Msg[0].AsObject())
													{
														MineInfo mine = new MineInfo();
														mine.InitInfo(t.AsObject());
														mineInfos.Add(mine);
													}

													JObject tmp = pack.Msg[1].AsObject();
													// A null ID means the player holds no mine;
													// otherwise the existing MyMine instance is reused,
													// so references held elsewhere see the update.
													if (tmp["ID"].GetInt() != null)
													{
														if (MyMine == null)
														{
															MyMine = new MineInfo();
														}

														MyMine.InitInfo(tmp);
													}
													else
													{
														MyMine = null;
													}

													// Msg[2] is the server's battle point; a missing
													// value becomes 0, which SyncTeamInfo treats as
													// needing a sync.
													tmpBattlePoint = pack.Msg[2].OptInt(0);

													// Asks for the team when none is cached or the own
													// mine has no owner; onDone is then delayed until
													// GetTeam returns, and the owner is built from
													// Client.Me.
													if (Team == null || (MyMine != null && MyMine.CurrentOwner == null))
													{
														WsClient.Ins.AddPack(new PackItem
																				{ M = "Mine", A = "GetTeam",
																				  CallBack = delegate(PackItem p)
																								{
																									if (p.Success)
																									{
																										Team = new TeamInfo();
																										Team.LoadHero(p.Msg[0].AsArray());
																										if (MyMine != null &&
																											MyMine.CurrentOwner == null)
																										{
																											MyMine.CurrentOwner = new MineEnemy();
																											MyMine.CurrentOwner.CopyInfo(Client.Me);
																											MyMine.CurrentOwner.Team = Team;
																										}

																										SyncTeamInfo(tmpBattlePoint);

																										if (onDone != null)
																										{
																											// pack.Success here is the outer request's result,
																											// which is true in this branch.
																											onDone(pack.Success, mineInfos);
																										}
																									}
																									else if (onDone != null)
																									{
																										// On GetTeam failure the caller gets false even
																										// though mineInfos was already parsed.
																										onDone(p.Success, mineInfos);
																									}
																								}
																				}, false);
													}
													else
													{
														SyncTeamInfo(tmpBattlePoint);

														if (onDone != null)
														{
															onDone(pack.Success, mineInfos);
														}
													}
												}
												else
												{
													if (onDone != null)
													{
														onDone(pack.Success, mineInfos);
													}
												}
											}
							};

			WsClient.Ins.AddPack(initPack, false);
		}

		/// <summary>
		/// Rebuilds the team from the current hero IDs so its battle point reflects current hero
		/// stats, then pushes it when the server value is 0, differs, or the owner's shown info is
		/// stale, e.g. server 1200 against local 1350 triggers a sync.
		/// </summary>
		void SyncTeamInfo(int battlePoint)
		{
			if (Team != null)
			{
				TeamInfo newTeam = new TeamInfo();
				newTeam.LoadHero(Team.GetIDList());

				bool info_changed = false;
				if (MyMine != null && MyMine.CurrentOwner != null)
				{
					info_changed = Client.Me.IsDiffInfo(MyMine.CurrentOwner);
					if (info_changed)
					{
						MyMine.CurrentOwner.CopyInfo(Client.Me);
					}
				}

				if (battlePoint == 0 || battlePoint != newTeam.TotalBattlePoint || info_changed)
				{
					// SyncInfo needs Team non-null, which the outer check guarantees; Team is then
					// updated in place.
					SyncInfo(newTeam);
					SetBattleTeam(newTeam);
				}
			}
		}

		/// <summary>
		/// Does nothing, and never calls onDone, when either the given team or Team is null.
		/// </summary>
		public void SyncInfo(TeamInfo team, Action<bool> onDone = null)
		{
			if (team != null && Team != null)
			{
				JArray comboSkillIDs = new JArray();
				// The combo array holds at most one skill ID and stays empty when the heroes form
				// no combo.
				ComboSkillInfo combo = Client.Me.GetComboSkill(team.Heros);
				if (combo != null)
				{
					comboSkillIDs.Add(combo.Data.ID);
				}
				WsClient.Ins.AddPack(new PackItem
										{ M = "Mine", A = "SyncInfo",
										  P = new JArray
														{ new JArray(team.GetIDList()),
														  comboSkillIDs,
														  team.TotalBattlePoint
														  },
										  OnDone = onDone
										  }, false);
			}
		}

		/// <summary>
		/// Sends the same payload as SyncInfo under action SetTeam; team is dereferenced at once,
		/// so it must not be null.
		/// </summary>
		public void SaveTeam(TeamInfo team, Action<bool> onDone = null)
		{
			JArray comboSkillIDs = new JArray();
			ComboSkillInfo combo = Client.Me.GetComboSkill(team.Heros);
			if (combo != null)
			{
				comboSkillIDs.Add(combo.Data.ID);
			}

			PackItem savePack = new PackItem
								{ M = "Mine", A = "SetTeam",
								  P = new JArray
												{ new JArray(team.GetIDList()),
												  comboSkillIDs,
												  team.TotalBattlePoint
												  },
								  OnDone = onDone,
								  CallBack = delegate(PackItem pack)
												{
													if (pack.Success)
													{
														// On success the saved team becomes the module's
														// Team and the own mine's defending team, and the
														// own mine becomes the viewed one.
														team.ApplyTo(this.Team);
														if (Client.Mine.MyMine != null && Client.Mine.MyMine.CurrentOwner != null)
														{
															Client.Mine.MyMine.CurrentOwner.Team = team;
															Client.Mine.CurrentMine = Client.Mine.MyMine;
														}
													}
												}};
			WsClient.Ins.AddPack(savePack, false);
		}

		public void GetLog(Action<bool, List<MineLog>> onDone = null)
		{
			PackItem logPack = new PackItem
							{ M = "Mine", A = "GetLog",
							  CallBack = delegate(PackItem pack)
											{
												if (pack.Success)
												{
													List<MineLog> logs = null;
													// logs stays null when Msg[0] is not an array;
													// otherwise it is sorted by MineLog's own ordering.
													if (pack.Success && pack.Msg[0].GetArray() != null)
													{
														logs = new List<MineLog>();
														foreach (JToken token in pack.Msg[0].AsArray())
														{
															logs.Add(new MineLog(token.AsObject()));
														}

														logs.Sort();
													}

													if (onDone != null)
													{
														onDone(pack.Success, logs);
													}
												}
												else if (onDone != null)
												{
													onDone(pack.Success, null);
												}
											}
							};

			WsClient.Ins.AddPack(logPack, false);
		}

		/// <summary>
		/// On success Msg holds, in order, the new mine coin total, last reward time, rob count and
		/// two further values passed to onDone; MyMine is dereferenced, so it must be set.
		/// </summary>
		public void GetOccupyReward(Action<bool, int, int, int> onDone = null)
		{
			PackItem rewardPack = new PackItem
							{ M = "Mine", A = "GetOccupyReward",
							  CallBack = delegate(PackItem pack)
											{
												int firstValue = 0;
												int robCount = 0;
												int secondValue = 0;
												if (pack.Success)
												{
													Client.Me.MineCoin.Amount = pack.Msg[0].AsInt();
													Client.Mine.MyMine.LastRewardTime = pack.Msg[1].AsLong();
													robCount = Client.Mine.MyMine.RobCount = pack.Msg[2].AsInt();
													firstValue = pack.Msg[3].AsInt();
													secondValue = pack.Msg[4].AsInt();
													// A mine whose end time has passed is dropped after
													// its reward is collected.
													if (Client.Mine.MyMine.EndTime < Client.System.NowTimeStamp)
													{
														Client.Mine.MyMine = null;
													}
												}

												if (onDone != null)
												{
													onDone(pack.Success, firstValue, robCount, secondValue);
												}
											}
							};

			WsClient.Ins.AddPack(rewardPack, false);
		}

		/// <summary>
		/// Tables are keyed by Level and ID; Dictionary.Add throws on a duplicate key, so this runs
		/// once per ResetData.
		/// </summary>
		public override void InitData(DbAccess db)
		{
			SqliteDataReader mineReader = db.ReadFullTable("Mine");

			while (mineReader.Read())
			{
				MineData data = new MineData(mineReader);
				MineDatas.Add(data.Level, data);
			}

			SqliteDataReader mineMapReader = db.ReadFullTable("MineMap");

			while (mineMapReader.Read())
			{
				MineMapData data = new MineMapData(mineMapReader);
				MineMapDatas.Add(data.ID, data);
			}
		}

		/// <summary>
		/// Clears the static tables, the cached team and the notify mark so InitData can refill
		/// them.
		/// </summary>
		public override void ResetData()
		{
			MineDatas.Clear();
			MineMapDatas.Clear();
			Team = null;
			NotifyMark.Reset();
		}
	}
}
