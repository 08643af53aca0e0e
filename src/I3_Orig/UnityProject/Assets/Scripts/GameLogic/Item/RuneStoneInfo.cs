/*
 * Represents one rune stone slot on a hero: which RuneStone data fills slot Index, whether it is
 * equipped, and its intensify level. From these it derives an equip state that drives the equip
 * request and the notify mark. Equip sends the request through WsClient and applies the server's
 * reply. When notification is enabled, amount changes and hero level changes re-run the notify
 * check. Swapping data through SetRuneStone always resets the equip flag and the level.
 */
using System;
using System.Text;
using UnityEngine;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class RuneStoneInfo
    {
        public HeroInfo Hero;
        public int Index;
        public RuneStone Data;
        public NotifyMark NotifyMark;

        /// <summary>
        /// Raised only when SetEquiped actually flips the flag, after the notify mark has been
        /// refreshed.
        /// </summary>
        public event Action OnEquipChange;
        
        public XPlugin.Security.AntiCheatValue.cbool Equiped = false;
        public RuneStoneLevel Level;

        /// <summary>
        /// Resolves the stone by ID through Client.RuneStone, then delegates to the data
        /// constructor.
        /// </summary>
        public RuneStoneInfo(HeroInfo hero, int runeStoneID, int index)
            : this(hero, Client.RuneStone[runeStoneID], index)
        {

        }

        public RuneStoneInfo(HeroInfo hero, RuneStone data, int index)
        {
            Hero = hero;
            Index = index;
            // Level must exist before SetRuneStone runs, since that method calls Level.ChangeData
            // and SetLevel.
            Level = new RuneStoneLevel(data, 0);
            SetRuneStone(data);
        }

#region Description
        /// <summary>
        /// Fills each #Name# placeholder in the stone's description with its base value, followed
        /// by the intensify bonus when that bonus is non-zero. Each part can be wrapped in color
        /// markup.
        /// </summary>
        public string GetDescription(string baseColor, string plusColor)
        {
            string baseColorString = string.Empty;
            string baseColorEnd = string.Empty;
            string plusColorString = string.Empty;
            string plusColorEnd = string.Empty;
            // Both color arguments must be non-null. An empty string drops the markup around that
            // part.
            if (baseColor.Length > 0)
            {
                baseColorString = "[c]" + baseColor;
                baseColorEnd = "[-][/c]";
            }
            if (plusColor.Length > 0)
            {
                // The leading space appears only inside bonus markup. With both colors empty, base
                // Life 50 and bonus 10 render as "+50+10".
                plusColorString = " [c]" + plusColor;
                plusColorEnd = "[-][/c]";
            }

            var intensifyAttr = IntensifyAttr;
            var intensifyBuff = IntensifyBuff;
            StringBuilder sb = new StringBuilder(Data.Description);
            // The "0.#" format keeps at most one decimal, so 12.0 prints as "12" and 7.5 as "7.5".
            sb = sb.Replace("#Life#", baseColorString + "+" + Data.ExtraAttr.Life.ToString("0.#") + baseColorEnd + (intensifyAttr.Life == 0 ? string.Empty : plusColorString + "+" + intensifyAttr.Life.ToString("0.#") + plusColorEnd));
            sb = sb.Replace("#PAttack#", baseColorString + "+" + Data.ExtraAttr.PAttack.ToString("0.#") + baseColorEnd + (intensifyAttr.PAttack == 0 ? string.Empty : plusColorString + "+" + intensifyAttr.PAttack.ToString("0.#") + plusColorEnd));
            sb = sb.Replace("#MAttack#", baseColorString + "+" + Data.ExtraAttr.MAttack.ToString("0.#") + baseColorEnd + (intensifyAttr.MAttack == 0 ? string.Empty : plusColorString + "+" + intensifyAttr.MAttack.ToString("0.#") + plusColorEnd));
            sb = sb.Replace("#PArmor#", baseColorString + "+" + Data.ExtraAttr.PArmor.ToString("0.#") + baseColorEnd + (intensifyAttr.PArmor == 0 ? string.Empty : plusColorString + "+" + intensifyAttr.PArmor.ToString("0.#") + plusColorEnd));
            sb = sb.Replace("#MArmor#", baseColorString + "+" + Data.ExtraAttr.MArmor.ToString("0.#") + baseColorEnd + (intensifyAttr.MArmor == 0 ? string.Empty : plusColorString + "+" + intensifyAttr.MArmor.ToString("0.#") + plusColorEnd));
            sb = sb.Replace("#LifeHealing#", baseColorString + "+" + Data.ExtraAttr.LifeHealing.ToString("0.#") + baseColorEnd + (intensifyAttr.LifeHealing == 0 ? string.Empty : plusColorString + "+" + intensifyAttr.LifeHealing.ToString("0.#") + plusColorEnd));
            sb = sb.Replace("#MoveSpeed#", baseColorString + "+" + Data.ExtraAttr.MoveSpeed.ToString("0.#") + baseColorEnd + (intensifyAttr.MoveSpeed == 0 ? string.Empty : plusColorString + "+" + intensifyAttr.MoveSpeed.ToString("0.#") + plusColorEnd));
            sb = sb.Replace("#AttackRate#", baseColorString + "+" + Data.ExtraAttr.AttackRate.ToString("0.#") + baseColorEnd + (intensifyAttr.AttackRate == 0 ? string.Empty : plusColorString + "+" + intensifyAttr.AttackRate.ToString("0.#") + plusColorEnd));

            // SkillBoost is the only value given a percent sign, on both base and bonus.
            sb = sb.Replace("#SkillBoost#", baseColorString + "+" + Data.ExtraBuff.SkillBoost.ToString("0.#") + "%" + baseColorEnd + (intensifyBuff.SkillBoost == 0 ? string.Empty : plusColorString + "+" + intensifyBuff.SkillBoost.ToString("0.#") + "%" + plusColorEnd));
            sb = sb.Replace("#PCritical#", baseColorString + "+" + Data.ExtraBuff.PCritical.ToString("0.#") + baseColorEnd + (intensifyBuff.PCritical == 0 ? string.Empty : plusColorString + "+" + intensifyBuff.PCritical.ToString("0.#") + plusColorEnd));
            sb = sb.Replace("#MCritical#", baseColorString + "+" + Data.ExtraBuff.MCritical.ToString("0.#") + baseColorEnd + (intensifyBuff.MCritical == 0 ? string.Empty : plusColorString + "+" + intensifyBuff.MCritical.ToString("0.#") + plusColorEnd));
            sb = sb.Replace("#PVampirism#", baseColorString + "+" + Data.ExtraBuff.PVampirism.ToString("0.#") + baseColorEnd + (intensifyBuff.PVampirism == 0 ? string.Empty : plusColorString + "+" + intensifyBuff.PVampirism.ToString("0.#") + plusColorEnd));
            sb = sb.Replace("#MVampirism#", baseColorString + "+" + Data.ExtraBuff.MVampirism.ToString("0.#") + baseColorEnd + (intensifyBuff.MVampirism == 0 ? string.Empty : plusColorString + "+" + intensifyBuff.MVampirism.ToString("0.#") + plusColorEnd));
            sb = sb.Replace("#Dodge#", baseColorString + "+" + Data.ExtraBuff.Dodge.ToString("0.#") + baseColorEnd + (intensifyBuff.Dodge == 0 ? string.Empty : plusColorString + "+" + intensifyBuff.Dodge.ToString("0.#") + plusColorEnd));

            return sb.ToString();
        }
#endregion

        /// <summary>
        /// The checks run in priority order. Equipped wins, then owning at least one copy, then
        /// being fusable. In the last two cases the hero's level decides between the plain and the
        /// RequireLevel variant.
        /// </summary>
        public RuneStoneEquipState GetEquipState()
        {
            if (Equiped)
            {
                return RuneStoneEquipState.Equiped;
            }
            else if (Data.NowAmount >= 1)
            {
                return Hero.Level < Data.HeroLevel
                    ? RuneStoneEquipState.RequireLevel
                    : RuneStoneEquipState.CanEquip;
            }
            else
            {
                var state = Data.GetQuickFuseState();
                // A NoGold fuse state is reported as fusable, the same as CanBeFused.
                if (state == ItemFuseState.CanBeFused || state == ItemFuseState.NoGold)
                {
                    return Hero.Level < Data.HeroLevel 
                        ? RuneStoneEquipState.CanBeFusedRequireLevel
                        : RuneStoneEquipState.CanBeFused;
                }
                else
                {
                    return RuneStoneEquipState.NotHave;
                }
            }
        }
        
        public bool CanEquip
        {
            get
            {
                return GetEquipState() == RuneStoneEquipState.CanEquip;
            }
        }
        /// <summary>
        /// Sends the hero ID and slot index only when the state is CanEquip. Otherwise
        /// onDone(false) is called at once and nothing is sent.
        /// </summary>
        public void Equip(System.Action<bool> onDone = null)
        {
            if (CanEquip)
            {
                WsClient.Ins.AddPack(new PackItem
                {
                    M = "Hero",
                    A = "EquipRuneStone",
                    P = new JArray() { Hero.Data.ID, Index },
                    OnDone = onDone,
                    CallBack = (pack) =>
                    {
                        if (pack.Success)
                        {
                            // The flag is set first so the notify check sees the equipped state.
                            // Next the stone amount is taken from the server's first message
                            // value. Hero stats are recalculated last.
                            SetEquiped(true);
                            Data.SetAmount(pack.Msg[0].AsInt());
                            Hero.CalcProperty();
                        }
                    },
                }, false);
            }
            else if(onDone != null)
            {
                onDone(false);
            }
        }

      
        public void SetEquiped(bool isEquip)
        {
            // This guard makes repeated calls no-ops, so the notify check, OnEquipChange and the
            // wear event run only on a real change.
            if (Equiped != isEquip)
            {
                Equiped = isEquip;
                CheckNotify();
                if (OnEquipChange != null)
                    OnEquipChange();
                if (Equiped)
                {
                    // Only equipping sends the wear event; unequipping sends nothing.
                    Client.EventMgr.SendEvent(EventEnum.Hero_WearEquipment, new object[] { Hero.Data.ID, Index });
                }
            }
        }



        public PrimaryAttr IntensifyAttr
        {
            get
            {
                // The per-level bonus is scaled by the current intensify level through
                // PrimaryAttr's multiplication. TotalAttr adds the result to the base ExtraAttr.
                return Data.IntensifyAttr * (int)Level;
            }
        }

        public PrimaryAttr TotalAttr
        {
            get
            {
                return Data.ExtraAttr + IntensifyAttr;
            }
        }

        public ExtraBuff IntensifyBuff
        {
            get
            {
                // Scales ExtraBuff the same way as IntensifyAttr, and TotalBuff adds the result to
                // the base buff.
                return Data.IntensifyBuff * (int)Level;
            }
        }

        public ExtraBuff TotalBuff
        {
            get
            {
                return Data.ExtraBuff + IntensifyBuff;
            }
        }

        public RuneStoneIntensifier GetIntensifier()
        {
            return new RuneStoneIntensifier(this);
        }

        public bool CanIntensify
        {
            get
            {
                // Requires the stone to be equipped, its table to have more than level 0, and the
                // level to be below max.
                return Equiped && Level.MaxLevel != 0 && !Level.IsMaxLevel;
            }
        }





        public void SetRuneStone(RuneStone data)
        {
            if (Data != data)
            {
                // Moves the amount-change handler from the old data to the new, but only while
                // notification is on. This matches what the NotifyEnabled setter subscribed.
                if (Data != null && NotifyEnabled)
                    Data.OnAmountChange -= CheckNotify;
                Data = data;
                if (Data != null && NotifyEnabled)
                    Data.OnAmountChange += CheckNotify;
            }
            // These steps run even when the same data is passed, so this call always unequips and
            // resets to level 0. ChangeData loads the new rating's table before SetLevel(0) is
            // applied against it.
            SetEquiped(false);
            Level.ChangeData(Data);
            Level.SetLevel(0);
        }


        /// <summary>
        /// Notification is on exactly when a NotifyMark exists. Data must be set before toggling,
        /// since both branches use it.
        /// </summary>
        public bool NotifyEnabled
        {
            get
            {
                return NotifyMark != null;
            }
            set
            {
                if (value)
                {
                    // Enabling twice is a no-op, so handlers are never subscribed twice.
                    if (NotifyMark != null) return;
                    NotifyMark = new NotifyMark();
                    NotifyMark.SetParentNotify(Hero.NotifyMark);
                    Data.OnAmountChange += CheckNotify;
                    Hero.Level.OnLevelChange += OnHeroLevelChange;
                    // Evaluated right away so the mark reflects the current state without waiting
                    // for an event.
                    CheckNotify();
                }
                else
                {
                    if (NotifyMark == null) return;
                    Data.OnAmountChange -= CheckNotify;
                    Hero.Level.OnLevelChange -= OnHeroLevelChange;
                    NotifyMark.Reset();
                    NotifyMark = null;
                }
            }
        }

        /// <summary>
        /// The hero's level decides between the RequireLevel states and the equippable ones, so a
        /// level change can alter the mark.
        /// </summary>
        private void OnHeroLevelChange(int oldLevel, int newLevel)
        {
            CheckNotify();
        }

        private void CheckNotify()
        {
            if (NotifyEnabled)
            {
                var state = GetEquipState();
                // The mark is lit only for CanEquip and CanBeFused. The RequireLevel variants,
                // NotHave and Equiped leave it off.
                NotifyMark.ChangeNotify(state == RuneStoneEquipState.CanEquip || state == RuneStoneEquipState.CanBeFused);
            }
        }
    }
}
