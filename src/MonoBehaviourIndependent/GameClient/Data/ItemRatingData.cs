/*
 * Built from one SQLite row per rating. It resolves two frame sprites through Client.Icon, and
 * ItemData picks one of them depending on whether its icon is clipped.
 */
using Mono.Data.Sqlite;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class ItemRatingData
    {
        public ItemRatingData(SqliteDataReader reader)
        {
            this.Rating = reader.GetValue<int>("Rating");
            this.Name = reader.GetValue<string>("Name");
            this.NormalFrame = Client.Icon[reader.GetValue<int>("NormalFrame")];
            this.ClipFrame = Client.Icon[reader.GetValue<int>("ClipFrame")];
        }
        
        public int Rating;
        public string Name;
        public SpriteData NormalFrame;
        public SpriteData ClipFrame;
    }
}
