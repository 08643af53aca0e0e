/*
 * Artifact module: InitData loads ratings, levels, talents and artifact definitions from the
 * database, InitInfo builds the owned list from login JSON, and InitEnd points the player's main
 * artifact at its owned entry. An owned artifact is identified by its artifact ID plus Index, so
 * the same artifact can be owned more than once. ResetInfo drops the player data and ResetData
 * drops the table data.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 神器系统：配置（品质、等级、天赋、神器）和玩家拥有的神器
    /// </summary>
    public class ModArtifact : ClientModule
    {
        public Dictionary<int, ArtifactRatingData> Ratings = new Dictionary<int, ArtifactRatingData>();
        public ArtifactSkillList Skills = new ArtifactSkillList();
        public SortedList<int, ArtifactLevelData> Levels = new SortedList<int, ArtifactLevelData>();
        protected Dictionary<int, ArtifactData> artifactList = new Dictionary<int, ArtifactData>();

        /// <summary>
        /// 拥有的神器
        /// </summary>
        public List<ArtifactInfo> Infos = new List<ArtifactInfo>();

        public ArtifactData this[int artifactID]
        {
            get
            {
                // Unknown IDs give null instead of throwing.
                ArtifactData data = null;
                artifactList.TryGetValue(artifactID, out data);
                return data;
            }
        }

        /// <summary>
        /// 天赋锁单价（钻石）
        /// </summary>
        public int LockPrice
        {
            // Read from the misc setting "Artifact.TalentLockPrice" on each access.
            get { return Client.System.GetMiscValue<int>("Artifact.TalentLockPrice"); }
        }

        public SystemFunc GetFunc()
        {
            return Client.FuncMgr.GetFunc("Artifact");
        }

        /// <summary>
        /// 品质名对应的品质图标
        /// </summary>
        public static string GetRatingIcon(string ratingName)
        {
            foreach (ArtifactRatingData rating in Client.Artifact.Ratings.Values)
            {
                // Returns the first rating with that name and an icon; no match gives an empty
                // string.
                if (rating.Name == ratingName && rating.Icon != null)
                    return rating.Icon.SpriteName;
            }
            return string.Empty;
        }

        public ArtifactInfo GetInfo(int artifactID, int index)
        {
            // Both ID and Index must match; returns null if the artifact is not owned.
            return Infos.Find(info => info.Data.ID == artifactID && info.Index == index);
        }

        public void AddInfo(ArtifactInfo info)
        {
            // Null entries and entries already owned are ignored, so Artifact_Add is sent once per
            // ID and Index pair.
            if (info == null || GetInfo(info.Data.ID, info.Index) != null)
                return;
            Infos.Add(info);
            Client.EventMgr.SendEvent(EventEnum.Artifact_Add, info.Data.ID, info.Index);
        }

        public void RemoveInfo(int artifactID, int index)
        {
            // Removes every match and sends no event.
            Infos.RemoveAll(info => info.Data.ID == artifactID && info.Index == index);
        }

        /// <summary>
        /// 等级不低于minLevel的神器，等级、品质从高到低
        /// </summary>
        public List<ArtifactInfo> GetInfoSortByLevel(int minLevel = 0)
        {
            List<ArtifactInfo> list = Infos.FindAll(info => info.Level.Level >= minLevel);
            list.Sort((l, r) =>
            {
                // E.g. levels 5 and 3 put the level 5 artifact first; equal levels fall back to
                // the higher rating, then the lower ID.
                if (l.Level.Level != r.Level.Level)
                    return r.Level.Level - l.Level.Level;
                if (l.Data.Rating.Rating != r.Data.Rating.Rating)
                    return r.Data.Rating.Rating - l.Data.Rating.Rating;
                return l.Data.ID - r.Data.ID;
            });
            return list;
        }

        /// <summary>
        /// 强化材料排序：材料神器在前（matLast时在后），再按品质、等级从低到高
        /// </summary>
        public List<ArtifactInfo> GetInfoSortByMat(bool matLast)
        {
            // Copies Infos so that sorting leaves the owned list's order untouched.
            List<ArtifactInfo> list = new List<ArtifactInfo>(Infos);
            list.Sort((l, r) =>
            {
                // XOR: with matLast false, a material on the left sorts first (-1); with matLast
                // true, it sorts last.
                if (l.Data.IsMat != r.Data.IsMat)
                    return (l.Data.IsMat ^ matLast) ? -1 : 1;
                if (l.Data.Rating.Rating != r.Data.Rating.Rating)
                    return l.Data.Rating.Rating - r.Data.Rating.Rating;
                if (l.Level.Level != r.Level.Level)
                    return l.Level.Level - r.Level.Level;
                return l.Data.ID - r.Data.ID;
            });
            return list;
        }

        /// <summary>
        /// 购买天赋锁
        /// </summary>
        public void BuyTalentLock(int amount, Action<bool> onDone = null)
        {
            // E.g. 3 locks at a price of 50 need at least 150 gems; a failed check calls
            // onDone(false) and sends nothing.
            if (amount <= 0 || Client.Me.Gem.Amount < amount * LockPrice)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }
            // onDone is handed to the pack; on success, the server's reply gives the new gem total
            // in Msg[0] and the lock count in Msg[1].
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Artifact",
                A = "BuyTalentLock",
                P = new JArray { amount },
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // Sets the totals from the reply rather than subtracting locally.
                        Client.Me.Gem.SetAmount(pack.Msg[0].AsInt());
                        Client.Me.TalentLock.SetAmount(pack.Msg[1].AsInt());
                    }
                },
            });
        }

        public override void InitData(DbAccess db)
        {
            // Order matters: ratings load first because the ArtifactSkillData constructor looks up
            // Client.Artifact.Ratings.
            SqliteDataReader reader = db.ReadFullTable("ArtifactRating");
            while (reader.Read())
            {
                ArtifactRatingData rating = new ArtifactRatingData(reader);
                // Add throws on a repeated key, so each rating, level, talent and artifact ID must
                // be unique in its table.
                Ratings.Add(rating.Rating, rating);
            }

            reader = db.ReadFullTable("ArtifactLevel");
            while (reader.Read())
            {
                Levels.Add((int)reader.GetValue("Level"), new ArtifactLevelData(reader));
            }

            reader = db.ReadFullTable("ArtifactSkill");
            while (reader.Read())
            {
                ArtifactSkillData skill = new ArtifactSkillData(reader);
                Skills.Add(skill.ID, skill);
            }

            reader = db.ReadFullTable("Artifact");
            while (reader.Read())
            {
                ArtifactData data = new ArtifactData(reader);
                artifactList.Add(data.ID, data);
            }
        }

        /// <summary>
        /// 登陆数据 Artifacts: [{ID, Index, Level, Exp, MainSkill, Skill[]}, ...]
        /// </summary>
        public override void InitInfo(JObject json)
        {
            JArray list = json["Artifacts"].OptArray();
            foreach (JToken item in list)
            {
                JObject info = item.AsObject();
                // A missing Index defaults to 0.
                Infos.Add(new ArtifactInfo(info, info["Index"].OptInt(0)));
            }
        }

        /// <summary>
        /// 主神器指向拥有列表中的同一实例
        /// </summary>
        public override void InitEnd()
        {
            // Afterwards, edits to the entry in Infos are also visible through Client.Me.Artifact;
            // if that artifact is not owned, the old object stays.
            ArtifactInfo main = Client.Me.Artifact;
            if (main != null)
            {
                ArtifactInfo owned = GetInfo(main.Data.ID, main.Index);
                if (owned != null)
                    Client.Me.Artifact = owned;
            }
        }

        public override void ResetInfo()
        {
            // Only the player's owned list is cleared; table data stays until ResetData.
            Infos.Clear();
        }

        public override void ResetData()
        {
            Ratings.Clear();
            Skills.Clear();
            Levels.Clear();
            artifactList.Clear();
        }
    }

    /// <summary>
    /// 神器天赋表
    /// </summary>
    public class ArtifactSkillList : Dictionary<int, ArtifactSkillData>
    {
        /// <summary>
        /// 不存在时为null
        /// </summary>
        public ArtifactSkillData Get(int skillID)
        {
            ArtifactSkillData data;
            // Leaves data null when the ID is missing, whereas the inherited indexer throws.
            TryGetValue(skillID, out data);
            return data;
        }
    }
}
