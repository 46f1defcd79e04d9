/*
 * Describes a transaction's item, with settable loading time, unloading time and price.
 */
namespace QuateRel
{
    public interface IStorageTransaction
    {
        Item Item { get; }

        float LoadingTime { get; set; }

        double Price { get; set; }

        float UnloadingTime { get; set; }
    }
}
