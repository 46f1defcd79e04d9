/*
 * Tells the asset library which packs to read, which file extensions to take from each, and which
 * asset handlers to register for the main menu. Packs come from PackManager with PacksQuery.None.
 * The extension filter defers to AssetExtensionsToLoadManager.
 */
using System.Collections.Generic;
using QuateRel.AssetLoading;
using QuateRel.AssetLoading.Handlers;
using QuateRel.AssetLoading.Patching;
using QuateRel.AssetManagement;
using QuateRel.Audio;
using QuateRel.Localization.AssetLoading;
using QuateRel.Researches.AssetLoading;
using QuateRel.Theming;

namespace QuateRel.MainMenu {
    public class MainMenuAssetLoadStrategy : IAssetLibraryLoadStrategy {
        public IEnumerable<Pack> GetPacks() => LazyManager<PackManager>.Current.GetPacks(PacksQuery.None);

        public bool ShouldLoad(Pack pack, string extension) {
            // A BasePack loads every extension. Any other pack loads only the extensions in its
            // set, which starts from defaults such as json and locale until Set changes it.
            return pack is BasePack || LazyManager<AssetExtensionsToLoadManager>.Current.ShouldLoad(pack.Id, extension);
        }

        /// <summary>
        /// Each handler type is registered on the current AssetLibrary, so this must run after
        /// AssetLibrary is initialized.
        /// </summary>
        public void RegisterHandlers() {
            Manager<AssetLibrary>.Current.RegisterHandler<JsonAssetHandler>();
            Manager<AssetLibrary>.Current.RegisterHandler<UriBindingCollectionAssetHandler>();
            Manager<AssetLibrary>.Current.RegisterHandler<AssetPatchAssetHandler>();
            Manager<AssetLibrary>.Current.RegisterHandler<LocaleAssetHandler>();
            Manager<AssetLibrary>.Current.RegisterHandler<StringsAssetHandler>();
            Manager<AssetLibrary>.Current.RegisterHandler<CurrencyAssetHandler>();

            Manager<AssetLibrary>.Current.RegisterHandler<WavAssetHandler>();
            Manager<AssetLibrary>.Current.RegisterHandler<OggAssetHandler>();

            Manager<AssetLibrary>.Current.RegisterHandler<ThemeAssetHandler>();
            Manager<AssetLibrary>.Current.RegisterHandler<PlaylistAssetHandler>();
            Manager<AssetLibrary>.Current.RegisterHandler<ResearchAssetHandler>();
            Manager<AssetLibrary>.Current.RegisterHandler<NamesAssetHandler>();
        }
    }
}
