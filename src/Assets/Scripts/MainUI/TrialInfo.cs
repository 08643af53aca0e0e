/*
 * Wraps a trial chapter map: it decides whether the player may enter or sweep, and exchanges
 * queued packs with the server under the "Trial" module. StartGame asks the server to start, then
 * fills the shared Client.Game state and calls InitDrop and InitSanta before loading the scene.
 * GameWin reports a played clear and applies the returned stamina, levels, gold and items. Sweep
 * simulates every run locally, sums the kill rewards, then sends the totals and applies the reply.
 * ClearRank keeps the best rank, and levelData holds a per-run level copy that CloseGame discards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Data.Json;
using XPlugin.Security;

namespace GameClient
{

	public class TrialInfo : MapInfo
	{

		/// <summary>
		/// Set by InitSanta to a LevelData built from Data.LevelData and cleared by CloseGame;
		/// while it is null, LevelData falls back to the base data.
		/// </summary>
		protected LevelData levelData;

		/// <summary>
		/// Best rank recorded: GameWin only raises it, sweeping needs at least 3, and Init or Reset
		/// overwrite it.
		/// </summary>
		public int ClearRank = 0;

		public TrialInfo(TrialData data) : base(data) { }

		public TrialData Data
		{
			get { return _data as TrialData; }
		}

		public override LevelData LevelData
		{
			get { return levelData != null ? levelData : base.LevelData; }
		}

		public TeamInfo Team
		{
			get
			{
				return Client.Trial.GetTeam(Data.Chapter.ID);
			}
		}

		/// <summary>
		/// When the team matches the current one, onDone(true) is called with no network call;
		/// otherwise the chapter ID and hero IDs are sent, and the stored Team is updated only
		/// after the server accepts.
		/// </summary>
		public void SaveTeam(TeamInfo team, Action<bool> onDone = null)
		{
			if (Team.IsSame(team))
			{
				if (onDone != null)
				{
					onDone(true);
				}
				return;
			}

			var pack = new PackItem
			{
				M = "Trial",
				A = "SetTeam",
				P = new JArray { Data.Chapter.ID, new JArray(team.GetIDList()) },
				OnDone = onDone,
				CallBack = delegate(PackItem obj)
				{
					if (obj.Success)
					{
						team.ApplyTo(Team);
					}
				}
			};
			WsClient.Ins.AddPack(pack);
		}

		public int TodayPlayedTimes
		{
			get { return Data.Chapter.TodayPlayedTimes; }
			set { Data.Chapter.TodayPlayedTimes = value; }
		}

		public int RemainPlayTimes
		{
			get { return Data.Chapter.RemainPlayTimes; }
		}

		public bool Unlocked
		{
			get
			{
				return Client.Me.Level >= Data.EnterLevel;
			}
		}

		/// <summary>
		/// Unless the chapter accepts Any, a hero is kept only if its HeroType contains every flag
		/// of the chapter's type: chapter 0b0110 passes hero 0b0111 but rejects hero 0b0100.
		/// </summary>
		public List<HeroInfo> GetAvailableHeros()
		{
			var ret = Client.Me.GetMyHeros();
			if (Data.Chapter.HeroType != HeroType.Any)
			{
				ret = ret.FindAll(delegate(HeroInfo el) { return (el.Data.HeroType & Data.Chapter.HeroType) == Data.Chapter.HeroType; });
			}
			return ret;
		}

		/// <summary>
		/// Checks run in order and the first failure wins, so a locked trial reports Locked even
		/// without stamina; only exactly zero remaining plays counts as Limited here.
		/// </summary>
		public CampaignEnterState GetEnterState()
		{
			if (!Unlocked) { return CampaignEnterState.Locked; }
			if (Data.Chapter != null)
			{
				if (Client.Me.Level < Data.EnterLevel) { return CampaignEnterState.RequireLevel; }
			}
			if (Data.Chapter.RemainPlayTimes == 0) { return CampaignEnterState.Limited; }
			if (Client.Me.Stamina.NowValue < Data.Chapter.EnterStamina) { return CampaignEnterState.NeedStamina; }
			if (!Data.Chapter.TodayCanEnter) { return CampaignEnterState.NotToday; }
			return CampaignEnterState.CanEnter;
		}

		public bool CanEnter
		{
			get { return GetEnterState() == CampaignEnterState.CanEnter; }
		}

		public override void StartGame(Action<bool> onDone = null)
		{
			// Reports failure through onDone(false) without contacting the server.
			if (!CanEnter)
			{
				if (onDone != null)
					onDone(false);
				return;
			}
			var pack = new PackItem
			{
				M = "Trial",
				A = "Start",
				P = new JArray { Data.MapID },
				OnDone = onDone,
				CallBack = delegate(PackItem obj)
				{
					if (obj.Success)
					{
						// Enemies are set up first, then the local stamina is overwritten with the
						// two values the server returns.
						InitEnemy();

						Client.Me.Stamina.SetValue(obj.Msg[0].AsInt(), obj.Msg[1].AsLong());

						// Registers this map, Trial mode, offline play and the chapter team on the
						// shared game state before the start event is raised with the sweep flag
						// false.
						Client.Game.MapInfo = this;
						Client.Game.Mode = GameMode.Trial;
						Client.Game.IsOnline = false;
						Client.Game.GameInfo.Team = Team;
						Client.EventMgr.SendEvent(EventEnum.Game_Trial_Start,
						                          Data.MapID,
						                          false);

						InitDrop();
						InitSanta();

						Client.Game.StartGame(Data.SceneName);
					}
				}
			};
			WsClient.Ins.AddPack(pack);
		}

		/// <summary>
		/// Passes with SantaRate percent chance, since Range(1, 101) yields 1 to 100: a rate of 30
		/// passes for 30 values. The Santa copies the rank, rating and level of a random existing
		/// enemy.
		/// </summary>
		void InitSanta()
		{
			if (Data.Chapter.Santa != null && UnityEngine.Random.Range(1, 101) <= Data.Chapter.SantaRate)
			{
				levelData = new LevelData(Data.LevelData);

				// Once levelData is set, the LevelData property returns the copy, so the lookups
				// below and the run itself read it.
				Data.LevelData.Release();

				var group = this.LevelData.EnemyGroups[UnityEngine.Random.Range(0, this.LevelData.EnemyGroups.Length)];
				var match = group.Enemys[UnityEngine.Random.Range(0, group.Enemys.Length)];

				var santa = Data.Chapter.Santa;

				var reward = new GameReward();
				foreach (var r in santa.Rewards)
				{
					// Amount grows with the matched enemy level: Amount_a 5 and Amount_b 2 at
					// level 10 give 25; non-gold items are added once per unit.
					var amount = r.Amount_a + r.Amount_b * match.Level;
					if (r.Item.ItemType == ItemType.Gold)
					{
						reward.GoldReward += amount;
					}
					else
					{
						for (int i = 0; i < amount; i++)
						{
							reward.DroppedItems.Add(r.Item);
						}
					}
				}

				var item = new EnemyDef
				{
					ID = santa.ID,
					Rank = match.Rank,
					Rating = match.Rating,
					Level = match.Level,
					HeroInfo = new HeroInfo(santa.ID, match.Rank, match.Rating, match.Level, 0),
					Rewards = reward
				};

				// The target group is drawn independently of the group used for matching, and its
				// array is rebuilt with one more element.
				var index = UnityEngine.Random.Range(0, this.LevelData.EnemyGroups.Length);
				var list = new List<EnemyDef>(this.LevelData.EnemyGroups[index].Enemys);
				list.Add(item);
				this.LevelData.EnemyGroups[index].Enemys = list.ToArray();
			}
		}

		public override void GameWin(Action<bool> onDone = null)
		{
			// The dropped list is taken before sending so the reply's item amounts can be matched
			// against the same list.
			var rewardItemList = Client.Game.GameInfo.Reward.GetDroppedItemsList();
			var pack = new PackItem
			{
				M = "Trial",
				A = "GameWin",
				P = new JArray
				{
					Data.MapID,
					Client.Game.GameInfo.ClearRank,
					Client.Game.GameInfo.Reward.GoldReward.Value,
					RewardItemInfo.EncodeListParam(rewardItemList)
				},

				CallBack = delegate(PackItem obj)
				{
					if (obj.Success)
					{
						// Deducts five sixths of the entry cost, floored: cost 12 gives 10, cost 7
						// gives 5; the server's stamina values then overwrite it.
						Client.Me.Stamina.ChangeValue(-Mathf.FloorToInt((float)(Data.Chapter.EnterStamina * 5f / 6f)));
						Client.Me.BeforeAddExp();
						Client.Me.Stamina.SetValue(obj.Msg[0].AsInt(), obj.Msg[1].AsLong());
						Client.Me.Level.SetValue(obj.Msg[2].AsInt(), obj.Msg[3].AsInt());

						// Msg[4] holds one [level, levelupexp] pair per team slot, indexed like
						// Team.Heros; empty slots are skipped but still use their index.
						var heroLevel = obj.Msg[4].AsArray();
						for (int i = 0;
						     i < Client.Game.GameInfo.Team.Heros.Count;
						     i++)
						{
							var h = Client.Game.GameInfo.Team.Heros[i];
							if (h != null)
							{
								h.Level.SetValue( // level, levelupexp
										heroLevel[i][0].AsInt(), heroLevel[i][1].AsInt());
							}
						}

						Client.Me.Gold.SetAmount(obj.Msg[5].AsInt());
						Client.Bag.ApplyItemAmount(obj.Msg[6].AsArray(), rewardItemList);

						// The old rank goes into the win event; ClearRank keeps the larger of
						// stored and current rank, so a rank 2 replay after rank 3 stays 3.
						var old = ClearRank;
						ClearRank = ClearRank > Client.Game.GameInfo.ClearRank ?
						                ClearRank : Client.Game.GameInfo.ClearRank;
						
						Data.Chapter.TodayPlayedTimes = obj.Msg[7].AsInt();

						Client.EventMgr.SendEvent(EventEnum.Game_Trial_Win,
						                          Data.MapID,
						                          old,
						                          ClearRank,
						                          false,
						                          false);
					}

					if (onDone != null)
					{
						onDone(obj.Success);
					}

					// Runs after onDone on both success and failure, closing the BeforeAddExp
					// bracket.
					Client.Me.AfterAddExp();
				}
			};
			WsClient.Ins.AddPack(pack);
		}

		/// <summary>
		/// Raises the fail event and reports success locally, with no server call.
		/// </summary>
		public override void GameFail(Action<bool> onDone = null)
		{
			Client.EventMgr.SendEvent(EventEnum.Game_Trial_Fail, Data.MapID);
			if (onDone != null)
				onDone(true);
		}

		public override void CloseGame()
		{
			// Discarding the Santa copy makes the next run start from the base level data.
			levelData = null;
			base.CloseGame();
		}

		public SystemFunc GetGemSweepFunc()
		{
			return Client.FuncMgr.GetFunc("Campaign.GemSweep");
		}

		public SystemFunc GetMultiSweepFunc()
		{
			return Client.FuncMgr.GetFunc("Campaign.MultiSweep");
		}

		public int SweepGemCost
		{
			get { return Client.System.GetMiscValue<int>("Campaign.GemSweepCost"); }
		}

		/// <summary>
		/// The check order picks which reason is shown. A count of zero or less is Limited, and the
		/// play limit applies only when PlayLimit is positive. Costs scale with count: 3 sweeps at
		/// 6 stamina need 18, and gem sweeps need SweepGemCost times count.
		/// </summary>
		public CampaignEnterState GetSweepState(int count = 1, bool useGem = false)
		{
			if (!Unlocked) { return CampaignEnterState.Locked; }
			if (Client.Me.Level < Data.EnterLevel) { return CampaignEnterState.RequireLevel; }
			if (count <= 0 || (Data.Chapter.PlayLimit > 0 && RemainPlayTimes < count))
			{
				return CampaignEnterState.Limited;
			}

			if (ClearRank < 3) { return CampaignEnterState.RequireThreeStar; }
			if (Client.Me.Stamina.NowValue < Data.Chapter.EnterStamina * count) { return CampaignEnterState.NeedStamina; }

			if (!useGem)
			{
				if (Client.Me.SweepTicket == null ||
				    Client.Me.SweepTicket.Amount < count)
				{
					return CampaignEnterState.NoSweepTicket;
				}
			}

			if (useGem && Client.Me.Gem.Amount < SweepGemCost * count) { return CampaignEnterState.NoGem; }
			return CampaignEnterState.CanEnter;
		}

		public bool CanSweep(int count = 1, bool useGem = false)
		{
			return GetSweepState(count, useGem) == CampaignEnterState.CanEnter;
		}

		/// <summary>
		/// Unlike StartGame, runs are simulated on the client and stamina is deducted before the
		/// server replies.
		/// </summary>
		public void Sweep(int count = 1, bool useGem = false, Action<bool, SweepResult> onDone = null)
		{
			if (!CanSweep(count, useGem))
			{
				if (onDone != null)
				{
					onDone(false, null);
				}
				return;
			}

			InitEnemy();

			var results = new SweepResult();

			Client.Me.Stamina.ChangeValue(-Data.Chapter.EnterStamina * count);

			results.MeOldExp = Client.Me.Level.DumpState();
			// Fixed sweep rewards are multiplied once by count and kept apart from kill rewards:
			// amount 2 over 3 sweeps gives 6.
			foreach (var i in Data.SweepReward)
			{
				var ri = new RewardItemInfo(i);
				ri.Amount *= count;
				results.Extra.Add(ri);
			}

			// Each simulated run raises start and win events with the sweep flag true, redraws
			// drops through InitDrop, and sums OnKillEnemy over every enemy in every group plus
			// the map's player exp.
			for (int i = 0; i < count; i++)
			{
				Client.EventMgr.SendEvent(EventEnum.Game_Trial_Start,
				                          Data.MapID,
				                          true);

				InitDrop();
				var reward = new GameReward();
				reward.PlayerExp = Data.RewardPlayerExp;
				foreach (var group in LevelData.EnemyGroups)
				{
					foreach (var enemy in group.Enemys)
					{
						reward.Add(OnKillEnemy(enemy));
					}
				}

				results.Rewards.Add(reward);

				Client.EventMgr.SendEvent(EventEnum.Game_Trial_Win,
				                          Data.MapID, ClearRank, ClearRank, true, useGem);
			}
			
			this.LevelData.Release();

			var total = results.GetTotalReward();
			var droppedList = total.GetDroppedItemsList();
			// Merges the dropped items with the fixed rewards so the bag update covers everything
			// granted, while the pack sends only the dropped items.
			var totalList = new List<RewardItemInfo>(droppedList);
			totalList.AddRange(results.Extra);

			var pack = new PackItem
			{
				M = "Trial",
				A = useGem ? "GemSweep" : "Sweep",
				P = new JArray
				{
					Data.MapID,
					count,
					total.GoldReward.Value,
					RewardItemInfo.EncodeListParam(total.GetDroppedItemsList())
				},
				CallBack = delegate(PackItem obj)
				{
					if (obj.Success)
					{
						Client.Me.BeforeAddExp();
						Client.Me.Stamina.SetValue(obj.Msg[0].AsInt(), obj.Msg[1].AsLong());
						Client.Me.Level.SetValue(obj.Msg[2].AsInt(), obj.Msg[3].AsInt());
						Client.Me.Gold.SetAmount(obj.Msg[4].AsInt());
						Client.Bag.ApplyItemAmount(obj.Msg[5].AsArray(), totalList);
						// Msg[6] is the remaining gem or sweep ticket count, depending on how the
						// sweep was paid.
						if (useGem)
						{
							Client.Me.Gem.SetAmount(obj.Msg[6].AsInt());
						}
						else
						{
							Client.Me.SweepTicket.SetAmount(obj.Msg[6].AsInt());
						}
						
						TodayPlayedTimes = obj.Msg[7].AsInt();

						if (!useGem)
						{
							Client.EventMgr.SendEvent(EventEnum.Item_SweepTicket_Use,
							                          Client.Item.FindItemByType(ItemType.SweepTicket).ID,
							                          count, Data.MapID);
						}
					}

					if (onDone != null)
					{
						// The simulated results are returned only when the server accepted the
						// sweep.
						onDone(obj.Success, obj.Success ? results : null);
					}
					
					Client.Me.AfterAddExp();
				}
			};
			WsClient.Ins.AddPack(pack);
		}

		public void Init(JObject json)
		{
			// Loads the stored best rank from saved data.
			ClearRank = json["ClearRank"].AsInt();
		}

		public void Reset()
		{
			ClearRank = 0;
		}
	}
}
