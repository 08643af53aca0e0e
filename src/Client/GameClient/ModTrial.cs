/*
 * Holds the trial mode's static tables together with the player's per-chapter teams and per-trial
 * progress. InitData reads the TrialChapter and Trial tables. Each trial is stored by map ID and
 * is also attached to its chapter's Trials by index. InitInfo then creates one empty team for
 * every loaded chapter and fills teams and trial progress from the player JSON's "Trial" section.
 * ResetData and ResetInfo undo these two stages separately. Each method other than the constructor
 * first hands off to its static hotfix delegate when one is set, and otherwise runs its own body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XPlugin.Data.SQLite;
using XPlugin.Data.Json;
using XLua;

namespace GameClient
{
    public class ModTrial : ClientModule
    {
        /// <summary>
        /// Chapters keyed by chapter ID, filled by InitData and emptied by ResetData.
        /// </summary>
        protected Dictionary<int, TrialChapter> chapterList;
        /// <summary>
        /// Trial entries keyed by the MapID read in InitData; the indexer's campaignId is looked up
        /// against these keys.
        /// </summary>
        protected Dictionary<int, TrialInfo> trialList;
        /// <summary>
        /// One team per chapter ID; only InitInfo fills it, and ResetInfo empties it.
        /// </summary>
        protected Dictionary<int, TeamInfo> teamList;

        /// <summary>
        /// When one of these delegates is assigned, it takes over the matching member: the normal
        /// body is skipped and the delegate's result is returned.
        /// </summary>
        private static __Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        private static __Gen_Hotfix_Delegate357 __Hotfix0_GetFunc;
        private static __Gen_Hotfix_Delegate358 __Hotfix0_GetChapter;
        private static __Gen_Hotfix_Delegate359 __Hotfix0_GetAllChapters;
        private static __Gen_Hotfix_Delegate360 __Hotfix0_get_Item;
        private static __Gen_Hotfix_Delegate361 __Hotfix0_GetTeam;
        private static __Gen_Hotfix_Delegate9 __Hotfix0_InitData;
        private static __Gen_Hotfix_Delegate0 __Hotfix0_ResetData;
        private static __Gen_Hotfix_Delegate9 __Hotfix0_InitInfo;
        private static __Gen_Hotfix_Delegate0 __Hotfix0_ResetInfo;

        public ModTrial()
        {
            chapterList = new Dictionary<int, TrialChapter>();
            trialList = new Dictionary<int, TrialInfo>();
            teamList = new Dictionary<int, TeamInfo>();
			// The constructor runs its delegate after the three dictionaries exist, so the
			// delegate works on an initialised instance.
			if (_c__Hotfix0_ctor != null) {
				_c__Hotfix0_ctor(this);
				return;
			}
		}

        public SystemFunc GetFunc(TrialType type)
        {
			if (__Hotfix0_GetFunc != null) {
				return __Hotfix0_GetFunc(this, type);
			}

            // The lookup key is "Trial." followed by the string form of type.
            return Client.FuncMgr.GetFunc("Trial." + type);
		}

        public TrialChapter GetChapter(int chapterID)
        {
			if (__Hotfix0_GetChapter != null) {
				return __Hotfix0_GetChapter(this, chapterID);
			}

            TrialChapter chapter = null;
            chapterList.TryGetValue(chapterID, out chapter);
            return chapter;
		}

        public List<TrialChapter> GetAllChapters(TrialType type)
        {
			if (__Hotfix0_GetAllChapters != null) {
				return __Hotfix0_GetAllChapters(this, type);
			}

			// Copies the values and then filters them, so the caller gets a new list it may
			// change; it is empty when no chapter has this type.
			var list = new List<TrialChapter>(chapterList.Values);
			list.RemoveAll((el) => el.TrialType != type);
			return list;
		}

        public TrialInfo this[int campaignId]
        {
            get
            {
				if (__Hotfix0_get_Item != null) {
					return __Hotfix0_get_Item(this, campaignId);
				}

                // An unknown ID yields null rather than throwing.
                TrialInfo info = null;
                trialList.TryGetValue(campaignId, out info);
                return info;
			}
        }

        public TeamInfo GetTeam(int chapterID)
        {
			if (__Hotfix0_GetTeam != null) {
				return __Hotfix0_GetTeam(this, chapterID);
			}

            // Null for a chapter without a team, including any call before InitInfo.
            TeamInfo team;
            teamList.TryGetValue(chapterID, out team);
            return team;
		}

        public override void InitData(DbAccess db)
        {
			if (__Hotfix0_InitData != null) {
				__Hotfix0_InitData(this, db);
				return;
			}

			var reader = db.ReadFullTable("TrialChapter");
            while (reader.Read())
            {
                var chapter = new TrialChapter(reader);
                // Dictionary.Add throws on a repeated chapter ID, so ResetData must run before a
                // second InitData.
                chapterList.Add(chapter.ID, chapter);
            }

            reader = db.ReadFullTable("Trial");
            while (reader.Read())
            {
                var trialData = new TrialData(reader);
                var trialInfo = new TrialInfo(trialData);
                // Each trial is registered twice: by MapID here for the indexer, and by Index in
                // its chapter's Trials for per-chapter access.
                trialList.Add(trialData.MapID, trialInfo);
                trialData.Chapter.Trials.Add(trialData.Index, trialInfo);
            } 
		}

        public override void ResetData()
        {
			if (__Hotfix0_ResetData != null) {
				__Hotfix0_ResetData(this);
				return;
			}

			// Only static tables are cleared here; teams and trial progress belong to ResetInfo.
			chapterList.Clear();
            trialList.Clear();
		}

        public override void InitInfo(JObject json)
        {
			if (__Hotfix0_InitInfo != null) {
				__Hotfix0_InitInfo(this, json);
				return;
			}

			// Every chapter gets an empty team before the JSON is read, so GetTeam finds a team
			// even without saved data. teamList must be empty here, because Add throws on a
			// duplicate chapter ID.
			foreach (var el in chapterList.Values)
            {
                teamList.Add(el.ID, new TeamInfo());
            }

            json = json["Trial"].GetObject();
            // With no "Trial" section, the default empty teams are kept and trial progress stays
            // as it is.
            if (json == null) return;

            foreach (var el in json["Team"].OptObject())
            {
                // Keys are chapter IDs as text; a key for a chapter that is not loaded makes
                // teamList[chapterID] throw.
                var chapterID = Int32.Parse(el.Name);
                teamList[chapterID].LoadHero(el.AsArray());
            }

            foreach (var el in json["Info"].OptObject())
            {
                var trialID = Int32.Parse(el.Name);
                // Keys are trial map IDs; each must exist in trialList, since the indexer returns
                // null for others.
                this[trialID].Init(el.AsObject());
            }
		}

        public override void ResetInfo()
        {
			if (__Hotfix0_ResetInfo != null) {
				__Hotfix0_ResetInfo(this);
				return;
			}

			// Trial entries are kept and only their progress is reset, while teams are dropped and
			// rebuilt by the next InitInfo.
			foreach (var trialInfo in trialList.Values)
            {
                trialInfo.Reset();
            }
            teamList.Clear();
		}
	}
}
