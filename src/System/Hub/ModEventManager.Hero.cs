/*
 * Adds OnGetNewHero, a plain delegate field outside the listener tables, so Reset does not clear
 * it.
 */
using System;

namespace GameClient
{
    public partial class ModEventManager
    {
        public Action<HeroData, ItemInfo> OnGetNewHero;
    }
}
