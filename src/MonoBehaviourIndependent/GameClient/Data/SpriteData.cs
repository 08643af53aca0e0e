/*
 * Holds one Icon table row: an ID with the atlas and sprite names to draw.
 */
namespace GameClient
{
    /// <summary>
    /// 图标：图集名与精灵名（由 Client.Icon[id] 取得）
    /// </summary>
    public class SpriteData
    {
        public int ID;
        public string AtlasName;
        public string SpriteName;

        /// <summary>
        /// 图集与精灵都已配置
        /// </summary>
        public bool IsValid
        {
            // Both names must be non-empty; an empty AtlasName gives false.
            get { return !string.IsNullOrEmpty(AtlasName) && !string.IsNullOrEmpty(SpriteName); }
        }
    }
}
