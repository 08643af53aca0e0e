/*
 * An experience potion used on a hero passed as args[0]. The experience and the potion count
 * change locally at once. Repeated uses on the same hero are merged into one queued UseExpPotion
 * request, and its reply later overwrites the hero's level and experience and the potion count.
 */
using System;
using Mono.Data.Sqlite;
using UnityEngine;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;
using XPlugin.Security;

namespace GameClient
{
    /// <summary>
    /// 经验药水
    /// 使用目标英雄
    /// </summary>
    public class ExpPotion : ItemData
    {
        /// <summary>
        /// 经验药水
        /// </summary>
        /// <param name="reader"></param>
        public ExpPotion(SqliteDataReader reader) : base(reader)
        {
        }
        
        public override void OnUse(int amount, object[] args = null, Action<bool> onDone = null)
        {
            // A missing hero or a hero already at maximum experience returns without calling
            // onDone.
            if (args == null || args.Length < 1)
            {
                return;
            }

            var hero = args[0] as HeroInfo;
            if (hero == null || hero.Level.IsMaxExp)
            {
                return;
            }

            // The amount is capped at the potions needed to reach the maximum level. Example: 1000
            // needed, 250 held and an ItemParam of 100 give an expLack of 750 and a haveToUse of
            // ceil(7.5) = 8.
            int expLack = hero.Level.GetExpByLevel(hero.Level.MaxLevel);
            expLack -= (int)hero.Level.Exp;
            int haveToUse = Mathf.CeilToInt(expLack / this.ItemParam);
            if (amount > haveToUse)
            {
                amount = haveToUse;
            }
            this.ChangeAmount(-amount);
            
            hero.Level.AddExp((int)(amount * this.ItemParam));

            PackItem packItem = null;
            // If a matching request for this potion and hero has not been sent, its amount is
            // raised instead of queuing a second one. Only the first call's onDone stays attached.
            packItem = WsClient.Ins.Find(pack =>
            {
                return pack.M == "Bag" && pack.A == "UseExpPotion" && pack.P[0] == this.ID && pack.P[1] == hero.Data.ID;
            });
            if (packItem != null && packItem.SendTimes == 0)
            {
                //该包还没发送
                packItem.P[2] = packItem.P[2].AsInt() + amount; //追加道具数量
            }
            else
            {
                // NotAutoSend keeps the request queued so later uses can merge into it. The reply
                // holds the level first, then the potion count, then the experience.
                packItem = new PackItem()
                {
                    M = "Bag",
                    A = "UseExpPotion",
                    P = new JArray { ID, hero.Data.ID, amount },
                    NotAutoSend = true,
                    OnDone = onDone,
                    CallBack = (pack) =>
                    {
                        if (pack.Success)
                        {
                            int newLevel = pack.Msg[0].AsInt();
                            int newExp = pack.Msg[2].AsInt();
                            hero.Level.SetValue(newLevel, newExp);
                            SetAmount(pack.Msg[1].AsInt());
                            
                            Client.EventMgr.SendEvent(EventEnum.Item_ExpPotion_Use, ID, pack.P[2].AsInt(), pack.P[1].AsInt());
                        }
                    },
                };
                WsClient.Ins.AddPack(packItem);
            }
        }
    }
}
