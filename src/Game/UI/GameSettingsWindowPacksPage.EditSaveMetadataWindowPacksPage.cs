/*
 * A pack page with toggles for a save: it sets the enabled pack ids to the save's found packs,
 * lists the missing packs first, then lists installed packs sorted by title.
 */
using System.Collections.Generic;
using System.Linq;
using QuateRel.AssetManagement;
using QuateRel.Serialization;

namespace QuateRel.Game.UI
{
    public class EditSaveMetadataWindowPacksPage : GameSettingsWindowPacksPage
    {
        public override bool CanEditSettings => false;

        public override bool CanToggle => true;

        public override bool IsPersistent => false;

        protected override bool HasFooter => true;

        public void Initialize(IEnumerable<PackId> packs, IEnumerable<ExtendedSaveMetadata.SaveMetadataPack> missingPacks)
        {
            InitializePage();
            // A HashSet so the Where filter below can test membership cheaply; the same set
            // becomes the enabled pack ids.
            var packIds = packs.ToHashSet();
            EnabledPacksPerSaveHelper.SetEnabledPackIds(packIds);
            foreach (var missingPack in missingPacks)
                AddItem(missingPack);
            // The query includes disabled packs, and a pack is kept when it is enabled or its id
            // is in the save's set.
            foreach (var pack in LazyManager<PackManager>.Current
                         .GetPacks(PacksQuery.IncludeDisabled)
                         .Where(x => x.IsEnabled || packIds.Contains(x.Id))
                         .OrderBy(x => x, AlphanumericComparers.PackByTitle))
                AddItem(pack);
            InitializeHeader();
        }
    }
}
