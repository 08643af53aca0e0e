/*
 * Pairs a donation cost item with the list of items it grants.
 */
using System.Collections.Generic;

namespace GameClient
{
    public class GuildDonate
    {
        public ItemInfo cost;
        public List<ItemInfo> items = new List<ItemInfo>();

        public GuildDonate(ItemInfo cost, List<ItemInfo> items)
        {
            this.cost = cost;
            // The list passed in replaces the one made by the field initializer.
            this.items = items;
        }
    }
}
