/*
 * Builds storage-transaction records that pair a cargo with a price and loading and unloading
 * times. Both Take overloads fill and return one shared static instance, so each call overwrites
 * the values seen through every earlier result.
 */
namespace QuateRel
{
    public class ItemTransaction : IStorageTransaction
    {
        private static readonly ItemTransaction _instance = new ItemTransaction();

        private ItemTransaction()
        {
        }

        public Cargo Cargo { get; set; }
        public Item Item => Cargo.Item;
        public float LoadingTime { get; set; }
        public double Price { get; set; }
        public float UnloadingTime { get; set; }

        public static ItemTransaction Take(Cargo cargo, double price = 0, float unloadingTime = 0, float loadingTime = 0)
        {
            // No new object is made, so a caller holding an earlier result must finish reading it
            // before anyone calls Take again.
            var result = _instance;
            result.Cargo = cargo;
            result.Price = price;
            result.UnloadingTime = unloadingTime;
            result.LoadingTime = loadingTime;
            return result;
        }

        public static ItemTransaction Take(Item item)
        {
            return Take(new Cargo(item));
        }
    }
}
