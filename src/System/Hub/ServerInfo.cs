/*
 * Builds one server-list entry from JSON; Index is the position that FetchServerList passes in.
 */
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 游戏服务器信息（服务器列表中的一项）
    /// </summary>
    public class ServerInfo
    {
        public int ID;
        public string Name;
        public string Tag;
        public string UUID;
        public int Index;
        public ServerState State;
        public string Url;

        public ServerInfo(JObject json, int index)
        {
            ID = json["ID"].AsInt();
            Name = json["Name"].OptString();
            Tag = json["Tag"].OptString();
            UUID = json["UUID"].OptString();
            // State defaults to Smooth when the entry gives none.
            State = (ServerState)json["State"].OptInt((int)ServerState.Smooth);
            Url = json["Url"].OptString();
            Index = index;
        }
    }
}
