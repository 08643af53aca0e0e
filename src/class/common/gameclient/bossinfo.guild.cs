/*
 * Keeps guild boss fight state in step with the server through the websocket client. Each action
 * sends a GuildBoss pack, and on success its callback copies the returned values into the
 * inherited fields and raises an event. Enter loads the team first if it is missing, then reads
 * boss timing and personal stats and subscribes to reconnects; Leave unsubscribes. StartGame runs
 * Start to activate buffs before switching the game into guild boss mode. Server pushes update
 * damage, rank and the leaderboard count.
 */
using System;
using XPlugin.Security.AntiCheatValue;
using XPlugin.Data.Json;
using XLua;

namespace GameClient
{
	[Hotfix]
	public class GuildBossInfo : BossInfo
	{
		public GuildBossInfo(GuildBossData data) : base(data) { }
		/// <summary>
		/// Passes null data to the base; Init then resolves _data from the JSON's BossID, along
		/// with times and damage.
		/// </summary>
		public GuildBossInfo(JObject json) : base(null)
		{
			Init(json);
		}
		/// <summary>首领战数据</summary>
		new public GuildBossData Data
		{
			get { return _data as GuildBossData; }
		}
		/// <summary>是否首领战开启时间</summary>
		public override bool IsOpening
		{
			get
			{
				var now = Client.System.NowTimeStamp;
				// The window includes OpenTime and excludes CloseTime.
				return now >= OpenTime && now < CloseTime;
			}
		}
		/// <summary>距离开启时间</summary>
		public override int TimeSinceOpen
		{
			get
			{
				var now = Client.System.NowTimeStamp;
				// Clamped to the window length. With OpenTime 100 and CloseTime 400, now 250 gives
				// 150 and now 500 gives 300.
				if (now < OpenTime) {
					return 0;
				} else if (now <= CloseTime) {
					return (int)(now - OpenTime);
				} else {
					return (int)(CloseTime - OpenTime);
				}
			}
		}
		/// <summary>距离关闭还剩余</summary>
		public override int TimeBeforeClose
		{
			get
			{
				var now = Client.System.NowTimeStamp;
				if (now < OpenTime) {
					return 0;
				} else if (now <= CloseTime) {
					// With the same window, now 250 leaves 150; before opening or after closing
					// the result is 0.
					return (int)(CloseTime - now);
				} else {
					return 0;
				}
			}
		}
		/// <summary>组队复活CD(s)</summary>
		public override int TeamReviveCD
		{
			get
			{
				// There is no cooldown while alive (DeadTime 0) or outside the window.
				if (DeadTime == 0 || !IsOpening) {
					return 0;
				}
				// With a 30-second cooldown and a death 10 seconds ago this gives 20; after 30
				// seconds it clamps to 0.
				var cd = Client.GuildBoss.TeamReviveCD - (int)(Client.System.NowTimeStamp - DeadTime);
				if (cd < 0) {
					return 0;
				}
				return cd;
			}
		}
		/// <summary>进入首领战</summary>
		public override void Enter(Action<bool> onDone = null)
		{
			// Fetches the team, then calls Enter again once it exists; a failed fetch reports
			// false without sending the pack.
			if (Client.GuildBoss.Team == null) {
				Client.GuildBoss.GetTeam(ret => {
					if (ret) {
						Enter(onDone);
					} else if (onDone != null) {
						onDone(false);
					}
				});
				return;
			}

			var pack = new PackItem();
			pack.M = "GuildBoss";
			pack.A = nameof(Enter);
			pack.OnDone = onDone;
			pack.CallBack = pack2 => {
				if (pack2.Success) {
					IsEnter = true;
					//解析boss数据
					Init(pack2.Msg[0].AsObject());
					// Msg[1] is the leaderboard update count. Msg[2] is the personal record; when
					// it is null, the earlier personal fields are kept.
					LeaderUpdated = pack2.Msg[1].AsLong();
					//解析排名数据
					var my = pack2.Msg[2].GetObject();
					if (my != null) {
						MyDamage = my["TotalDamage"].OptLong(0);
						DeadTime = my["DeadTime"].OptLong(0);
						PlayedTimes = my["PlayedTimes"].OptInt(0);
						GemReviveTimes = my["GemRevive"].OptInt(0);
						Ranking = my["Ranking"].OptInt(0);
					}
					//监听通讯客户端重新登录
					Client.EventMgr.RemoveListener(EventEnum.System_WsClientConnected, OnWsClientConnected);
					Client.EventMgr.AddListener(EventEnum.System_WsClientConnected, OnWsClientConnected);
				}
			};
			WsClient.Ins.AddPack(pack, false);
		}
		/// <summary>离开首领战</summary>
		public override void Leave(Action<bool> onDone = null)
		{
			var pack = new PackItem();
			pack.M = "GuildBoss";
			pack.A = nameof(Leave);
			pack.OnDone = onDone;
			pack.CallBack = pack2 => {
				if (pack2.Success) {
					// Damage, rank and death fields are kept; only entry state, the leaderboard
					// and its counters are cleared.
					IsEnter = false;
					Leader.Clear();
					LeaderUpdated = _LeaderUpdated = 0;
					Client.EventMgr.RemoveListener(EventEnum.System_WsClientConnected, OnWsClientConnected);
				}
			};
			WsClient.Ins.AddPack(pack, false);
		}
		/// <summary>战斗结束，记录伤害</summary>
		public override void BattleOver(long thisDamage, Action<bool> onDone = null)
		{
			var pack = new PackItem();
			pack.M = "GuildBoss";
			pack.A = nameof(BattleOver);
			pack.P = new JArray() { thisDamage };
			pack.OnDone = onDone;
			pack.CallBack = pack2 => {
				if (pack2.Success) {
					// The reply carries server totals in the order: total damage, own damage,
					// death time, play count.
					TotalDamage = pack2.Msg[0].AsLong();
					MyDamage = pack2.Msg[1].AsLong();
					DeadTime = pack2.Msg[2].AsLong();
					PlayedTimes = pack2.Msg[3].AsInt();
					//重置buff
					foreach (var buff in Client.GuildBoss.GetBuffList()) {
						buff.IsActive = false;
						buff.OnNowAmountChange();
					}
					Client.EventMgr.SendEvent(EventEnum.Game_GuildBoss_Update, this);
				}
			};
			WsClient.Ins.AddPack(pack, false);
		}
		/// <summary>钻石复活所需钻石</summary>
		public override int GemReviveCost
		{
			get
			{
				var a = Client.System.GetMiscValue<int>("GuildBoss.TeamReviveGemCost_a");
				var b = Client.System.GetMiscValue<int>("GuildBoss.TeamReviveGemCost_b");
				// With a = 10 and b = 5, after two gem revives the next one costs 20.
				return a + GemReviveTimes * b;
			}
		}
		/// <summary>开始，激活附加Buff</summary>
		public override void Start(Action<bool> onDone = null)
		{
			// The chosen buffs are flagged active and their IDs collected before sending; the
			// whole ID array goes as the single parameter.
			ActiveBuffList = Client.GuildBoss.GetActiveBuffList();
			var jarray = new JArray();
			foreach (var buff in ActiveBuffList) {
				buff.IsActive = true;
				jarray.Add(buff.ID);
			}

			var pack = new PackItem();
			pack.M = "GuildBoss";
			pack.A = nameof(Start);
			pack.P = new JArray() { jarray };
			pack.OnDone = onDone;
			pack.CallBack = pack2 => {
				if (pack2.Success) {
					// Msg[0] is an array of item amounts that is applied to the bag.
					Client.Bag.ApplyItemAmount(pack2.Msg[0].AsArray(), null);
					Client.EventMgr.SendEvent(EventEnum.Game_GuildBoss_Start, this);
				}
			};
			WsClient.Ins.AddPack(pack, false);
		}
		/// <summary>复活英雄</summary>
		public override void GemRevive(Action<bool> onDone = null)
		{
			// The gem check happens locally; when gems are short, no request is sent and onDone
			// gets false.
			if (Client.Me.Gem.Amount < GemReviveCost) {
				if (onDone != null) {
					onDone(false);
				}
				return;
			}

			var pack = new PackItem();
			pack.M = "GuildBoss";
			pack.A = nameof(GemRevive);
			pack.OnDone = onDone;
			pack.CallBack = pack2 => {
				if (pack2.Success) {
					// Resetting DeadTime to 0 ends TeamReviveCD at once.
					DeadTime = 0;
					Client.Me.Gem.SetAmount(pack2.Msg[0].AsInt());
					GemReviveTimes = pack2.Msg[1].AsInt();
					Client.EventMgr.SendEvent(EventEnum.Game_GuildBoss_GemRevive, this);
				}
			};
			WsClient.Ins.AddPack(pack, false);
		}
		/// <summary>刷新排行榜</summary>
		public override void UpdateLeader(Action<bool> onDone = null)
		{
		}
		/// <summary>刷新破防排行榜</summary>
		public override void UpdateLeaderDamage(Action<bool> onDone = null)
		{
		}
		/// <summary>开始游戏</summary>
		public override void StartGame(Action<bool> onDone = null)
		{
			// Game state is switched and the scene loaded only after Start succeeds.
			Start(ret => {
				if (ret) {
					Client.Game.Mode = GameMode.GuildBoss;
					Client.Game.IsOnline = true;
					Client.Game.MapInfo = this;
					Client.Game.GameInfo.Team = Client.GuildBoss.Team;
					InitEnemy();
					Client.Game.StartGame(Data.SceneName);
				}
			});
		}
		public override void GameWin(Action<bool> onDone = null)
		{
			if (onDone != null) {
				onDone(true);
			}
		}
		public override void GameFail(Action<bool> onDone = null)
		{
			if (onDone != null) {
				onDone(true);
			}
		}
		public override bool CanAutoFight
		{
			get { return true; }
		}
		public override GameReward OnKillEnemy(EnemyDef enemyDef)
		{
			return new GameReward();
		}
		private void Init(JObject json)
		{
			// Replaces the data with the registry entry for BossID and overwrites TotalDamage with
			// the server value.
			_data = Client.GuildBoss.GetBoss(json["BossID"].AsInt());
			OpenTime = json["StartTime"].AsLong();
			CloseTime = json["EndTime"].AsLong();
			TotalDamage = json["TotalDamage"].AsLong();
		}
		/// <summary>服务端发来伤血量</summary>
		public override void OnDamageChange(JArray args)
		{
			this.TotalDamage = args[0].AsLong();
			Client.EventMgr.SendEvent(EventEnum.Game_GuildBoss_OnDamageChange, this, this.TotalDamage.Value);
		}
		/// <summary>服务端发来排名</summary>
		public override void OnRankingChange(JArray args)
		{
			this.Ranking = args[0].AsInt();
			Client.EventMgr.SendEvent(EventEnum.Game_GuildBoss_OnRankingChange, this, this.Ranking);
		}
		/// <summary>服务端发来排行榜更新数量</summary>
		public override void OnLeaderChange(JArray args)
		{
			LeaderUpdated = args[0].AsLong();
			Client.EventMgr.SendEvent(EventEnum.Game_GuildBoss_OnLeaderChange, this);
		}
		void OnWsClientConnected(EventEnum eventEnum, object[] args)
		{
			// After a reconnect, a player still inside enters again to resync and then replays the
			// three update events. Otherwise the handler removes itself.
			if (IsEnter) {
				Enter(ret => {
					if (ret) {
						Client.EventMgr.SendEvent(EventEnum.Game_GuildBoss_OnDamageChange, this, this.TotalDamage.Value);
						Client.EventMgr.SendEvent(EventEnum.Game_GuildBoss_OnRankingChange, this, this.Ranking);
						Client.EventMgr.SendEvent(EventEnum.Game_GuildBoss_OnLeaderChange, this);
					}
				});
			} else {
				Client.EventMgr.RemoveListener(EventEnum.System_WsClientConnected, OnWsClientConnected);
			}
		}
	}
}
