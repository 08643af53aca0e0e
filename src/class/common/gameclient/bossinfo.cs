/*
 * Holds abstract client state for a boss fight: the open and close window, damage totals, the
 * player's rank, the leaderboard and active buffs. Subclasses supply the timing rules, the server
 * requests and the handlers for server pushes. The damage stage comes from total damage measured
 * against the boss's per-stage life. The reward tier comes from matching the player's rank against
 * the data's reward list. ResetInfo returns all per-session fields to zero or empty and leaves the
 * time window alone.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;
using XPlugin.Security.AntiCheatValue;
using XLua;

namespace GameClient
{
	[Hotfix]
	public abstract class BossInfo : MapInfo
	{
		public int ID;
		public long OpenTime;													//开启时间
		public long CloseTime;													//结束时间
		public bool IsEnter;													//已进入首领战
		public clong TotalDamage;												//造成的总伤害
		public clong MyDamage;													//造成的伤害
		public long DeadTime;													//死亡时间
		public int PlayedTimes;													//进入次数
		public int GemReviveTimes;												//钻石复活次数
		public int Ranking;														//排名
		public List<BossLeaderPlayer> Leader = new List<BossLeaderPlayer>();	//首领战排行榜
		public List<BossBuff> ActiveBuffList = new List<BossBuff>();			//已激活的Buff
		public long LeaderUpdated;												//排行榜刷新数量
		protected long _LeaderUpdated;

		//——————————构造函数————————

		public BossInfo(BossData data) : base(data) { }
		/// <summary>首领战数据</summary>
		public BossData Data
		{
			get { return _data as BossData; }
		}
		/// <summary>开始时间</summary>
		public virtual int TimeBeforeOpen
		{
			get { return 0; }
		}
		/// <summary>是否首领战开启时间</summary>
		public abstract bool IsOpening { get; }
		/// <summary>距离开启时间</summary>
		public abstract int TimeSinceOpen { get; }
		/// <summary>距离关闭还剩余</summary>
		public abstract int TimeBeforeClose { get; }
		/// <summary>组队复活CD(s)</summary>
		public abstract int TeamReviveCD { get; }
		/// <summary>当前阶段</summary>
		public int CurrentDamageLevel
		{
			// Each stage costs one full Life of damage, so Data must be set and Life must be
			// nonzero. With Life 1000 and TotalDamage 2500 this gives stage 3, and zero damage
			// gives stage 1.
			get { return (int)(TotalDamage.Value / Data.Life.Value) + 1; }
		}
		/// <summary>本阶段已扣血量</summary>
		public long DamageSinceThisLevel
		{
			// With Life 1000 and TotalDamage 2500, 500 has been dealt in this stage, and
			// DamageToNextLevel below gives the other 500.
			get { return TotalDamage.Value % Data.Life.Value; }
		}
		/// <summary>Boss升阶段所需血量</summary>
		public long DamageToNextLevel
		{
			get { return (long)Data.Life - DamageSinceThisLevel; }
		}
		public override bool CanBoostFight
		{
			get { return false; }
		}

		public BossReward GetNowReward()
		{
			// A rank of 0 means unranked and yields null. Otherwise the first tier whose Ranking
			// is at least the player's rank wins, so the list must be in ascending order. With
			// thresholds 1, 3 and 10, rank 5 gets the 10 tier and rank 11 gets null.
			if (Ranking > 0) {
				foreach (var reward in Data.RewardList) {
					if (Ranking <= reward.Ranking) {
						return reward;
					}
				}
			}
			return null;
		}

		/// <summary>进入首领战</summary>
		public abstract void Enter(Action<bool> onDone = null);

		/// <summary>离开首领战</summary>
		public abstract void Leave(Action<bool> onDone = null);

		/// <summary>战斗结束，记录伤害</summary>
		public abstract void BattleOver(long thisDamage, Action<bool> onDone = null);

		/// <summary>钻石复活所需钻石</summary>
		public abstract int GemReviveCost { get; }

		/// <summary>开始，激活附加Buff</summary>
		public abstract void Start(Action<bool> onDone = null);

		/// <summary>复活英雄</summary>
		public abstract void GemRevive(Action<bool> onDone = null);

		/// <summary>刷新排行榜</summary>
		public abstract void UpdateLeader(Action<bool> onDone = null);

		/// <summary>刷新破防排行榜</summary>
		public abstract void UpdateLeaderDamage(Action<bool> onDone = null);

		/// <summary>服务端发来伤血量</summary>
		public abstract void OnDamageChange(JArray args);

		/// <summary>服务端发来排名</summary>
		public abstract void OnRankingChange(JArray args);

		/// <summary>服务端发来排行榜更新数量</summary>
		public abstract void OnLeaderChange(JArray args);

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
		/// <summary>
		/// Clears only per-session progress. ID, OpenTime, CloseTime and Data stay as they are, so
		/// the same object can be entered again.
		/// </summary>
		public void ResetInfo()
		{
			IsEnter = false;
			TotalDamage = 0;
			MyDamage = 0;
			DeadTime = 0;
			PlayedTimes = 0;
			GemReviveTimes = 0;
			Ranking = 0;
			ActiveBuffList.Clear();
			Leader.Clear();
			LeaderUpdated = 0;
			_LeaderUpdated = 0;
		}
	}
}
