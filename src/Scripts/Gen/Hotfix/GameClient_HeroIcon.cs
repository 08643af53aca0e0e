/*
 * Extends CommonIcon with a rating suffix and an optional rank and level. The copy constructor
 * copies these three after the base copy, and each constructor then calls its own XLua hotfix
 * delegate when one is set.
 */
using XLua;


namespace GameClient
{
    public class HeroIcon : CommonIcon
    {
        public string RatingSuffix;
        public int? Rank;
        public int? Level;

        public HeroIcon()
        {
        if (_c__Hotfix0_ctor != null)
        {
            _c__Hotfix0_ctor(this);
        }
        }
        private static XLua.__Gen_Hotfix_Delegate0 _c__Hotfix0_ctor;
        public HeroIcon(HeroIcon other) : base(other)
        {
            this.RatingSuffix = other.RatingSuffix;
            this.Rank = other.Rank;
            this.Level = other.Level;
        if (_c__Hotfix1_ctor != null)
        {
            _c__Hotfix1_ctor(this,other);
        }
        }
        
        
        private static XLua.__Gen_Hotfix_Delegate9 _c__Hotfix1_ctor;
    }
}
