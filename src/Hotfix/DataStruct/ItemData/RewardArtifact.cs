/*
 * An item whose reward is an artifact. ItemParam selects the artifact definition, and Sync
 * registers each artifact that a reward array carries with Client.Artifact.
 */
using XPlugin.Security;
using XPlugin.Data.Json;
using System.Collections.Generic;


namespace GameClient
{
    public class RewardArtifact : ItemData
    {
        public RewardArtifact(Mono.Data.Sqlite.SqliteDataReader reader)
            : base(reader)
        {
        }

        /// <summary>
        /// 奖励的神器（ItemParam为神器ID）
        /// </summary>
        public ArtifactData Artifact
        {
            get
            {
                // ItemParam is cast to int and used as the artifact ID key.
                return Client.Artifact[(int)this.ItemParam];
            }
        }

        /// <summary>
        /// [道具ID, 数量, 获得的神器{ID, Index, Level, Exp, MainSkill, Skill}, ...]
        /// </summary>
        public override void Sync(JArray arr, List<RewardItemInfo> items)
        {
            // Starts at index 2 to skip the item ID and count; each later element is one artifact
            // object.
            for (int i = 2; i < arr.Count; i++)
            {
                JObject json = arr[i].AsObject();
                // A missing Index field defaults to 0.
                Client.Artifact.AddInfo(new ArtifactInfo(json, json["Index"].OptInt(0)));
            }
        }
    }
}
