/*
 * Holds one item's configuration, read from a SQLite row, and ties it to the player's live bag
 * entry through Client.Bag. InitFusionData adds the fusion recipe afterwards: it records each
 * material and adds this item to that material's ParentList. When a count changes,
 * OnNowAmountChange walks ParentList upward and clears each parent's cached FusedAmount and
 * QuickFuseGold, so GetQuickFuseState recomputes them through the recursive CheckCanFuse. Fusion
 * goes to the server through WsClient, and local counts and gold are set only from the server's
 * reply.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;
using XPlugin.Data.Json;
using XPlugin.Data.SQLite;

namespace GameClient
{
    public class ItemData
    {
        public int ID;
        public string Name;
        public ItemIcon Icon;
        public string Description;
        public string Story;
        public ItemClass ItemClass;
        public ItemType ItemType;
        public cint MaxAmount;
        public cfloat ItemParam;
        public cint Rating;
        public bool InBag;
        public ItemGetWay GetWay;
        public string GetWayDesc;
        public bool CanSell;
        public cint SellingPrice;
        public cint IntensifyExp;
        public cint IntensifyGold;
        public bool CanGive;
        public ItemInfo GiveCost;
        
        public BagItemInfo MyInfo
        {
            // Looked up by ID on every access; a null result means the bag has no entry for this
            // item, which NowAmount treats as zero.
            get { return Client.Bag[ID]; }
        }

        public int NowAmount
        {
            get
            {
                BagItemInfo info = MyInfo;
                if (info != null)
                {
                    return info.Amount;
                }

                return 0;
            }
        }

        public int TotalAmount
        {
            get
            {
                // A negative FusedAmount marks the fusion cache as stale. GetQuickFuseState sets
                // it to 0 or 1, so the total adds at most one unit that could be fused.
                if (FusedAmount < 0)
                {
                    GetQuickFuseState();
                }
                return NowAmount + FusedAmount;
            }
        }

        /// <summary>
        /// 数量发生改变
        /// </summary>
        public event Action OnAmountChange;

        /// <summary>
        /// Unlike SetAmount, this creates a bag entry even when delta is zero or negative, then
        /// returns what the entry's ChangeAmount reports.
        /// </summary>
        public bool ChangeAmount(int delta)
        {
            var info = MyInfo;
            if(info == null)
            {
                info = Client.Bag.AcquireItemInfo(ID);
            }
            return info.ChangeAmount(delta);
        }

        public void SetAmount(int amount)
        {
            var info = MyInfo;
            if(info == null)
            {
                // Setting zero or less on an item with no bag entry does nothing, so no empty
                // entry is created.
                if(amount <= 0)
                {
                    return;
                }
                info = Client.Bag.AcquireItemInfo(ID);
            }
            
            info.SetAmount(amount);
        }

        #region 方法

        public virtual string GetDescription()
        {
            return Description;
        }

        /// <summary>
        /// 重复的卡牌，卡牌碎片用于展示时，判断并显示需求标记
        /// </summary>
        public bool IsInDemand()
        {
            // Only rune stones and fragments are checked. The result is true when any hero holds
            // an unequipped rune stone whose data is this item, or the item this one fuses into.
            if (this.ItemClass == ItemClass.RuneStone || this.ItemClass == ItemClass.Fragment)
            {
                //遍历英雄
                foreach (var hero in Client.Me.GetHeroEnumerator())
                {
                    foreach (var rs in hero.RuneStones)
                    {
                        if(rs.Equiped) continue;
                        if(ID == rs.Data.ID)
                            return true;
                        
                        // Only the first registered parent is compared, so a material used by
                        // several recipes matches just that one.
                        if(ParentList.Count >0 && ParentList[0].ID == rs.Data.ID)
                            return true;
                        
                    }
                }
            }
            return false;
        }
        
        #endregion

        #region 配合配置合成

        /// <summary>
        /// 合成需要的金币消耗
        /// </summary>
        public int FusionGoldCost;
        /// <summary>
        /// 合成需要的合成材料
        /// </summary>
        public List<ItemData> SubItems = new List<ItemData>();
        /// <summary>
        /// 合成需要的材料数量
        /// </summary>
        public List<int> SubItemAmount = new List<int>();

        /// <summary>
        /// 合成次数
        /// </summary>
        public int FusedAmount = -1;
        /// <summary>
        /// 一键合成花费的金币，如果是-1说明将计算此值
        /// </summary>
        public int QuickFuseGold = -1;

        

        /// <summary>
        /// Checks the direct materials before gold, so a player short of both gets NeedSubItem.
        /// Missing materials that could be fused are not considered here, unlike in
        /// GetQuickFuseState. SubItems and SubItemAmount are filled together and must stay the same
        /// length.
        /// </summary>
        public ItemFuseState GetFuseState()
        {
            for (int i = 0; i < SubItems.Count; i++)
            {
                if (SubItems[i].NowAmount < SubItemAmount[i])
                {
                    return ItemFuseState.NeedSubItem;
                }
            }

            if (Client.Me.Gold.Amount < FusionGoldCost)
            {
                return ItemFuseState.NoGold;
            }

            return ItemFuseState.CanBeFused;
        }

        public void Fuse(Action<bool> onDone = null)
        {
            if (GetFuseState() != ItemFuseState.CanBeFused)
            {
                if(onDone != null)
                    onDone(false);
                return;
            }
            DoFuse(onDone);
        }

        /// <summary>
        /// Queues one FuseItem request, and onDone travels with the pack. On success, each material
        /// is first reduced locally by its recipe amount. The reply's first value then becomes this
        /// item's count and its second the player's gold.
        /// </summary>
        protected void DoFuse(Action<bool> onDone = null)
        {
            WsClient.Ins.AddPack(new PackItem()
            {
                M = "Bag",
                A = "FuseItem",
                P = new JArray { ID },
                OnDone = onDone,
                CallBack = (pack) =>
                {
                    if (pack.Success)
                    {
                        for (int i = 0; i < SubItems.Count; i++)
                        {
                            SubItems[i].ChangeAmount(-SubItemAmount[i]);
                        }

                        SetAmount(pack.Msg[0].AsInt());
                        Client.Me.Gold.SetAmount(pack.Msg[1].AsInt());

                        Client.EventMgr.SendEvent(EventEnum.Item_Fuse, ID);
                    }
                },
            });
        }

        /// <summary>
        /// Asks CheckCanFuse whether one more than the current count can be reached through nested
        /// fusion. The results are cached until OnSubItemChange resets both fields to -1.
        /// </summary>
        public ItemFuseState GetQuickFuseState()
        {
            if (FusedAmount < 0)
            {
                Dictionary<int, int> usedItems = new Dictionary<int, int>();
                if (CheckCanFuse(NowAmount + 1, usedItems: usedItems))
                {
                    FusedAmount = 1;
                    // CheckCanFuse always creates the gold item's key, so this lookup holds the
                    // total gold cost of the whole fusion tree.
                    QuickFuseGold = usedItems[Client.Me.Gold.Data.ID];
                }
                else
                {
                    FusedAmount = 0;
                    QuickFuseGold = 0;
                }
            }
            if (FusedAmount < 1)
            {
                return ItemFuseState.NeedSubItem;
            }
            if (Client.Me.Gold.Amount < QuickFuseGold)
            {
                return ItemFuseState.NoGold;
            }
            return ItemFuseState.CanBeFused;
        }

        public void QuickFuse(Action<bool> onDone = null)
        {
            List<ItemData> fuseList = new List<ItemData>();
            // CheckCanFuse appends materials before the items made from them. Queuing one DoFuse
            // per entry therefore fuses the deepest materials first, and AddBatchCallback carries
            // onDone for the whole batch.
            if (!CheckCanFuse(NowAmount + 1, fuseList: fuseList) || fuseList.Count == 0)
            {
                if (onDone != null)
                    onDone(false);
                return;
            }
            foreach (var item in fuseList)
            {
                item.DoFuse();
            }
            WsClient.Ins.AddBatchCallback(onDone);
        }

        /// <summary>
        /// Recursively tests whether amount units of this item can come from stock plus fusion. One
        /// usedItems map is shared across the whole tree, so stock claimed by one branch is not
        /// counted again by another. The map holds claimed units per item ID, and the planned gold
        /// cost under the gold item's ID.
        /// </summary>
        protected bool CheckCanFuse(int amount = 1, List<ItemData> fuseList = null, Dictionary<int, int> usedItems = null)
        {
            int usedCount = 0;
            if (usedItems == null)
            {
                usedItems = new Dictionary<int, int>();
            }
            else
            {
                usedItems.TryGetValue(ID, out usedCount);
            }
            
            if(!usedItems.ContainsKey(Client.Me.Gold.Data.ID))
            {
                usedItems[Client.Me.Gold.Data.ID] = 0;
            }

            int nowCount = NowAmount;
            // Example: amount 3 with NowAmount 2 and nothing claimed gives fuseCount 1. If 1 of
            // the 2 was already claimed elsewhere, fuseCount is 2.
            int fuseCount = amount - (nowCount - usedCount);
            if (fuseCount <= 0)
            {
                // Free stock is enough, so claim amount more units and stop recursing.
                usedItems[ID] = usedCount + amount;
                return true;
            }
            // Stock falls short, so all of it is claimed and the shortfall has to be fused. A zero
            // count writes no entry.
            if (nowCount > 0) usedItems[ID] = nowCount;

            // An item with no recipe cannot cover a shortfall.
            if (SubItems.Count == 0)
            {
                return false;
            }

            bool result = true;
            for (int i = 0; i < SubItems.Count; i++)
            {
                // Each material needs fuseCount times its recipe amount. The first material that
                // fails ends the loop, and claims already written by earlier materials remain in
                // usedItems.
                if(!SubItems[i].CheckCanFuse(fuseCount * SubItemAmount[i], fuseList, usedItems))
                {
                    result = false;
                    break;
                }
            }
            
            if (result)
            {
                if (fuseList != null)
                {
                    for (int i = 0; i < fuseCount; i++)
                    {
                        fuseList.Add(this);
                    }
                }
                // Gold adds up across the tree. Example: fusing 2 of an item whose FusionGoldCost
                // is 100 adds 200 to the gold entry.
                usedItems[Client.Me.Gold.Data.ID] += fuseCount * FusionGoldCost;
            }
            return result;
        }

        #endregion
        
        #region 道具的使用
        
        /// <summary>
        /// 同步数据
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="items"></param>
        public virtual void Sync(JArray arr, List<RewardItemInfo> items)
        {
            // The base type reads element 1 of arr as the new bag count; subclasses can override
            // this to read more.
            SetAmount(arr[1].AsInt());
        }

        /// <summary>
        /// 可以能道具图标被获得时的UI操作
        /// </summary>
        /// <param name="info"></param>
        public virtual void OnUIGet(RewardItemInfo info)
        {
        }
        
        /// <summary>
        /// 使用该道具
        /// </summary>
        /// <param name="amount">使用数量</param>
        /// <param name="args">额外使用参数</param>
        /// <param name="onDone">完成回调，成功与否</param>
        public virtual void OnUse(int amount, object[] args = null, Action<bool> onDone = null)
        {
            // Items can't be used by default, so onDone, if given, gets false at once.
            if (onDone != null)
            {
                onDone(false);
            }
        }
        
        #endregion

        #region 配置表数据

        public List<ItemData> ParentList = new List<ItemData>();

        public List<CampaignData> DroppedCampaigns = new List<CampaignData>();

        /// <summary>
        /// Reads up to three optional SubItemN_ID columns. Each one present adds the material with
        /// its SubItemN_Amount and registers this item in the material's ParentList. Every
        /// referenced ID must already resolve through Client.Item.
        /// </summary>
        public void InitFusionData(SqliteDataReader reader)
        {
            FusionGoldCost = reader.GetValue<int>("GoldCost");
            for (int i = 1; i <= 3; i++)
            {
                var subItemID = reader.GetNullable<int>(string.Format("SubItem{0}_ID", i));
                if (subItemID != null)
                {
                    var subItem = Client.Item[subItemID.Value];
                    subItem.ParentList.Add(this);
                    this.SubItems.Add(subItem);
                    this.SubItemAmount.Add(reader.GetValue<int>(string.Format("SubItem{0}_Amount", i)));
                }
            }
        }
        
        #endregion

        #region 从数据构造道具
        /// <summary>
        /// Fills the fields from one row. ItemParam is read with OptValue, while the other columns
        /// use GetValue. GiveCost stays null when GiveCostID is null.
        /// </summary>
        public ItemData(SqliteDataReader reader)
        {
            this.ID = reader.GetValue<int>("ID");
            this.Name = reader.GetValue<string>("Name");
            
            this.Description = reader.GetValue<string>("Description");
            this.Story = reader.GetValue<string>("Story");
            this.ItemClass = (ItemClass)reader.GetValue<int>("ItemClass");
            this.ItemType = (ItemType)reader.GetValue<int>("ItemType");
            this.MaxAmount = reader.GetValue<int>("MaxAmount");
            this.ItemParam = reader.OptValue<float>("ItemParam");
            this.Rating = reader.GetValue<int>("Rating");

            this.InBag = reader.GetValue<bool>("InBag");
            this.GetWay = (ItemGetWay)reader.GetValue<int>("GetWay");
            this.GetWayDesc = reader.GetValue<string>("GetWayDesc");
            this.CanSell = reader.GetValue<bool>("CanSell");
            this.SellingPrice = reader.GetValue<int>("SellingPrice");
            //英雄装备特有
            this.IntensifyExp = reader.GetValue<int>("IntensifyExp");
            this.IntensifyGold = reader.GetValue<int>("IntensifyGold");

            this.CanGive = reader.GetValue<bool>("CanGive");
            var giveCostID = reader.GetNullable<int>("GiveCostID");
            if (giveCostID != null)
            {
                this.GiveCost = new ItemInfo(giveCostID.Value, reader.GetValue<int>("GiveCostAmount"));
            }


            this.Icon = new ItemIcon();
            this.Icon.Content = Client.Icon[reader.GetNullable<int>("Icon")];
            // Fragments and soul stones get a corner mark, chosen by a misc config value, and a
            // clipped image. Every other class keeps IsClip false.
            switch (this.ItemClass)
            {
                case ItemClass.Fragment:
                    this.Icon.Mark = Client.Icon[Client.System.GetMiscValue<int>("Item.FragmentMark")];
                    this.Icon.IsClip = true;
                    break;
                case ItemClass.SoulStone:
                    this.Icon.Mark = Client.Icon[Client.System.GetMiscValue<int>("Item.SoulStoneMark")];
                    this.Icon.IsClip = true;
                    break;
            }

            // IsClip chooses which of the rating's two frames is used; Rating must be a key in
            // Client.Item.Ratings.
            if (this.Icon.IsClip)
            {
                this.Icon.Frame = Client.Item.Ratings[this.Rating].ClipFrame;
            }
            else
            {
                this.Icon.Frame = Client.Item.Ratings[this.Rating].NormalFrame;
            }
        }
        #endregion

        //道具数量发生改变，通知上层监听者
        public void OnNowAmountChange()
        {
            // Each parent clears its fusion cache and then recurses up its own ParentList. Every
            // recipe that uses this item directly or indirectly is therefore reset before
            // OnAmountChange fires.
            foreach (var item in ParentList)
            {
                item.OnSubItemChange();
            }
            if(OnAmountChange != null)
                OnAmountChange();
        }

        protected void OnSubItemChange()
        {
            // A value of -1 makes TotalAmount and GetQuickFuseState recompute on their next read.
            this.FusedAmount = -1;
            this.QuickFuseGold = -1;
            OnNowAmountChange();
        }
    }
}
