/*
 * Loads the chapter and campaign tables into dictionaries keyed by chapter ID and MapID, then
 * applies the player's saved campaign state at login. InitData must run before InitInfo, because
 * login entries are looked up by MapID. Campaigns in Team-type chapters become GuildCampaignInfo
 * objects, and the guild code casts them back to that type. Guild progress is fetched from the
 * server into CurrentGuildChapter and is fetched again after OpenTeamCampaign succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using System.Security;
using XPlugin.Security;
namespace GameClient
{
	public class ModCampaign : ClientModule
	{
		protected Dictionary<int, ChapterData> chapterList = new Dictionary<int, ChapterData>();//章节选择块
		protected Dictionary<int, CampaignInfo> campaignList = new Dictionary<int, CampaignInfo>();//整个游戏地图


		//当前队伍信息
		public TeamInfo Team;
		//最大评分
		[NonSerialized]
		public int TotalRank;

		// 当前排名
		[NonSerialized]
		public int Ranking;

		//当前公会副本
		public GuildChapterInfo CurrentGuildChapter;

		/// <summary>
		/// 获取副本功能
		/// </summary>
		public SystemFunc GetFunc(CampaignType type)
		{
			// The function key is "Campaign." followed by the enum name, for example
			// "Campaign.Team".
			return Client.FuncMgr.GetFunc("Campaign."+type);
		}

		public ChapterData GetChapter(int chapterID)
		{
			ChapterData chapter = null;
			chapterList.TryGetValue (chapterID, out chapter);
			return chapter;
		}

		/// <summary>
		/// Scans the chapters in order and returns the first one that matches both type and index,
		/// or null.
		/// </summary>
		public ChapterData GetChapter(CampaignType type, int index)
		{
			foreach(var chapter in chapterList.Values)
			{
				if(chapter.CampaignType==type && chapter.Index==index)
				{
					return chapter;
				}
			}

			return null;
		}

		public List<ChapterData> GetAllChapters(CampaignType type)
		{
			List<ChapterData> item = new List<ChapterData>(chapterList.Values);	
				item.RemoveAll(el => el.CampaignType!=type);
			return item;
		}


		public CampaignInfo this[int campaignId]
		{
			get
			{
				CampaignInfo campaign = null;
				if (campaignList.TryGetValue(campaignId, out campaign))
				{
					return campaign;
				}
				return null;
			}
		}

		public int TodayResetElite
		{
			get 
			{ 
				return Client.System.DailyValue["Campaign_ResetElite"].OptInt(); 
			} 
			set 
			{
				Client.System.DailyValue["Campaign_ResetElite"] = value;
			}
		}

		public void SaveTeam(TeamInfo team, Action<bool> onDone = null)
		{
			// If the team has not changed, no server call is made and success is reported.
			if (Team.IsSame(team))
			{
				if (onDone != null)
					onDone(true);
				return;
			}

			WsClient.Ins.AddPack(new PackItem
			{
				M = "Campaign",
				A = "SetTeam",
				P = new JArray { new JArray(team.GetIDList()) },
				OnDone = onDone,
				CallBack = pack =>
				{
					if (pack.Success)
					{
						// The local Team is updated only after the server accepts the new list.
						team.ApplyTo(Team);
					}
				}
			}, false);
		}

		/// <summary>
		/// Returns the first total-rank task that is in progress or completed, or null if there is
		/// none.
		/// </summary>
		public TaskInfo GetCurrentRankTask()
		{
			foreach (var task in Client.Task.GetEnumerator())
			{
				if (task.TaskChecker is TotalCampaignRankChecker)
				{
					if (task.State == TaskState.Doing || task.State == TaskState.Completed)
					{
						return task;
					}
				}
			}

			return null;
		}

		public int GetStarGetByChapterID(int chapterID)
		{
			// Sums ClearRank over the chapter's campaigns, so ranks 3, 2 and 0 give 5.
			ChapterData chapter=GetChapter (chapterID);
			int num=0; 
			for (int i = 0; i <chapter.Campaigns.Count; i++) 
			{
				num =num + chapter.Campaigns[i].ClearRank;
			}
			return num;
		}
		public override void InitData (DbAccess db)
		{
			// 章节数据
			var reader = db.ReadFullTable("Chapter");
			while (reader.Read())
			{
				var chapter = new ChapterData(reader);
				chapterList.Add(chapter.ID, chapter);
			}

			// 副本数据
			reader = db.ReadFullTable("Campaign");
			while (reader.Read())
			{
				var campaign = new CampaignData(reader);

				CampaignInfo campaignInfo = null;


				// Team-type chapters get GuildCampaignInfo so that guild code can cast this[...]
				// results to that type.
				if(campaign.Chapter!=null && campaign.Chapter.CampaignType==CampaignType.Team)
				{
					campaignInfo= new GuildCampaignInfo(campaign);
				}
				else
				{
					campaignInfo = new CampaignInfo(campaign);
				}

				// A repeated MapID makes this Add throw.
				campaignList.Add(campaign.MapID, campaignInfo);

				if (campaign.Chapter != null)
				{
					campaign.Chapter.Campaigns.Add(campaign.Index, campaignInfo);
				}
			}
		}

		public override void ResetData ()
		{
			chapterList.Clear();
			campaignList.Clear();
		}

		// 角色登录时，从服务区取得的数据
		public override void InitInfo(JObject json)
		{	
			json = json["Campaign"].OptObject();
			Team = new TeamInfo();
			var jteam = json["Team"].GetArray();
			if (jteam != null)
			{
				Team.LoadHero(jteam);
			}


			TotalRank = 0;
			var jinfo = json["Info"].GetObject();
			if (jinfo != null)
			{
				foreach (var pair in jinfo)
				{
					// Info keys are MapIDs stored as strings, and IDs with no loaded campaign are
					// skipped.
					var mapID = int.Parse(pair.Name);
					var info = this[mapID];
					if (info == null)
						continue;
					info.Init(pair.AsObject());
					// Ranks from Team campaigns are left out of TotalRank.
					if (info.Data.Chapter == null || info.Data.Chapter.CampaignType != CampaignType.Team)
						TotalRank += info.ClearRank;
				}
			}
			// Guild progress is requested at every login, after the campaign state has been
			// applied.
			GetTeamCampaignProgress();
		}
			
		public override void ResetInfo()
		{
			Team = new TeamInfo();

			foreach (var info in campaignList.Values)
			{
				info.Reset();
			}

			TotalRank = 0;
			CurrentGuildChapter=null;
		}
			
		public void GetTeamCampaignProgress(Action<bool>onDone=null)
		{
			// Without a guild, the chapter object is kept but closed and cleared, and the callback
			// gets true without any request being sent.
			if(Client.Me.Guild==null)
			{
				if(CurrentGuildChapter == null)
				{
					CurrentGuildChapter=new GuildChapterInfo();
				}
				CurrentGuildChapter.isBattleOpen=false;
				CurrentGuildChapter.CleanState();
				if(onDone!=null)
					onDone(true);
				return;
			}

			WsClient.Ins.AddPack(new PackItem
			{
				M = "GuildCampaign",
				A = "GetProgress",
				OnDone=onDone,
				CallBack = pack =>
				{
					if (pack.Success)
					{
						if (CurrentGuildChapter == null)
						{
							CurrentGuildChapter=new GuildChapterInfo ();
						}
						int chapterIndex=pack.Msg[0].AsInt ();
						// In the reply, Msg[0] is the chapter ID or -1, Msg[1] the current
						// campaign MapID, Msg[2] enemy life data, Msg[3] box flags, Msg[5]
						// difficulty, Msg[6] the open timestamp and Msg[7] the next box score.
						if(chapterIndex==-1)
						{
							//当前没有开启公会副本
							CurrentGuildChapter.isBattleOpen=false;
							CurrentGuildChapter.CleanState();
						}
						else
						{
							CurrentGuildChapter.isBattleOpen=true;
							CurrentGuildChapter.chapterData = GetChapter (pack.Msg [0].AsInt ());
							CurrentGuildChapter.curCampInfo=(GuildCampaignInfo)this[pack.Msg[1].AsInt()];
							CurrentGuildChapter.curCampInfo.GetEnemyLife(pack.Msg[2].AsArray());
							// SetBattleProcess reads curCampInfo, so curCampInfo must be assigned
							// first. InitInfo runs last so the red dot uses the new timestamp.
							CurrentGuildChapter.SetBattleProcess (pack.Msg [1].AsInt ());
							CurrentGuildChapter.SetRewardProcess(pack.Msg[3].AsArray());
							CurrentGuildChapter.battleDiffLevel=pack.Msg[5].AsInt();
							CurrentGuildChapter.battleOpenStamp=pack.Msg[6].AsLong();
							CurrentGuildChapter.NextBoxStar=pack.Msg[7].AsInt();
							CurrentGuildChapter.InitInfo();
						}
					}
				}
			}, false);
		}

		public void OpenTeamCampaign(int level,Action<bool>onDone=null)
		{
			// While a chapter is open, a new one can be opened only after the current chapter has
			// a Perfect clear.
			if(CurrentGuildChapter.isBattleOpen && !CurrentGuildChapter.CampResetEnable)
			{
				if(onDone!=null)
					onDone(false);
				return;
			}
			WsClient.Ins.AddPack(new PackItem
			{
				M = "GuildCampaign",
				A = "OpenTeamCampaign",
				P = new JArray {CurrentGuildChapter.NowTeamCapterIndex,level},
				CallBack = pack => 
				{
					if (pack.Success) 
					{
						CurrentGuildChapter.chapterData = GetChapter (pack.Msg [0].AsInt ());
						Client.Me.Guild.Prestige=pack.Msg [1].AsInt ();
						// On success the whole progress is reloaded, and onDone is passed to that
						// request instead of being called here.
						GetTeamCampaignProgress(onDone);
						CurrentGuildChapter.isBattleOpen=true;

					}
					else if (onDone != null)
					{
						onDone(false);
					}
				}
			}, false);
		}
	}
}
