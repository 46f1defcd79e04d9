/*
 * Exposes an asset id plus settable refit flag and storage.
 */
namespace QuateRel.Storages;

public interface IRefitableStorageProvider
{
    int AssetId { get; }
    
    bool Refitable { get; set; }

    Storage Storage { get; set; }
}
