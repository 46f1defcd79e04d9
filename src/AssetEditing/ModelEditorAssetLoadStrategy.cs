/*
 * Limits asset loading for the model editor to JSON, locale and strings assets. The packs come
 * from the pack manager filtered to BasePack. Only the matching handlers are registered, and files
 * are chosen by extension alone.
 */
using System.Collections.Generic;
using System.Linq;
using QuateRel.AssetLoading.Handlers;
using QuateRel.AssetManagement;
using QuateRel.Localization.AssetLoading;

namespace QuateRel.AssetEditing
{
    public class ModelEditorAssetLoadStrategy : IAssetLibraryLoadStrategy
    {
        public IEnumerable<Pack> GetPacks()
        {
            // Only packs that are BasePack instances are offered to the library.
            return LazyManager<PackManager>.Current.GetPacks(PacksQuery.None).OfType<BasePack>();
        }

        public void RegisterHandlers()
        {
            Manager<AssetLibrary>.Current.RegisterHandler<JsonAssetHandler>();
            Manager<AssetLibrary>.Current.RegisterHandler<LocaleAssetHandler>();
            Manager<AssetLibrary>.Current.RegisterHandler<StringsAssetHandler>();
        }

        public bool ShouldLoad(Pack pack, string extension)
        {
            // The pack is not checked. The extension is compared exactly, with no leading dot and
            // no case folding, so "JSON" is not loaded.
            return extension == "json" || extension == "locale" || extension == "strings";
        }
    }
}
