/*
 * Loads the hero-related static tables (careers, ranks, level experience, ratings, per-hero rating
 * suits, heroes and Santa entries) from SQLite into lookup collections. On login it builds the
 * skill-point counter, the player's heroes and the player's combo skills from a server JSON
 * object. InitData has to run before InitInfo, because InitInfo scans heroList to flag unowned
 * heroes. ResetData clears the table data and ResetInfo clears the per-login state. Static sorters
 * order hero lists for display into three groups: unlockable, owned by strength, and the rest by
 * unlock progress.
 */
using XLua;
using System;
using System.Collections.Generic;
using XPlugin;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using Mono.Data.Sqlite;

namespace GameClient
{
    [Hotfix]
    public class ModHero : ClientModule
    {
        public NotifyMark NotifyMark = new NotifyMark();
        public SkillPoint SkillPoint;

        /// <summary>
        /// Maps level to experience. MaxLevel, MaxRank and MaxRating report entry counts, not the
        /// largest keys, so they equal the top value only when keys run from 1 without gaps.
        /// </summary>
        public SortedList<int, int> LevelExp = new SortedList<int, int>();
        public SortedList<int, HeroRankData> Ranks = new SortedList<int, HeroRankData>();
        public SortedList<int, HeroRatingData> Ratings = new SortedList<int, HeroRatingData>();
        /// <summary>
        /// Maps hero ID, then rating, to suit data; each inner list is created on the first row
        /// seen for that hero.
        /// </summary>
        public Dictionary<int, SortedList<int, HeroRatingSuit>> RatingSuits = new Dictionary<int, SortedList<int, HeroRatingSuit>>();

        protected Dictionary<int, CareerData> careerList = new Dictionary<int, CareerData>();
        protected Dictionary<int, HeroData> heroList = new Dictionary<int, HeroData>();
        protected Dictionary<int, SantaData> santaList = new Dictionary<int, SantaData>();

       

        public SystemFunc GetOneKeyEquipFunc()
        {
            return Client.FuncMgr.GetFunc("Hero.OneKeyEquip");
        }

        /// <summary>
        /// Returns null for an unknown hero ID instead of throwing.
        /// </summary>
        public HeroData this[int heroID]
        {
            get
            {
                HeroData data = null;
                heroList.TryGetValue(heroID, out data);
                return data;
            }
        }

        public List<HeroData> GetAllHeros(int careerID = 0, bool onlyHero = true)
        {
            var result = new List<HeroData>(heroList.Values);
            // A careerID of zero or less applies no career filter; with onlyHero set, entries
            // whose SoulStone is null are dropped. For example, GetAllHeros(2) keeps only career-2
            // heroes that have a soul stone.
            result.RemoveAll(el => (careerID > 0 && el.Career.ID != careerID) || (onlyHero && el.SoulStone == null));
            return result;
        }

        public CareerData GetCareer(int careerID)
        {
            CareerData data = null;
            careerList.TryGetValue(careerID, out data);
            return data;
        }

        public List<CareerData> GetAllCareers()
        {
            return new List<CareerData>(careerList.Values);
        }

        public SantaData GetSantaData(int santaID)
        {
            SantaData data = null;
            santaList.TryGetValue(santaID, out data);
            return data;
        }

        public int MaxRank
        {
            get
            {
                return Ranks.Count;
            }
        }

        public int MaxRating
        {
            get
            {
                return Ratings.Count;
            }
        }

        public int MaxLevel
        {
            get
            {
                return LevelExp.Count;
            }
        }

        public int BattlePointLimit
        {
            get
            {
                return Client.System.GetMiscValue<int>("Hero.BattlePointLimit");
            }
        }

