/*
 * Month card ticket item: its use sends UseMonthCardTicket with the ID. On success it sets the
 * remaining count and the month card deadline, then raises Item_MonthCardTicket_Use.
 */
using XPlugin.Security;
using XPlugin.Data.Json;
using System;
using UI;


namespace GameClient
{
    public class MonthCardTicket : ItemData
    {
        public MonthCardTicket(Mono.Data.Sqlite.SqliteDataReader reader)
            : base(reader)
        {
        }

        public override void OnUse(int amount, object[] args = null, Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Bag",
                A = "UseMonthCardTicket",
                P = new JArray(ID),
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // Unlike the other use handlers here, the count is Msg[1] and the deadline
                        // is Msg[0].
                        this.SetAmount(pack.Msg[1].AsInt());
                        Client.Me.MonthCard.SetDeadLine(pack.Msg[0].AsLong());

                        Client.EventMgr.SendEvent(EventEnum.Item_MonthCardTicket_Use, new object[] { ID, 1 });
                    }
                }
            }, false);
        }
    }
}
