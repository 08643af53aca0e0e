/*
 * Holds a level's enemy waves: LevelData holds EnemyGroups, and each EnemyGroup holds EnemyDefs.
 * Each of the three classes can be read from a JObject, copied from another instance, or written
 * back with ToJson. The JSON covers only the plain fields. HeroInfo, Rewards and Team are runtime
 * references: they are never read from or written to JSON, the copy constructors share them
 * instead of cloning them, and LevelData.Release clears them across the whole level.
 */
using System;
using UnityEngine;
using XPlugin.Data.Json;

namespace GameClient
{
    [Serializable]
    public class EnemyDef
    {
        public int ID;
        public int Rank;
        public int Rating;
        public int Level;
        public bool IsBoss;
        public bool IsShow;
        public int Drop;
        [NonSerialized]
        public HeroInfo HeroInfo;
        [NonSerialized]
        public GameReward Rewards;

        public EnemyDef()
        {
        }

        public EnemyDef(HeroInfo info)
        {
            // ID comes from the hero's data, so the HeroData property can later look the hero up
            // in Client.Hero by the same ID.
            ID = info.Data.ID;
            Rank = info.Rank;
            Rating = info.Rating;
            Level = info.Level;

            // An enemy built from a live hero starts as a non-boss, hidden enemy with no drop, and
            // it keeps the HeroInfo reference.
            IsBoss = false;
            IsShow = false;
            Drop = 0;
            HeroInfo = info;

        }

        public EnemyDef(EnemyDef data)
        {
            ID = data.ID;
            Rank = data.Rank;
            Rating = data.Rating;
            Level = data.Level;
            IsBoss = data.IsBoss;
            IsShow = data.IsShow;
            Drop = data.Drop;

            // HeroInfo and Rewards are shared by reference with the source, not cloned, so both
            // copies see any change made to those objects.
            if (data.HeroInfo != null)
                HeroInfo = data.HeroInfo;

            if (data.Rewards != null)
                Rewards = data.Rewards;
        }

        public EnemyDef(JObject json)
        {
            // ID, Rank, Rating and Level are read as required keys, while IsBoss, IsShow and Drop
            // fall back to false, false and 0; these defaults match what ToJson leaves out.
            // HeroInfo and Rewards stay null.
            ID = json["ID"].AsInt();
            Rank = json["Rank"].AsInt();
            Rating = json["Rating"].AsInt();
            Level = json["Level"].AsInt();
            IsBoss = json["IsBoss"].OptBool(false);
            IsShow = json["IsShow"].OptBool(false);
            Drop = json["Drop"].OptInt(0);
        }

        public bool IsSanta
        {
            get
            {
                // True only when there is no drop and rewards are attached. For example, Drop 0
                // with Rewards set gives true, but Drop 3 gives false even with Rewards set.
                return Drop == 0 && Rewards != null;
            }
        }

        public HeroData HeroData
        {
            get
            {
                // Looked up in Client.Hero on every access; the result is not cached.
                return Client.Hero[ID];
            }
        }

        public HeroIcon GetIcon()
        {
            var icon = new HeroIcon(HeroData.Icon);

            // Rating is converted to HeroRatingData, which supplies the icon's frame and colored
            // suffix.
            var ratingData = (HeroRatingData)Rating;
            icon.Frame = ratingData.Frame;
            icon.RatingSuffix = ratingData.ColoredSuffix;

            icon.Level = Level;
            icon.Rank = Rank;

            return icon;
        }

        public JObject ToJson()
        {
            var json = new JObject();

            json["ID"] = ID;
            json["Rank"] = Rank;
            json["Rating"] = Rating;
            json["Level"] = Level;
            // Optional fields are written only when not at their default, so a plain enemy writes
            // just four keys. Drop is written only when positive, so a negative Drop reads back as
            // 0.
            if (IsBoss)
                json["IsBoss"] = IsBoss;

            if (IsShow)
                json["IsShow"] = IsShow;

            if (Drop > 0)
                json["Drop"] = Drop;

            return json;
        }
    }

    [Serializable]
    public class EnemyGroup
    {
        public float Camera;
        public EnemyDef[] Enemys;
        /// <summary>
        /// Runtime-only: it is left out of JSON, shared by the copy constructor and cleared by
        /// LevelData.Release.
        /// </summary>
        [NonSerialized]
        public TeamInfo Team;     

        public EnemyGroup()
        {
            // An empty array rather than null, so callers can loop over Enemys straight away.
            Enemys = new EnemyDef[0];
        }

        public EnemyGroup(EnemyGroup data)
        {
            Camera = data.Camera;
            Team = data.Team;

            // Builds a new array of new EnemyDefs, so editing the copy's enemies leaves the
            // source's untouched; Team is still shared.
            Enemys = new EnemyDef[data.Enemys.Length];
            for (int i = 0; i < data.Enemys.Length; i++)
            {
                Enemys[i] = new EnemyDef(data.Enemys[i]);
            }
        }

        public EnemyGroup(JObject json)
        {
            Camera = json["Camera"].AsFloat();
            // Each element of the "Enemys" array becomes an EnemyDef in the same order; Team stays
            // null.
            Enemys = json["Enemys"].AsArray().ToArray(token =>
            {
                return new EnemyDef(token.AsObject());
            });
        }

        public JObject ToJson()
        {
            var json = new JObject();

            json["Camera"] = Camera;
            json["Enemys"] = JArray.From(Enemys, enemy =>
            {
                return enemy.ToJson();
            });

            return json;
        }
    }

    [Serializable]
    public class LevelData
    {
        public int RoadLine;
        public EnemyGroup[] EnemyGroups;

        public LevelData()
        {
            EnemyGroups = new EnemyGroup[0];
        }

        public LevelData(LevelData data)
        {
            RoadLine = data.RoadLine;

            // Each group goes through the EnemyGroup copy constructor, so the new level owns its
            // own group and enemy arrays.
            EnemyGroups = new EnemyGroup[data.EnemyGroups.Length];
            for (int i = 0; i < data.EnemyGroups.Length; i++)
            {
                EnemyGroups[i] = new EnemyGroup(data.EnemyGroups[i]);
            }
        }

        public LevelData(JObject json)
        {
            RoadLine = json["RoadLine"].AsInt();
            EnemyGroups = json["EnemyGroups"].AsArray().ToArray(token =>
            {
                return new EnemyGroup(token.AsObject());
            });
        }

        /// <summary>
        /// Drops every runtime reference in the level while keeping the plain fields, so ToJson and
        /// the copy constructors still work afterwards. After this call, IsSanta is false for every
        /// enemy.
        /// </summary>
        public void Release()
        {
            foreach (var group in EnemyGroups)
            {
                foreach (var enemy in group.Enemys)
                {
                    enemy.HeroInfo = null;
                    enemy.Rewards = null;
                }

                group.Team = null;
            }
        }

        public JObject ToJson()
        {
            var json = new JObject();

            json["RoadLine"] = RoadLine;
            // Groups are written in array order, which is the same order the JSON constructor
            // reads them back.
            json["EnemyGroups"] = JArray.From(EnemyGroups, group =>
            {
                return group.ToJson();
            });

            return json;
        }
    }
}
