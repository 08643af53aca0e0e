/*
 * Tracks one hero's rating tier and drives its upgrade. GetUpgradeState checks, in order, the
 * rating cap, whether every rune stone slot is equipped, and whether there is enough gold.
 * UpgradeRating sends the request and applies the server reply: it zeroes rune stone levels, then
 * sets the new rating and gold, adds any reward item, reloads the rune stone slots and reports
 * before/after snapshots. NotifyEnabled keeps a notify mark, under the hero's mark, in step with
 * rune stone equip changes. HeroRatingData reads one rating's config row, and HeroRatingSuit reads
 * up to six rune stone IDs per row.
 */
using System.Collections.Generic;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class HeroRating
    {
        HeroInfo Hero;

        public event System.Action<int, int> OnUpgrade;

        public NotifyMark NotifyMark;

        public XPlugin.Security.AntiCheatValue.cint Rating = 1;

        public HeroRating(HeroInfo hero, int rating)
        {
            Hero = hero;
            Rating = rating;
        }

        //增益属性
        public HeroRatingData Data { get { return Client.Hero.Ratings[Rating]; } }

        /// <summary>
        /// A null HeroRating converts to 0, so callers can compare ratings without a null check.
        /// </summary>
        public static implicit operator int(HeroRating heroRating)
        {
            return heroRating != null ? heroRating.Rating : 0;
        }

        public override string ToString()
        {
            return Rating.ToString();
        }

        /// <summary>
        /// The cap is the number of rating entries in the hero's config. With 5 entries, rating 5
        /// counts as max and is never upgraded further.
        /// </summary>
        public int MaxRating { get { return Hero.Data.Ratings.Count; } }

        public HeroRatingUpgradeState GetUpgradeState()
        {
            if (IsMaxRating)
                return HeroRatingUpgradeState.MaxRating;

            // One unequipped slot blocks the upgrade; a hero with no rune stones passes this
            // check.
            foreach (RuneStoneInfo runeStone in Hero.RuneStones)
            {
                if (runeStone.Equiped == false)
                    return HeroRatingUpgradeState.NoRuneStone;
            }

            if (Client.Me.Gold.Amount < UpgradeRatingGoldCost)
                return HeroRatingUpgradeState.NoGold;

            return HeroRatingUpgradeState.CanUpgrade;
        }

        public bool IsMaxRating { get { return Rating >= MaxRating; } }

        public int UpgradeRatingGoldCost
        {
            get
            {
                if (IsMaxRating)
                    return 0;
                return Data.GoldCost;
            }
        }

        /// <summary>
        /// NoGold still counts as upgradable here, so the notify mark lights once all rune stones
        /// are equipped, even when gold is short. UpgradeRating itself still requires CanUpgrade.
        /// </summary>
        public bool CanUpgradeRating
        {
            get
            {
                HeroRatingUpgradeState state = GetUpgradeState();
                return state == HeroRatingUpgradeState.CanUpgrade || state == HeroRatingUpgradeState.NoGold;
            }
        }

        /// <summary>
        /// Nothing happens when the value is unchanged. Rune stone slots are reloaded before
        /// OnUpgrade fires, so listeners see the new rating's rune stones and properties.
        /// </summary>
        public void SetRating(int rating)
        {
            if (Rating != rating)
            {
                int prevRating = Rating;
                Rating = rating;

                ReloadRuneStoneInfo();

                if (OnUpgrade != null)
                    OnUpgrade(prevRating, Rating);
            }
        }

        public void UpgradeRating(System.Action<bool, HeroRatingState, HeroRatingState, ItemInfo> onDone = null)
        {
            // On a failed local check no request is sent, and the callback gets false with all
            // results null.
            if (GetUpgradeState() != HeroRatingUpgradeState.CanUpgrade)
            {
                if (onDone != null)
                    onDone(false, null, null, null);
                return;
            }

            WsClient.Ins.AddPack(new PackItem
            {
                M = "Hero",
                A = "UpgradeRating",
                P = new XPlugin.Data.Json.JArray() { Hero.Data.ID },
                CallBack = (pack) =>
                {
                    // All three stay null when the server reports failure.
                    HeroRatingState prevState = null;
                    HeroRatingState rateState = null;
                    ItemInfo itemInfo = null;
                    if (pack.Success)
                    {
                        foreach (RuneStoneInfo runeStone in Hero.RuneStones)
                        {
                            // Levels are reset before the "before" snapshot, so prevState's
                            // BattlePoint already reflects level-0 rune stones.
                            runeStone.Level.SetLevel(0);
                        }
                        Hero.CalcProperty();

                        prevState = DumpState();
                        SetRating(pack.Msg[0].AsInt());
                        // The reply carries the absolute gold total, which replaces the local
                        // amount instead of subtracting the cost.
                        Client.Me.Gold.SetAmount(pack.Msg[1].AsInt());
                        Hero.CalcProperty();

                        // Reply layout: Msg[2] is a reward item ID, where 0 means none, and Msg[3]
                        // is its amount.
                        int itemID = pack.Msg[2].AsInt();
                        if (itemID != 0)
                        {
                            itemInfo = new ItemInfo(itemID, pack.Msg[3].AsInt());
                            Client.Bag.AddItem(itemID, itemInfo.Amount);
                        }

                        ReloadRuneStoneInfo();

                        rateState = DumpState();
                        // Skills whose UnlockRating equals the new rating are reported as newly
                        // unlocked.
                        foreach (SkillInfo skill in Hero.Skills)
                        {
                            if (skill.UnlockRating == Rating)
                                rateState.NewSkill.Add(skill);
                        }
                    }

                    if (onDone != null)
                        onDone(pack.Success, prevState, rateState, itemInfo);
                }
            }, false);
        }

        public HeroRatingState DumpState()
        {
            return new HeroRatingState
            {
                Rating = Rating,
                BattlePoint = Hero.BattlePoint
            };
        }

        public bool NotifyEnabled
        {
            get { return NotifyMark != null; }
            // Both branches return early if already in the requested state, so repeated
            // assignments do not subscribe CheckNotify twice or reset a missing mark. Subscription
            // covers only the rune stones present when enabled.
            set
            {
                if (value)
                {
                    if (NotifyMark != null)
                        return;

                    NotifyMark = new NotifyMark();
                    NotifyMark.SetParentNotify(Hero.NotifyMark);

                    foreach (RuneStoneInfo runeStone in Hero.RuneStones)
                        runeStone.OnEquipChange += CheckNotify;

                    CheckNotify();
                }
                else
                {
                    if (NotifyMark == null)
                        return;

                    foreach (RuneStoneInfo runeStone in Hero.RuneStones)
                        runeStone.OnEquipChange -= CheckNotify;

                    NotifyMark.Reset();
                    NotifyMark = null;
                }
            }
        }

        void CheckNotify()
        {
            if (NotifyEnabled)
                NotifyMark.ChangeNotify(CanUpgradeRating);
        }

        /// <summary>
        /// Copies the current rating's rune stone definitions into the hero's slots by index.
        /// Hero.RuneStones needs at least as many entries as the suit lists.
        /// </summary>
        void ReloadRuneStoneInfo()
        {
            var suitInfo = Hero.Data.Ratings[Rating];
            for (int i = 0; i < suitInfo.RuneStones.Count; ++i)
            {
                Hero.RuneStones[i].SetRuneStone(suitInfo.RuneStones[i]);
            }
            Hero.CalcProperty();
        }
    }

    public class HeroRatingData
    {
        //配置属性
        public string Name;
        public XPlugin.Security.AntiCheatValue.cint GoldCost;    // 价格
        public int Suffix;
        public string Color;
        public SpriteData Frame;

        //增加固定值
        public XPlugin.Security.AntiCheatValue.cfloat Life;
        public XPlugin.Security.AntiCheatValue.cfloat PAttack;
        public XPlugin.Security.AntiCheatValue.cfloat MAttack;
        public XPlugin.Security.AntiCheatValue.cfloat PArmor;
        public XPlugin.Security.AntiCheatValue.cfloat MArmor;
        public XPlugin.Security.AntiCheatValue.cint MaxRank;

        /// <summary>
        /// Each column is unboxed to the exact type, so a column stored as a different type throws
        /// InvalidCastException.
        /// </summary>
        public HeroRatingData(Mono.Data.Sqlite.SqliteDataReader reader)
        {
            Name = (string)reader.GetValue("Name");
            GoldCost = (int)reader.GetValue("GoldCost");
            Suffix = (int)reader.GetValue("Suffix");
            Color = (string)reader.GetValue("Color");
            Frame = Client.Icon[(int)reader.GetValue("Frame")];
            Life = (float)reader.GetValue("Life");
            PAttack = (float)reader.GetValue("PAttack");
            MAttack = (float)reader.GetValue("MAttack");
            PArmor = (float)reader.GetValue("PArmor");
            MArmor = (float)reader.GetValue("MArmor");
            MaxRank = (int)reader.GetValue("MaxRank");
        }

        /// <summary>
        /// With Color "abc" and Name "N" this yields "[c][abc]N[-][/c]".
        /// </summary>
        public string ColoredName { get { return "[c][" + Color + "]" + Name + "[-][/c]"; } }
        /// <summary>
        /// Suffix 2 gives "[c][abc]+2[-][/c]" for Color "abc"; zero or negative suffixes give an
        /// empty string.
        /// </summary>
        public string ColoredSuffix { get { return Suffix > 0 ? "[c][" + Color + "]+" + Suffix + "[-][/c]" : string.Empty; } }

        public static explicit operator HeroRatingData(int value)
        {
            return Client.Hero.Ratings[value];
        }
    }

    public class HeroRatingSuit
    {
        public List<RuneStone> RuneStones;

        public HeroRatingSuit(Mono.Data.Sqlite.SqliteDataReader reader)
        {
            RuneStones = new List<RuneStone>(6);
            // Null ID columns are skipped, so the list is compacted. If only RuneStone1, 2 and 4
            // are set, they land at positions 0, 1 and 2, which are the slot indexes used when
            // reloading.
            for (int i = 1; i <= 6; ++i)
            {
                int? runeStoneID = reader.GetNullable<int>("RuneStone" + i + "_ID");
                if (runeStoneID.HasValue)
                    RuneStones.Add(Client.RuneStone[runeStoneID.Value]);
            }
        }
    }
}
