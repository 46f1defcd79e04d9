/*
 * A read-only pack page for a save with missing packs: it lists only the missing packs, with no
 * toggles or settings editing. It also sets the enabled pack ids to the found packs, which it does
 * not show.
 */
using System.Collections.Generic;
using QuateRel.AssetManagement;
using QuateRel.Serialization;

namespace QuateRel.Game.UI
{
    public class EditSaveMetadataWindowMissingPacksPage : GameSettingsWindowPacksPage
    {
        public override bool CanEditSettings => false;

        public override bool CanToggle => false;

        public override bool IsPersistent => false;

        protected override bool HasFooter => true;

        public void Initialize(IEnumerable<PackId> packs, IEnumerable<ExtendedSaveMetadata.SaveMetadataPack> missingPacks)
        {
            InitializePage();
            // Makes the save's found packs the enabled set, so loading from the window uses them
            // even though they are not listed.
            EnabledPacksPerSaveHelper.SetEnabledPackIds(packs);
            foreach (var missingPack in missingPacks)
                AddItem(missingPack);
            InitializeHeader();
        }
    }
}
