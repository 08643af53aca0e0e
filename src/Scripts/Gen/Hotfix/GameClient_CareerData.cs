/*
 * Holds a career row's ID and Name read from an SQLite reader; once both are set, an optional XLua
 * hotfix delegate, when assigned, also receives the new object and the reader.
 */
using XLua;


namespace GameClient
{
    public class CareerData
    {
        public int ID;
        public string Name;

        public CareerData(Mono.Data.Sqlite.SqliteDataReader reader)
        {
        this.ID = (int)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "ID");
        this.Name = (string)XPlugin.Data.SQLite.SqlReaderExt.GetValue(reader, "Name");
        if (_c__Hotfix0_ctor != null)
        {
            _c__Hotfix0_ctor(this, reader);
        }
        }
        
        
        private static XLua.__Gen_Hotfix_Delegate9 _c__Hotfix0_ctor;
    }
}