        public override void InitData(DbAccess db)
        {
            NotifyMark.SetParentNotify(Client.System.NotifyMarkToolBar);
            
            // Each table is read in full with Add, so a duplicate ID or key in any table throws
            // and stops loading partway.
            SqliteDataReader reader = db.ReadFullTable("HeroCareer");
            while (reader.Read())
            {
                var data = new CareerData(reader);
                careerList.Add(data.ID, data);
            }

            reader = db.ReadFullTable("HeroRank");
            while (reader.Read())
            {
                int rank = reader.GetValue<int>("Rank");
                Ranks.Add(rank, new HeroRankData(reader));
            }

            reader = db.ReadFullTable("HeroLevel");
            while (reader.Read())
            {
                LevelExp.Add(reader.GetValue<int>("Level"), reader.GetValue<int>("Exp"));
            }

            reader = db.ReadFullTable("HeroRating");
            while (reader.Read())
            {
                var rating = (int)reader.GetValue("Rating");
                var data = new HeroRatingData(reader);
                Ratings.Add(rating, data);
            }

            reader = db.ReadFullTable("HeroRatingSuit");
            while (reader.Read())
            {
                int heroID = reader.GetValue<int>("ID");
                SortedList<int, HeroRatingSuit> suitData;
                RatingSuits.TryGetValue(heroID, out suitData);
                // TryGetValue leaves suitData null for a new hero, which triggers creating and
                // registering its list.
                if( suitData == null )
                {
                    suitData = new SortedList<int, HeroRatingSuit>();
                    RatingSuits.Add(heroID, suitData);
                }
                int rating = reader.GetValue<int>("Rating");
                suitData.Add(rating, new HeroRatingSuit(reader));
            }

            reader = db.ReadFullTable("Hero");
            while(reader.Read())
            {
                var data = new HeroData(reader);
                heroList.Add(data.ID, data);
            }

            reader = db.ReadFullTable("Santa");
            while(reader.Read())
            {
                var data = new SantaData(reader);
                santaList.Add(data.ID, data);
            }
        }

        public override void ResetData()
        {
            // NotifyMark is replaced rather than cleared, and the new one has no parent until
            // InitData calls SetParentNotify again.
            NotifyMark = new NotifyMark();
            Ranks.Clear();
            LevelExp.Clear();
            Ratings.Clear();
            RatingSuits.Clear();
            careerList.Clear();
            heroList.Clear();
            santaList.Clear();
        }

        public override void InitInfo(JObject json)
        {
            // The restore time is the misc setting scaled by the VIP rate and truncated, e.g. 300
            // with a rate of 0.5 gives 150. The maximum comes from the VIP level, so VIP data must
            // already be loaded.
            SkillPoint = new SkillPoint(Client.Me.VIPLevel.Data.SkillPointMax, (int)(Client.System.GetMiscValue<int>("Hero.SpRestoreTime") * Client.Me.VIPLevel.Data.SpRestoreRate));

            var data = json["SkillPoint"].GetObject();
            if (data != null)
            {
                SkillPoint.Init(data);
            }
            else
            {
                // With no saved skill-point object, the counter starts at its maximum value.
                SkillPoint.SetValue((int)SkillPoint.MaxValue, 0);
            }

            data = json["Hero"].GetObject();
            if(data != null)
            {
                foreach(var item in data)
                {
                    var info = new HeroInfo(item.AsObject());
                    Client.Me.AddHero(info);
                }
            }

            // Runs after the owned heroes are added, so only heroes that have a soul stone and
            // still no MyInfo get their notification enabled.
            foreach(var item in heroList.Values)
            {
                if( item.SoulStone != null && item.MyInfo == null)
                {
                    item.NotifyEnabled = true;
                }
            }

            var comboData = json["ComboSkill"].GetObject();
            if (comboData != null)
            {
                foreach (var item in comboData)
                {
                    var info = new ComboSkillInfo(item.AsObject());
                    Client.Me.AddComboSkill(info);
                }
            }
            // Called even when the JSON had no ComboSkill object.
            Client.Me.InitMyComboSkills();
        }

        public override void ResetInfo()
        {
            // Only SkillPoint is per-login here; it is rebuilt on the next InitInfo.
            SkillPoint = null;
        }

        internal IEnumerable<HeroData> GetEnumerator()
        {
            return heroList.Values;
        }

        public static List<HeroInfo> SortHeroInfo(List<HeroInfo> list)
        {
            list.Sort(CampareHeroInfo);
            return list;
        }

