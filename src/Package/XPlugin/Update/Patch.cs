/*
 * Copies one patch entry's Name, Version, Url and Size out of a JObject using the Opt readers.
 */
using XPlugin.Data.Json;

namespace XPlugin.Update
{
    // 一个补丁包：检查更新应答 "Patches" 数组的一项 {"Name","Version","Url","Size"}
    public class Patch
    {
        public string Name;
        public int Version;
        public string Url;
        public long Size;

        public Patch(JObject json)
        {
            Name = json["Name"].OptString();
            Version = json["Version"].OptInt();
            Url = json["Url"].OptString();
            Size = json["Size"].OptLong();
        }
    }
}
