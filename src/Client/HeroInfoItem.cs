/*
 * Pairs a hero's static data with one rating and the soul stone for that rating, and decides
 * whether the hero can be unlocked at that rating. GetUnlockState checks soul stones first, then
 * the player's gold, and CanBeUnlocked and Unlock both build on it. Unlock sends a request only in
 * the CanUnlock state. Its callback writes the server's returned soul-stone count, gold and rating
 * back into client state and raises an unlock event.
 */
using UnityEngine;
using System;

namespace GameClient
{
    public class HeroInfoItem
    {
        public HeroData heroData;
        public int rating;

        public SoulStone SoulStone;
        /// <summary>
        /// The soul stone is looked up once, from the rating given here; a null result makes
        /// NowSoulStone read as zero.
        /// </summary>
        public HeroInfoItem(HeroData _data, int _rating)
        {
            heroData = _data;
            rating = _rating;
            SoulStone = heroData.GetSoulStone(rating);
        }

        public HeroInfo MyInfo
        {
            get
            {
                return heroData.MyInfo;
            }
        }

        public bool CanBeUnlocked
        {
            get
            {
                var state = GetUnlockState();
                // NoGold still counts, so this is true whenever the soul-stone requirement alone
                // is met.
                return state == HeroUnlockState.CanUnlock || state == HeroUnlockState.NoGold;
            }
        }

        public HeroUnlockState GetUnlockState()
        {
            // Soul stones are checked before gold, so a hero short on both reports NoSoulStone.
            if (NowSoulStone < heroData.UnlockSoulStoneCost)
            {
                return HeroUnlockState.NoSoulStone;
            }
            else if (Client.Me.Gold.Amount < heroData.UnlockGoldCost)
            {
                return HeroUnlockState.NoGold;
            }
            return HeroUnlockState.CanUnlock;
        }

        public int NowSoulStone
        {
            get
            {
                return SoulStone != null ? SoulStone.NowAmount : 0;
            }
        }

        public void Unlock(Action<bool> onDone = null)
        {
            if (GetUnlockState() != HeroUnlockState.CanUnlock)
            {
                // A failed local check reports false at once and sends nothing; otherwise onDone
                // travels with the pack as its OnDone.
                onDone?.Invoke(false);
                return;
            }

            var unlockPack = new PackItem
            {
                M = "Hero",
                A = "UnlockHero",
                P = new XPlugin.Data.Json.JArray { heroData.ID, rating },
                OnDone = onDone,
                CallBack = pack =>
                {
                    if (pack.Success)
                    {
                        // The reply message holds the new soul-stone count at index 0, the gold
                        // total at 1 and the granted rating at 2.
                        SoulStone.SetAmount(pack.Msg[0].AsInt());
                        Client.Me.Gold.SetAmount(pack.Msg[1].AsInt());

                        var rating = pack.Msg[2].AsInt();
                        var myHero = Client.Me.GetMyHero(heroData.ID);
                        if (myHero != null)
                        {
                            // An owned hero's rating is only ever raised here, never lowered by a
                            // smaller returned value.
                            if (myHero.Rating < rating)
                            {
                                myHero.Rating.SetRating(rating);
                            }
                        }
                        else
                        {
                            Client.Me.AddHero(heroData.ID, rating);
                        }
                        Client.EventMgr.SendEvent(EventEnum.Hero_UnlockHero, heroData.ID, rating);
                    }
                }
            };

            WsClient.Ins.AddPack(unlockPack, false);
        }
    }
}
