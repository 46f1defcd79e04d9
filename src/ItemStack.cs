/*
 * Pairs an Item with an int count.
 */
namespace QuateRel
{
    public struct ItemStack
    {
        public Item Item;
        public int Count;
    }
}
