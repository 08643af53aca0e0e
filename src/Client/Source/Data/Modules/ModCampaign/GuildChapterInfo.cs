/*
 * Holds the client's state for the current guild campaign chapter: the chapter and active
 * campaign, difficulty, open timestamp, per-box claim flags and a red-dot mark. ModCampaign fills
 * it from a progress reply through SetBattleProcess, SetRewardProcess and then InitInfo, and
 * CleanState empties it. The next box, star milestone and difficulty bonus are computed from that
 * state each time they are read.
 */
using System;
using System.Collections.Generic;
using XPlugin.Data.Json;
using XPlugin.Security;
namespace GameClient
{
	public class GuildChapterInfo
	{
		public ChapterData chapterData;
		public GuildCampaignInfo curCampInfo;
		public cint battleDiffLevel;
		/// <summary>
		/// Returns -1 when no chapter is set, and OpenTeamCampaign sends that value to the server.
		/// </summary>
		public int NowTeamCapterIndex
		{
			get
			{
				if(chapterData==null)
					return -1;
				return chapterData.ID;
			}
		}
		public long battleOpenStamp;							//战役开启时间戳
		public bool isBattleOpen;
		public int battleTime;
		//产生的红点
		public NotifyMark NotifyMark = new NotifyMark();
		private List<bool> rewardState = new List<bool>();					//宝箱领取状态
		/// <summary>
		/// The bonus grows linearly with difficulty: a misc value of 0.1 and battleDiffLevel 3 give
		/// 0.1*(3-1)=0.2, and level 1 gives 0.
		/// </summary>
		public float ChapterDiff
		{
			get
			{
				float diffArg=Client.System.GetMiscValue<float>("Campaign.Guild.Bonus");
				return diffArg*((int)battleDiffLevel-1);
			}
		}
		public float DamageGoldRatio
		{
			get
			{
				return Client.System.GetMiscValue<float>("Campaign.Guild.DamageGoldRatio");
			}
		}

		private int nextBoxStar;		  										//下一个宝箱开启评分
		/// <summary>
		/// The getter returns the 1-based index of the first unclaimed box, or 0 when every box is
		/// claimed or the list is empty. The setter marks every box before the given id as claimed,
		/// so value 3 sets flags 0 and 1.
		/// </summary>
		public int NextBoxId 
		{ 
			get
			{ 
				if (!rewardState.Contains(false)) 
					return 0;
				int i = 0;
				for( ; i < rewardState.Count; i ++) 
				{ 
					if (rewardState[i] == false) 
						return i + 1;
				} 
				return 0;
			} 
			set 
			{
				for(int i = 0; i < value - 1; i ++)
				{
					rewardState[i]=true;
				}
			}
		}

		public int NextBoxStar
		{
			get
			{
				return nextBoxStar;
			}
			set
			{
				nextBoxStar=value;
			}
		}
		//进度条里程碑数量 0,3,6,9
		public int ChapterStar
		{
			get
			{
				if(!isBattleOpen || curCampInfo==null)
				return 0;

				// For example, campaign Index 1 with BattleProcess 0.5 gives 3*1+(int)1.5 = 4.
				return 3*curCampInfo.Data.Index+(int)(curCampInfo.BattleProcess*3);

			}
		}

		//是否开启副本重置
		public bool CampResetEnable
		{
			get
			{
				// Reset is allowed when no chapter is loaded or when the chapter has a Perfect
				// clear.
				if(chapterData!=null && chapterData.ChapterClearState!=ChapterClearState.Perfect)
					return false;
				else
				{
					return true;
				}
			}
		}