        /// <summary>
        /// Buckets the list in place: unowned unlockable heroes first, then owned heroes, then the
        /// rest. With canUnlockFirst false, unowned unlockable heroes fall into the last bucket.
        /// The same list instance is cleared, refilled and returned.
        /// </summary>
        public static List<HeroData> SortHeroData(List<HeroData> list, bool canUnlockFirst = true)
        {
            var upRank = new List<HeroData>();
            var others = new List<HeroData>();
            var unlockedList = new List<HeroData>();
            foreach (var hero in list)
            {
                if (hero.MyInfo != null)
                {
                    others.Add(hero);
                    continue;
                }
                else if (canUnlockFirst && hero.CanBeUnlocked)
                {
                    upRank.Add(hero);
                }
                else
                {
                    unlockedList.Add(hero);
                }
            }

            upRank.Sort((lhs, rhs) =>
            {
                if (lhs == rhs) return 0;
                // Higher InitRank sorts first, e.g. InitRank 5 before 3 because 5 - 3 is positive
                // for that pair.
                return rhs.InitRank - lhs.InitRank;
            });

            others.Sort((lhs, rhs) =>
            {
                if (lhs == rhs) return 0;
                var lInfo = lhs.MyInfo;
                var rInfo = rhs.MyInfo;
                return CampareHeroInfo(lInfo, rInfo);
            });

            unlockedList.Sort((lhs, rhs) =>
            {
                if (lhs == rhs) return 0;
                // Higher UnlockProgress sorts first.
                return lhs.UnlockProgress < rhs.UnlockProgress ? 1 : -1;
            });

            list.Clear();
            list.AddRange(upRank);
            list.AddRange(others);
            list.AddRange(unlockedList);

            return list;
        }

        public static List<HeroInfoItem> SortHeroData(List<HeroInfoItem> list)
        {
            var upRank = new List<HeroInfoItem>();
            var others = new List<HeroInfoItem>();
            var unlockedList = new List<HeroInfoItem>();
            foreach (var item in list)
            {
                // This overload groups by the soul stone's HasHighRatingHero flag instead of
                // MyInfo, and CanBeUnlocked is evaluated at each item's own rating.
                if (item.SoulStone.HasHighRatingHero)
                {
                    others.Add(item);
                    continue;
                }
                else if (item.CanBeUnlocked)
                {
                    upRank.Add(item);
                }
                else
                {
                    unlockedList.Add(item);
                }
            }

            upRank.Sort((lhs, rhs) =>
            {
                if (lhs == rhs) return 0;
                return rhs.heroData.InitRank - lhs.heroData.InitRank;
            });

            others.Sort((lhs, rhs) =>
            {
                if (lhs == rhs) return 0;
                var lInfo = lhs.MyInfo;
                var rInfo = rhs.MyInfo;
                return CampareHeroInfo(lInfo, rInfo);
            });

            unlockedList.Sort((lhs, rhs) =>
            {
                if (lhs == rhs) return 0;
                return lhs.heroData.UnlockProgress < rhs.heroData.UnlockProgress ? 1 : -1;
            });

            list.Clear();
            list.AddRange(upRank);
            list.AddRange(others);
            list.AddRange(unlockedList);

            return list;
        }

        /// <summary>
        /// Orders descending by rating, then level, rank, current experience and finally battle
        /// point. For example, a rating 3 hero sorts before a rating 2 hero whatever their levels.
        /// </summary>
        private static int CampareHeroInfo(HeroInfo lhs, HeroInfo rhs)
        {
            if (lhs == rhs) return 0;
            if (lhs.Rating.Rating != rhs.Rating.Rating)
            {
                return lhs.Rating.Rating < rhs.Rating.Rating ? 1 : -1;
            }
            if (lhs.Level.Level != rhs.Level.Level)
            {
                return lhs.Level.Level < rhs.Level.Level ? 1 : -1;
            }
            if (lhs.Rank.Rank != rhs.Rank.Rank)
            {
                return lhs.Rank.Rank < rhs.Rank.Rank ? 1 : -1;
            }
            if( lhs.Level.Exp != rhs.Level.Exp)
            {
                return lhs.Level.Exp < rhs.Level.Exp ? 1 : -1;
            }
            return lhs.BattlePoint < rhs.BattlePoint ? 1 : -1;
        }
    }
}
