using System;

namespace GameClient
{
    public partial class EventMgr
    {
        public Action<HeroData, ItemInfo> OnGetNewHero;
    }
}
