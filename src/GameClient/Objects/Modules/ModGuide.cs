/*
 * Loads every row of the Guide table into GuideList as GuideData, in read order. InitData appends
 * without clearing, so ResetData must run before a reload to avoid duplicate entries.
 */
using System.Collections.Generic;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class ModGuide:ClientModule
    {
        public List<GuideData> GuideList = new List<GuideData>();

        public override void InitData(XPlugin.Data.SQLite.DbAccess db)
        {
            var reader = db.ReadFullTable("Guide");
            while (reader.Read())
            {
                var data = new GuideData(reader);
                GuideList.Add(data);
            }
        }

        public override void ResetData()
        {
            GuideList.Clear();
        }


    }
}
