/*
 * Reward item that grants a hero. The constructor takes a rating from the item ID. Sync checks the
 * server's count against this item's reward entries, then either unlocks the hero or raises its
 * rating, turning the other entries into soul stones. OnUIGet raises the new-hero callback.
 */
using XPlugin.Security;
using XPlugin.Data.Json;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


namespace GameClient
{
    public class RewardHero : ItemData
    {
        public int HeroRating;

        public RewardHero(Mono.Data.Sqlite.SqliteDataReader reader)
            : base(reader)
        {
            // IDs of four digits or fewer give rating 1; longer IDs use the two digits after the
            // fourth, so 100102 gives "02", rating 2.
            string subString = this.ID.ToString();
            if (subString.Length <= 4)
            {
                HeroRating = 1;
            }
            else
            {
                subString = subString.Substring(4, 2);
                HeroRating = int.Parse(subString);
            }
        }

        public HeroData Hero
        {
            get
            {
                return Client.Hero[(int)this.ItemParam];
            }
        }

        public override void Sync(JArray arr, List<RewardItemInfo> items)
        {
            HeroData hero = this.Hero;
            if (hero == null)
            {
                Debug.LogError("RewardHero::Sync() hero " + (int)this.ItemParam + " not exsit !");
                return;
            }
            if (arr.Count > 2)
            {
                // An optional third element sets the soul-stone total for this rating.
                hero.GetSoulStone(this.HeroRating).SetAmount(arr[2].AsInt());
            }
            int returnCount = arr[1].AsInt();
            int count = 0;
            List<RewardItemInfo> heroes = items.FindAll(el =>
                {
                    if (el.Data.ID == this.ID)
                    {
                        // count sums the amounts of every reward entry with this ID, while heroes
                        // keeps those entries in order.
                        count += (int)el.Amount;
                        return true;
                    }
                    return false;
                });
            if (count != returnCount)
            {
                Debug.LogError("RewardHero::Sync() hero " + hero.ID + " count=" + count + ", server returned=" + returnCount + " !");
                // On a mismatch the loop runs for the larger of the server count and the number of
                // entries.
                returnCount = (returnCount < heroes.Count) ? heroes.Count : returnCount;
            }
            for (int i = 0; i < returnCount; i++)
            {
                // Only the first pass can unlock a hero not yet owned; other passes raise a lower
                // rating and turn entry i into soul stones, keeping the original in OriginItem.
                // With an unowned hero and two entries, entry 0 unlocks and entry 1 becomes
                // SoulStoneConvert stones.
                if (i == 0 && hero.MyInfo == null)
                {
                    Client.Me.AddHero(hero.ID, this.HeroRating);
                    Client.EventMgr.SendEvent(EventEnum.Hero_UnlockHero, new object[] { hero.ID, this.HeroRating });
                }
                else
                {
                    if (hero.MyInfo.Rating < this.HeroRating)
                    {
                        hero.MyInfo.Rating.SetRating(this.HeroRating);
                    }
                    if (i < heroes.Count)
                    {
                        heroes[i].OriginItem = new ItemInfo(heroes[i]);
                        heroes[i].Data = hero.GetSoulStone(this.HeroRating);
                        heroes[i].Amount = hero.SoulStoneConvert;
                    }
                }
            }
        }

        public override void OnUIGet(RewardItemInfo info)
        {
            if (info.Amount > 0 && Client.EventMgr.OnGetNewHero != null)
            {
                // info is passed only when OriginItem is set, as Sync does on conversion;
                // otherwise null.
                Client.EventMgr.OnGetNewHero(Client.Hero[(int)this.ItemParam], info.OriginItem != null ? info : null);
            }
        }
    }
}