		public void GetTeamReward(Action<bool,List<RewardItemInfo>> onDone = null)
		{
			if (NextBoxId == 0)
			{
				if(onDone!=null)
					onDone(false,null);
				return;
			}
				
			WsClient.Ins.AddPack(new PackItem
			{
				M = "GuildCampaign",
				A = "GetTeamReward",
				P = new JArray { NextBoxId },
				CallBack = pack => 
				{
					if (pack.Success) 
					{
						// Incrementing NextBoxId marks the claimed box as taken, so the next call
						// asks for the following box.
						NextBoxId++;
			      		JArray jarrayWin = pack.Msg[0].AsArray();
					  	List<RewardItemInfo> item = new List<RewardItemInfo>();
					  	foreach (var sub in jarrayWin)
					  	{
						  	var value = sub.AsArray();
						  	RewardItemInfo itemInfo = new RewardItemInfo(value[0].AsInt(), value[1].AsInt());
						  	item.Add(itemInfo);
			      		}
					  	// Msg[0] holds two-int entries that become RewardItemInfo items, Msg[1] is
					  	// applied to the bag together with those items, and Msg[2] is the score
					  	// for the next box.
					  	Client.Bag.ApplyItemAmount(pack.Msg[1].AsArray(),item);
						nextBoxStar=pack.Msg[2].AsInt();
					  	if(onDone != null)
						  	onDone(pack.Success, item);
					}
			    }
			}, false);
		}

		public void QueryGuildBattleRank(Action<bool,int,List<IPlayerLeader>> onDone = null)
		{
			WsClient.Ins.AddPack(new PackItem
			{
				M = "GuildCampaign",
				A = "GetTeamLeaderBoard",
				CallBack = pack => 
				 	{
						if (pack.Success && onDone != null)
						{
							var list = new List<IPlayerLeader>();
							var jarrayWin = pack.Msg[1].AsArray();
							int index = 1;
							foreach (var subvalue in jarrayWin)
							{
								GuildBattleRankInfo info = new GuildBattleRankInfo();
								info.InitInfo(subvalue.AsObject());
								list.Add(info);
								index++;
							}
							// The callback gets Msg[0] as an int, followed by the entries built
							// from Msg[1].
							onDone(pack.Success,pack.Msg[0].AsInt(),list);
						}
					}
			}, false);
		}
		//设置进度条
		public void SetBattleProcess(int curCampIndex)
		{
			// Campaigns whose MapID is below the given one get rank 3 and the rest get 0. The
			// current campaign then takes its rank from its own progress, so BattleProcess 0.7
			// gives (int)2.1 = 2.
			for(GuildCampaignInfo campInfo= (GuildCampaignInfo)chapterData.FirstCampaign;campInfo!=null; campInfo=	(GuildCampaignInfo)campInfo.NextCampaign)
			{
				if(campInfo.Data.MapID<curCampIndex)
				{
					campInfo.ClearRank=3;
				}
				else
				{
					campInfo.ClearRank=0;
				}
				campInfo.InitData();
			}
			curCampInfo.InitData();
			curCampInfo.ClearRank=((int)(curCampInfo.BattleProcess*3));
		}

		//设置进度条
		public void SetRewardProcess(JArray json)
		{
			if(rewardState.Count!=0)
				rewardState.Clear();
			for (int j=0 ;j<json.Count; j++)
			{
				// Any server value of 1 or more counts as claimed.
				if (json[j].AsInt() >= 1)
				{
					rewardState.Add(true);
				} 
				else 
				{
					rewardState.Add(false);
				}
				
			}
		}
		public void InitInfo()
		{
			// Links this mark under the guild's mark before the mark is evaluated.
			NotifyMark.SetParentNotify (Client.Guild.NotifyMark);
			CheckRedPoint();
		}

		//清除状态
		public void CleanState()
		{
			rewardState.Clear();
			if(chapterData==null)
			{
				return;
			}
			for(GuildCampaignInfo campInfo= (GuildCampaignInfo)chapterData.FirstCampaign;campInfo!=null; campInfo=	(GuildCampaignInfo)campInfo.NextCampaign)
			{
				campInfo.ClearRank=0;
				campInfo.EnemyLifePer.Clear();
			}
			chapterData=null;
			curCampInfo=null;
			NotifyMark.Reset ();
		}


		//检查是否开启红点
		void CheckRedPoint()
		{
			if(isBattleOpen)
			{
				// The red dot shows only while battleOpenStamp is still later than
				// Client.System.NowTimeStamp.
				NotifyMark.ChangeNotify(battleOpenStamp-Client.System.NowTimeStamp>0);
			}
			else
			{
				NotifyMark.ChangeNotify(false);
			}

		}
	
}
}
