/*
 * Runs a preview session for intensifying one equipped rune stone. NowInfo is a copy of the target
 * whose level follows the exp of the materials picked so far. MatList holds bag items that give
 * intensify exp, and IntensifierMat.Add/Remove route to AddMat/RemoveMat to adjust the chosen
 * list, exp and gold. Intensify sends the chosen materials to the server. On success it syncs the
 * target, gold and bag, then resets the session to the new state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class RuneStoneIntensifier
    {
        /// <summary>
        /// Preview copy of the target. Its level changes as materials are added or removed, while
        /// the target stays unchanged until the server replies.
        /// </summary>
        public RuneStoneInfo NowInfo;
        public List<IntensifierMat> MatList;
        public int TotalGold;


        private RuneStoneInfo target;
        /// <summary>
        /// One entry per material unit, in the order added, so the same item can appear several
        /// times.
        /// </summary>
        private List<ItemData> usedMat;
        /// <summary>
        /// Cumulative exp of the preview, starting from the target's current exp.
        /// </summary>
        private int totalExp;

        public RuneStoneIntensifier(RuneStoneInfo info)
        {
            target = info;
            NowInfo = new RuneStoneInfo(info.Hero, info.Data, info.Index);
            // Copies the target's level and exp into the preview, which starts at level 0 from its
            // constructor.
            NowInfo.Level.SetValue(info.Level);
            FindAvailableMat();
            usedMat = new List<ItemData>();
            totalExp = (int)NowInfo.Level.Exp;
            TotalGold = 0;
        }

        #region 使用材料
        public int UsedMatCount
        {
            get
            {
                return usedMat.Count;
            }
        }

        /// <summary>
        /// Checks the target, not the preview, so materials picked cannot change this result.
        /// </summary>
        public RuneStoneIntensifyState GetInitState()
        {
            if (target.Level.MaxLevel == 0)
            {
                return RuneStoneIntensifyState.CanNotIntensify;
            }
            else if (target.Level.IsMaxLevel)
            {
                return RuneStoneIntensifyState.AlreadyMaxLevel;
            }
            else
            {
                return RuneStoneIntensifyState.OK;
            }
        }

        public RuneStoneIntensifyState GetIntensifyState()
        {
            var state = GetInitState();
            if (state != RuneStoneIntensifyState.OK)
                return state;
            // These checks run only once the target itself can be intensified.
            if (UsedMatCount == 0)
            {
                return RuneStoneIntensifyState.MatNotUsed;
            }
            else if (Client.Me.Gold.Amount < TotalGold)
            {
                return RuneStoneIntensifyState.NoGold;
            }
            else
            {
                return RuneStoneIntensifyState.OK;
            }
        }

        public void Intensify(System.Action<bool> onDone = null)
        {
            if (GetIntensifyState() != RuneStoneIntensifyState.OK)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }

            var matPack = new JArray();
            // Groups units into [id, count] pairs, merging only consecutive equal IDs. For
            // example, usedMat A, A, B, A becomes [A,2], [B,1], [A,1].
            for (int i = 0; i < usedMat.Count; i++)
            {
                if (matPack.Count > 0 && matPack.Last.AsArray()[0] == usedMat[i].ID)
                {
                    matPack.Last.AsArray()[1] = matPack.Last.AsArray()[1].AsInt() + 1;
                }
                else
                {
                    matPack.Add(new JArray() { usedMat[i].ID, 1 });
                }
            }

            WsClient.Ins.AddPack(new PackItem
            {
                M = "Hero",
                A = "IntensifyRuneStone",
                P = new JArray() { target.Hero.Data.ID, target.Index, matPack },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        // The old level is captured before SetExp so a level change can be
                        // detected afterwards.
                        int oldlevel = target.Level;
                        // The server's first value is the new exp, the second is the gold amount
                        // and the third is the bag item amounts.
                        target.Level.SetExp(pack.Msg[0].AsInt());
                        NowInfo.Level.SetValue(target.Level);
                        Client.Me.Gold.SetAmount(pack.Msg[1].AsInt());
                        Client.Bag.ApplyItemAmount(pack.Msg[2].AsArray());
                        // Rebuilds MatList from the updated bag with fresh IntensifierMat objects,
                        // so entries held from the earlier list no longer belong to it.
                        FindAvailableMat();
                        usedMat.Clear();
                        totalExp = (int)NowInfo.Level.Exp;
                        TotalGold = 0;
                        // The intensify event carries the old and new level, and is sent only when
                        // the level changed.
                        if (oldlevel != target.Level)
                        {
                            Client.EventMgr.SendEvent(EventEnum.Hero_IntensifyEquipment, new object[] { target.Hero.Data.ID, target.Index, oldlevel, (int)target.Level });
                        }
                    }
                },
            }, false);
        }

        #endregion

        #region 寻找可用材料
        /// <summary>
        /// Collects every bag item with positive IntensifyExp. Items of type IntensifyMat come
        /// first, then all others, each group in ascending IntensifyExp.
        /// </summary>
        private void FindAvailableMat()
        {
            MatList = new List<IntensifierMat>();
            //临时List
            var tmp = new List<IntensifierMat>();
            foreach (var item in Client.Bag.GetEnumerator())
            {
                if (item.Data.IntensifyExp > 0)
                {
                    var mat = new IntensifierMat(this, item);
                    if (mat.Data.ItemType == ItemType.IntensifyMat)
                    {
                        MatList.Add(mat);
                    }
                    else
                    {
                        tmp.Add(mat);
                    }
                }
            }

            //进行排序
            MatList.Sort(
               (lhs, rhs) =>
               {
                   if (lhs == rhs)
                       return 0;
                   return lhs.Data.IntensifyExp - rhs.Data.IntensifyExp;
               }
            );

            //进行排序
            tmp.Sort(
               (lhs, rhs) =>
               {
                   if (lhs == rhs)
                       return 0;
                   return lhs.Data.IntensifyExp - rhs.Data.IntensifyExp;
               }
            );

            // The other items are appended after the sort so they always follow the dedicated
            // materials.
            MatList.AddRange(tmp);
        }
        #endregion

        #region 添加 and 移除
        /// <summary>
        /// Refuses when the preview is already at max level or this material has no units left.
        /// Otherwise it takes one unit and adds its exp and gold. For example, exp 80 plus a
        /// 50-exp, 100-gold unit gives totalExp 130 and TotalGold 100.
        /// </summary>
        internal RuneStoneIntensifyState AddMat(IntensifierMat mat)
        {
            if (NowInfo.Level.IsMaxLevel)
            {
                return RuneStoneIntensifyState.ExpFull;
            }
            else if (mat.Amount <= 0)
            {
                return RuneStoneIntensifyState.MatUsedOut;
            }
            mat.Amount -= 1;
            usedMat.Add(mat.Data);

            totalExp += (int)mat.Data.IntensifyExp;
            TotalGold += (int)mat.Data.IntensifyGold;
            // SetExp recomputes the preview level from the new cumulative exp.
            NowInfo.Level.SetExp(totalExp);
            return RuneStoneIntensifyState.OK;
        }

        /// <summary>
        /// Undoes one AddMat for this material, and refuses when none of it is in use.
        /// </summary>
        internal RuneStoneIntensifyState RemoveMat(IntensifierMat mat)
        {
            if (mat.UsedAmount == 0)
            {
                return RuneStoneIntensifyState.MatNotUsed;
            }
            mat.Amount += 1;
            // Removes the first matching entry, which may not be the one added last.
            usedMat.Remove(mat.Data);

            totalExp -= (int)mat.Data.IntensifyExp;
            TotalGold -= (int)mat.Data.IntensifyGold;
            NowInfo.Level.SetExp(totalExp);
            return RuneStoneIntensifyState.OK;
        }
        #endregion
    }

    public class IntensifierMat : ItemInfo
    {
        private RuneStoneIntensifier intensifier;
        /// <summary>
        /// Snapshot of the bag amount when the entry was built. Amount then counts down as units
        /// are added.
        /// </summary>
        public int TotalAmount;
        public IntensifierMat(RuneStoneIntensifier intensifier, ItemInfo info)
            : base(info)
        {
            this.intensifier = intensifier;
            TotalAmount = (int)Amount;
        }

        /// <summary>
        /// With 5 in the bag and two units added, Amount is 3 and this returns 2.
        /// </summary>
        public int UsedAmount
        {
            get
            {
                return TotalAmount - (int)Amount;
            }
        }

        public RuneStoneIntensifyState Add()
        {
            return intensifier.AddMat(this);
        }

        public RuneStoneIntensifyState Remove()
        {
            return intensifier.RemoveMat(this);
        }
    }
}
