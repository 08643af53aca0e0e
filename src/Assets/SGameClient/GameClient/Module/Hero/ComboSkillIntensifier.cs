/*
 * Drives combo-skill upgrading by keeping the real skill info as target and a preview copy,
 * NowInfo, whose experience follows the materials picked so far. Materials come from soul stones
 * in the bag and are added or removed one unit at a time through AddMat and RemoveMat, which keep
 * usedMat, totalExp and TotalGold in step. Intensify sends the chosen items to the server. On a
 * successful reply it applies the server's exp, gold and item amounts, then rebuilds the material
 * list and zeroes the totals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XPlugin.Data.Json;

namespace GameClient
{
    /// <summary>
    /// 合体技强化
    /// </summary>
    public class ComboSkillIntensifier
    {
        //合体技信息
        public ComboSkillInfo NowInfo;
        //材料列表
        public List<CIntensifierMat> MatList;
        //总金币
        public int TotalGold;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="info"></param>
        public ComboSkillIntensifier(ComboSkillInfo info)
        {
            // target and NowInfo must be set before FindAvailableMat, because it checks target's
            // heroes and each material's constructor reads NowInfo to decide its bonus.
            target = info;
            NowInfo = new ComboSkillInfo(info.Data, 1, 0);
            // Copying target's level into a fresh info keeps the preview separate, so picking
            // materials never changes target.
            NowInfo.Level.SetValue(info.Level); //当前信息等级与目标等级相同
            FindAvailableMat();//所有可用材料列表
            usedMat = new List<ItemData>();
            // totalExp starts at the current exp, so each added material raises it cumulatively.
            totalExp = (int)NowInfo.Level.Exp;
            TotalGold = 0;
        }

        /// <summary>
        /// 使用的强化材料个数
        /// </summary>
        public int UsedMatCount
        {
            get { return usedMat.Count; }
        }

        /// <summary>
        /// 初始状态，检查是否可以进行强化
        /// </summary>
        /// <returns></returns>
        public ComboSkillIntensifyState GetInitState()
        {
            // These checks read the owned state and target; AddMat adds matching checks against
            // the preview.
            if (NowInfo.Data.MyInfo == null)
            {
                return ComboSkillIntensifyState.Locked;
            }

            if (target.Level.IsMaxLevel)
            {
                return ComboSkillIntensifyState.AlreadyMaxLevel;
            }

            if (target.Level.IsMaxExp)
            {
                return ComboSkillIntensifyState.ExpFull;
            }

            return ComboSkillIntensifyState.OK;
        }

        /// <summary>
        /// 强化状态
        /// </summary>
        /// <returns></returns>
        public ComboSkillIntensifyState GetIntensifyState()
        {
            var state = GetInitState();
            if (state != ComboSkillIntensifyState.OK) return state;

            // Beyond the initial checks, at least one unit must be chosen and the player must
            // afford the summed gold.
            if (UsedMatCount == 0)
            {
                return ComboSkillIntensifyState.MatNotUsed;
            }

            if (Client.Me.Gold.Amount < TotalGold)
            {
                return ComboSkillIntensifyState.NoGold;
            }

            return ComboSkillIntensifyState.OK;
        }

        /// <summary>
        /// 强化
        /// </summary>
        /// <returns></returns>
        public void Intensify(Action<bool> onDone = null)
        {
            if (GetIntensifyState() != ComboSkillIntensifyState.OK)
            {
                if (onDone != null) onDone(false);
                return;
            }

            JArray jmats = new JArray();

            // Packs usedMat into [itemId, count] pairs, merging only runs of consecutive equal
            // IDs; e.g. A, A, B, A becomes [A,2], [B,1], [A,1].
            for (int i = 0; i < usedMat.Count; ++i)
            {
                if (jmats.Count > 0 && jmats.Last.AsArray()[0] == usedMat[i].ID)
                {
                    jmats.Last.AsArray()[1] = jmats.Last.AsArray()[1].AsInt() + 1;
                }
                else
                {
                    jmats.Add(new JArray() { usedMat[i].ID, 1 });
                }
            }

            //发包，强化
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Hero",
                A = "UpgradeComboSkill",
                P = new JArray() { target.Data.ID, jmats },
                OnDone = onDone,
                CallBack = (pack) =>
               {
                   // The reply carries new exp, gold and item amounts in that order; on failure no
                   // local state changes.
                   if (pack.Success)
                   {
                       // The level is captured before applying the new exp so a level change can
                       // be detected and announced.
                       var oldLv = (int)target.Level;

                       target.Level.SetExp(pack.Msg[0].AsInt());
                       NowInfo.Level.SetValue(target.Level);

                       Client.Me.Gold.SetAmount(pack.Msg[1].AsInt()); //更新金币
                       Client.Bag.ApplyItemAmount(pack.Msg[2].AsArray()); //更新道具
                                                                          //重置强化材料
                       FindAvailableMat();
                       // Together with the rebuild above, this resets the selection; the new
                       // materials take Amount and TotalAmount from the updated bag, so UsedAmount
                       // restarts at zero.
                       usedMat.Clear();
                       totalExp = (int)NowInfo.Level.Exp;
                       TotalGold = 0;

                       if (oldLv != target.Level)
                       {
                           Client.EventMgr.SendEvent(EventEnum.Hero_UpgradeComboSkill, oldLv, (int)target.Level);
                       }
                   }
               }
            }, false);
        }

        //合体技信息
        private ComboSkillInfo target;
        //已使用的材料
        private List<ItemData> usedMat;
        //总经验
        private int totalExp;

        /// <summary>
        /// 查找所有可用的材料, 排序
        /// </summary>
        private void FindAvailableMat()
        {
            // Materials for this combo's own heroes come first, then all other soul stones, each
            // group in ascending AddExp.
            MatList = new List<CIntensifierMat>();
            var tmpList = new List<CIntensifierMat>();

            foreach (var info in Client.Bag.GetEnumerator())
            {
                //碎片
                if (info.Data.ItemType == ItemType.SoulStone)
                {
                    var intensifier = new CIntensifierMat(this, info);
                    var soulData = (SoulStone)info.Data;
                    if (target.Data.CheckHero(soulData.Hero.ID))
                    {
                        MatList.Add(intensifier);
                    }
                    else
                    {
                        tmpList.Add(intensifier);
                    }
                }
            }

            MatList.Sort((lhs, rhs) => {
                // Orders by ascending AddExp; comparing an object with itself returns 0.
                if (lhs == rhs) return 0;
                return lhs.AddExp - rhs.AddExp;
            });

            tmpList.Sort((lhs, rhs) => {
                if (lhs == rhs) return 0;
                return lhs.AddExp - rhs.AddExp;
            });

            MatList.AddRange(tmpList);
        }

        /// <summary>
        /// 添加强化材料
        /// </summary>
        /// <param name="mat"></param>
        /// <returns></returns>
        internal ComboSkillIntensifyState AddMat(CIntensifierMat mat)
        {
            var state = GetInitState();
            if (state != ComboSkillIntensifyState.OK) return state;

            // The preview counts units already added, so adding stops once the chosen experience
            // reaches the level or exp cap.
            if (NowInfo.Level.IsMaxLevel)
            {
                return ComboSkillIntensifyState.AlreadyMaxLevel;
            }

            if (NowInfo.Level.IsMaxExp)
            {
                return ComboSkillIntensifyState.ExpFull;
            }

            // Amount counts units still unspent; at zero no more can be taken from this stack.
            if (mat.Amount <= 0)
            {
                return ComboSkillIntensifyState.MatUsedOut;
            }

            mat.Amount -= 1;
            usedMat.Add(mat.Data);
            totalExp += mat.AddExp;
            TotalGold += mat.CostGold;
            // Setting exp on the preview recomputes its level, so the result can be shown before
            // sending.
            NowInfo.Level.SetExp(totalExp);

            return ComboSkillIntensifyState.OK;
        }

        /// <summary>
        /// 移除强化材料
        /// </summary>
        /// <param name="mat"></param>
        /// <returns></returns>
        internal ComboSkillIntensifyState RemoveMat(CIntensifierMat mat)
        {
            // A material with no units spent has nothing to give back.
            if (mat.UsedAmount == 0)
            {
                return ComboSkillIntensifyState.MatNotUsed;
            }

            mat.Amount += 1;
            // List.Remove drops the first entry equal to mat.Data, and the totals fall by the same
            // per-unit values AddMat added.
            usedMat.Remove(mat.Data);
            totalExp -= mat.AddExp;
            TotalGold -= mat.CostGold;
            NowInfo.Level.SetExp(totalExp);

            return ComboSkillIntensifyState.OK;
        }
    }
}
