/*
 * Builds a campaign level's settings from one SQLite row, filling the MapData fields it inherits
 * plus its own chapter, icon, stamina cost, sweep rewards and boss flag. The row constructor
 * resolves the chapter and icon through Client lookups and parses the buff, level and drop JSON
 * through the MapData setters. It then scans the parsed enemy groups for a boss. Per-player
 * progress and play limits are read on demand from Client.Campaign and the system misc values.
 */
using Mono.Data.Sqlite;
using System.Collections.Generic;
using XPlugin.Data.SQLite;
using XPlugin.Security.AntiCheatValue;

namespace GameClient {
    public class CampaignData : MapData {
        public ChapterData Chapter;
        public LevelMode LevelMode;
        public int Index;
        public string MapName;
        public string Description;
        public SpriteData Icon;
        public cint EnterStamina;

        /// <summary>
        /// 扫荡奖励
        /// </summary>
        public List<ItemInfo> SweepReward;

        /// <summary>
        /// 是否存在boss
        /// </summary>
        public bool HasBoss;

        public CampaignData() {
            SweepReward = new List<ItemInfo>();
        }

        public CampaignData(SqliteDataReader reader) {
            SweepReward = new List<ItemInfo>();
            MapID = (int)reader.GetValue("ID");
            // ChapterID may be null; then Chapter stays null and IndexInChapter is not read, which
            // also makes CampaignType null and PlayLimit 0.
            int? chapterID = reader.GetNullable<int>("ChapterID");//可选
            if (chapterID != null) {
                Chapter = Client.Campaign.GetChapter(chapterID.Value);
                Index = (int)reader.GetValue("IndexInChapter");
            }
            LevelMode = (LevelMode)((int)reader.GetValue("LevelMode"));
            MapName = (string)reader.GetValue("MapName");
            Description = (string)reader.GetValue("Description");
            Icon = Client.Icon[reader.GetNullable<int>("Icon")];
            EnterStamina = (int)reader.GetValue("EnterStamina");
            RewardPlayerExp = (int)reader.GetValue("RewardPlayerExp");
            RewardHeroExp = (int)reader.GetValue("RewardHeroExp");
            SceneName = (string)reader.GetValue("SceneName");
            BgMusic = (string)reader.GetValue("BgMusic");
            AttrFactor.Life = (float)(float)reader.GetValue("LifeFactor");
            AttrFactor.PAttack = (float)(float)reader.GetValue("PAttackFactor");
            AttrFactor.MAttack = (float)(float)reader.GetValue("MAttackFactor");
            AttrFactor.PArmor = (float)(float)reader.GetValue("PArmorFactor");
            AttrFactor.MArmor = (float)(float)reader.GetValue("MArmorFactor");
            SkillFactor = (float)(float)reader.GetValue("SkillFactor");
            SetLevelBuff((string)reader.GetValue("LevelBuff"));
            SetLevelData((string)reader.GetValue("LevelData"));
            SetDropItems((string)reader.GetValue("DropItems"));
            // This must run after SetLevelData. The break leaves only the inner enemy loop, so the
            // remaining groups are still scanned, but HasBoss stays true once any enemy is a boss.
            if (LevelData != null && LevelData.EnemyGroups != null && LevelData.EnemyGroups.Length > 0)
                for (int j = LevelData.EnemyGroups.Length - 1; j >= 0; j--)
                    foreach (var enemy in LevelData.EnemyGroups[j].Enemys)
                        if (enemy.IsBoss) {
                            HasBoss = true;
                            break;
                        }
            // Reads up to two sweep reward slots, SweepReward1_ID and SweepReward2_ID; a null ID
            // skips its slot, and that slot's Amount column is then not read.
            for (int i = 1; i <= 2; i++) {
                int? idx = reader.GetNullable<int>("SweepReward" + i + "_ID");
                if (idx != null) {
                    var ii = new ItemInfo(idx.Value, (int)reader.GetValue("SweepReward" + i + "_Amount"));
                    SweepReward.Add(ii);
                }
            }
        }

        public CampaignInfo MyInfo { get { return Client.Campaign[MapID]; } }
        public CampaignType? CampaignType {
            get { return Chapter == null ? null : (CampaignType?)Chapter.CampaignType; }
        }
        /// <summary>
        /// Elite and Team chapters read their limits from misc keys; any other type, or no chapter
        /// at all, yields 0.
        /// </summary>
        public int PlayLimit {
            get {
                switch (CampaignType) {
                    case GameClient.CampaignType.Elite: return Client.System.GetMiscValue<int>("Campaign.Elite.PlayLimit");
                    case GameClient.CampaignType.Team: return Client.System.GetMiscValue<int>("Campaign.Guild.PlayLimit");
                }
                return 0;
            }
        }

        public override void SetDropItems(string dropitemJson) {
            base.SetDropItems(dropitemJson);
            // Adds this campaign to the DroppedCampaigns of every item flagged IsShow, so each
            // item can list the campaigns that drop it; the row constructor calls this during
            // construction.
            foreach (var v in DropItems) if (v.IsShow) v.Item.DroppedCampaigns.Add(this);
        }
    }
}
