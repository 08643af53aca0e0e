/*
 * Holds one guide entry copied from a Guide table row: its name, its description, its icon, and
 * the text, view name and arguments of its go-to button. The constructor reads each column by
 * name, and it resolves the icon ID from the nullable Icon column through Client.Icon.
 */
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class GuideData
    {
        public GuideData(Mono.Data.Sqlite.SqliteDataReader reader)
        {
            Name = (string)reader.GetValue("Name");
            Description = (string)reader.GetValue("Description");
            Icon = Client.Icon[reader.GetNullable<int>("Icon")];
            GotoBtnText = (string)reader.GetValue("GotoBtnText");
            GotoViewName = (string)reader.GetValue("GotoViewName");
            GotoViewArgs = (string)reader.GetValue("GotoViewArgs");
        }

        public string Name;
        public string Description;
        public SpriteData Icon;
        public string GotoBtnText;
        public string GotoViewName;
        public string GotoViewArgs;
    }
}
