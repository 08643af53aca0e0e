/*
 * Pairs an item definition with a count; the ID constructor resolves the item through Client.Item.
 * GetIcon returns a copy of the item's icon, so setting Amount leaves Data.Icon unchanged.
 */
namespace GameClient
{
    public class ItemInfo
    {
        public ItemInfo(int itemID, int amount = 0)
            : this(Client.Item[itemID], amount)
        {
        }

        public ItemInfo(ItemData data, int amount = 0)
        {
            Data = data;
            Amount = amount;
        }

        public ItemInfo(ItemInfo other)
        {
            Data = other.Data;
            Amount = other.Amount;
        }

        public ItemData Data;

        public cint Amount;

        public ItemIcon GetIcon()
        {
            return new ItemIcon(Data.Icon) {Amount = Amount};
        }
    }
}
