/*
 * Tracks how many breach tickets of each tier are picked, under a shared cap. Each Add method
 * raises its tier and the total only while the total is below allMax and the tier count is below
 * the owned amount of that tier's item. Each Sub method lowers both only while the tier is above
 * zero, so changes made through these methods keep allCount equal to the sum of the three tiers.
 * Every method returns the tier's count after the call, which ArtifactBreachIcon stores as its
 * displayed count.
 */
namespace UI
{
    /// <summary>
    /// 神临丹使用数量
    /// </summary>
    internal class ArtifactTicketsCount
    {
        /// <summary>
        /// 初级使用数量
        /// </summary>
        public int lowCount;

        /// <summary>
        /// 中级使用数量
        /// </summary>
        public int midCount;

        /// <summary>
        /// 高级使用数量
        /// </summary>
        public int highCount;

        /// <summary>
        /// 总使用数量
        /// </summary>
        public int allCount;

        /// <summary>
        /// 总使用上限
        /// </summary>
        public int allMax;

        /// <summary>
        /// Items whose NowAmount caps each tier. The Add methods read them, so each must be set
        /// before the matching Add is called.
        /// </summary>
        public GameClient.ItemData lowItem;
        public GameClient.ItemData midItem;
        public GameClient.ItemData highItem;

        public ArtifactTicketsCount()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor(this);
            }
        }

        public int AddLowCount()
        {
            if (__Hotfix0_AddLowCount != null)
            {
                return __Hotfix0_AddLowCount(this);
            }

            // Example with allMax 3 and 5 low tickets owned: three calls return 1, 2 and 3, and a
            // fourth returns 3 unchanged. The cap is then full, so AddMidCount also returns its
            // count unchanged.
            if (allCount < allMax && lowCount < lowItem.NowAmount)
            {
                lowCount++;
                allCount++;
            }
            return lowCount;
        }

        public int SubLowCount()
        {
            if (__Hotfix0_SubLowCount != null)
            {
                return __Hotfix0_SubLowCount(this);
            }

            // The count never goes below zero; a call at zero returns 0 and leaves allCount alone.
            if (lowCount > 0)
            {
                lowCount--;
                allCount--;
            }
            return lowCount;
        }

        public int AddMidCount()
        {
            if (__Hotfix0_AddMidCount != null)
            {
                return __Hotfix0_AddMidCount(this);
            }

            if (allCount < allMax && midCount < midItem.NowAmount)
            {
                midCount++;
                allCount++;
            }
            return midCount;
        }

        public int SubMidCount()
        {
            if (__Hotfix0_SubMidCount != null)
            {
                return __Hotfix0_SubMidCount(this);
            }

            if (midCount > 0)
            {
                midCount--;
                allCount--;
            }
            return midCount;
        }

        public int AddHighCount()
        {
            if (__Hotfix0_AddHighCount != null)
            {
                return __Hotfix0_AddHighCount(this);
            }

            if (allCount < allMax && highCount < highItem.NowAmount)
            {
                highCount++;
                allCount++;
            }
            return highCount;
        }

        public int SubHighCount()
        {
            if (__Hotfix0_SubHighCount != null)
            {
                return __Hotfix0_SubHighCount(this);
            }

            if (highCount > 0)
            {
                highCount--;
                allCount--;
            }
            return highCount;
        }

        #region Hotfix
#pragma warning disable 1591
		/// <summary>
		/// Static hooks; while one is null, the matching method runs its own body.
		/// </summary>
		private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor = null;
		
		private static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_AddLowCount = null;
		private static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_SubLowCount = null;
		private static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_AddMidCount = null;
		private static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_SubMidCount = null;
		private static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_AddHighCount = null;
		private static XLua.__Gen_Hotfix_Delegate4 __Hotfix0_SubHighCount = null;
#pragma warning restore 1591
		#endregion
    }
}
