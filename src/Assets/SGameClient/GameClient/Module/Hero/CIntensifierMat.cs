/*
 * Wraps one soul-stone bag item as an upgrade material for a combo-skill intensifier, pricing each
 * unit in experience and gold from misc settings and tracking how many units are still unspent.
 * Add and Remove hand the material to the owning intensifier, which changes Amount, so UsedAmount
 * is always measured against the amount seen at construction.
 */
namespace GameClient
{
    /// <summary>
    /// 强化材料
    /// </summary>
    public class CIntensifierMat : ItemInfo
    {
        //材料添加的经验
        public int AddExp;
        //材料消耗的金币数
        public int CostGold;
        //可用总量
        public int TotalAmount;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="intensifier"></param>
        /// <param name="info"></param>
        public CIntensifierMat(ComboSkillIntensifier intensifier, ItemInfo info) : base(info)
        {
            this.intensifier = intensifier;
            TotalAmount = Amount;
            CostGold = Client.System.GetMiscValue<int>("Hero.UpgradeComboSkillCost");
            AddExp = Client.System.GetMiscValue<int>("Hero.AddComboSkillExp_a");

            // The cast throws if the item is not a soul stone; the intensifier only builds
            // materials from soul-stone items.
            var soulStone = (SoulStone)info.Data;
            // The bonus applies when the stone's hero belongs to this combo; e.g. base 10 and
            // multiplier 2 give 20 exp per unit.
            if (intensifier.NowInfo.Data.CheckHero(soulStone.Hero.ID))
            {
                //可以叠加经验
                AddExp *= Client.System.GetMiscValue<int>("Hero.AddComboSkillExp_b");
            }
        }

        //已用数量
        public int UsedAmount
        {
            get
            {
                return TotalAmount - Amount;
            }
        }

        /// <summary>
        /// 向强化器添加
        /// </summary>
        /// <returns></returns>
        public ComboSkillIntensifyState Add()
        {
            return intensifier.AddMat(this);
        }

        /// <summary>
        /// 从强化器移除
        /// </summary>
        /// <returns></returns>
        public ComboSkillIntensifyState Remove()
        {
            return intensifier.RemoveMat(this);
        }

        //强化器
        private ComboSkillIntensifier intensifier;
    }
}
