/*
 * Loads the Icon table into a map from icon ID to atlas and sprite names and looks entries up by
 * plain or nullable ID. ResetData empties the map before a reload.
 */
using System.Collections.Generic;
using XPlugin.Data.SQLite;

namespace GameClient
{
    /// <summary>
    /// 图标模块：Icon表中的图集名与精灵名
    /// </summary>
    public class ModIcon : ClientModule
    {
        protected Dictionary<int, SpriteData> icons = new Dictionary<int, SpriteData>();

        /// <summary>
        /// 图标，不存在时为null
        /// </summary>
        public SpriteData this[int id]
        {
            get
            {
                SpriteData data;
                icons.TryGetValue(id, out data);
                return data;
            }
        }

        public SpriteData this[int? id]
        {
            // A null ID yields null without a lookup, so an optional icon ID can be passed
            // straight in.
            get { return id.HasValue ? this[id.Value] : null; }
        }

        public override void InitData(DbAccess db)
        {
            var reader = db.ReadFullTable("Icon");
            while (reader.Read())
            {
                var data = new SpriteData();
                data.ID = reader.GetValue<int>("ID");
                data.AtlasName = reader.GetValue<string>("AtlasName");
                data.SpriteName = reader.GetValue<string>("SpriteName");
                // Indexed assignment, so a repeated ID keeps the last row read.
                icons[data.ID] = data;
            }
        }

        public override void ResetData()
        {
            icons.Clear();
        }
    }
}
