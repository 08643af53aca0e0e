/*
 * Skill potion item: its use calls AddAllWait, then sends UseSkillPotion with the ID. On success
 * it sets skill points from Msg[0] and Msg[1] and the remaining count from Msg[2], then raises
 * Item_SkillPotion_Use.
 */
using XPlugin.Data.Json;
using XPlugin.Security;
using System;


namespace GameClient
{
    public class SkillPotion : ItemData
    {
        public SkillPotion(Mono.Data.Sqlite.SqliteDataReader reader)
            : base(reader)
        {

        }

        public override void OnUse(int amount, object[] args = null, Action<bool> onDone = null)
        {
            // Of the use handlers here, only this one calls AddAllWait before queuing its request.
            WsClient.Ins.AddAllWait();
            WsClient.Ins.AddPack(new PackItem
            {
                M = "Bag",
                A = "UseSkillPotion",
                P = new JArray(ID),
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        Client.Hero.SkillPoint.SetValue(pack.Msg[0].AsInt(), pack.Msg[1].AsLong());
                        this.SetAmount(pack.Msg[2].AsInt());
                        Client.EventMgr.SendEvent(EventEnum.Item_SkillPotion_Use, new object[] { ID, 1 });
                    }
                }
            }, false);
        }
    }
}
