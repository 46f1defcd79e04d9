/*
 * A centred modal window for reviewing the packs a save uses before loading it. GetPacksForSave
 * splits the save's packs into those the PackManager returns and missing ones. ShowForAll opens a
 * page with pack toggles, and ShowForMissing opens a read-only list of the missing packs.
 * Initialize records the currently enabled pack ids, which the pages then overwrite with the
 * save's packs, and OnClose puts the recorded ids back. The footer button loads the save with
 * whatever pack ids are enabled when it is clicked.
 */
using System.Collections.Generic;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.AssetManagement;
using QuateRel.Serialization;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class EditSaveMetadataWindow : RichWindow
    {
        private IEnumerable<PackId> _enabledPacksToRestore;
        private ExtendedSaveMetadata _saveMetadata;

        private enum Mode
        {
            All,
            Missing
        }

        /// <summary>
        /// A pack counts as found when its id is among the ids PackManager returns for the save's
        /// pack ids. Any other pack gets Missing set on the save's own pack object and is added to
        /// missingPacks. Example: save packs A, B and C, with only A and C returned, give packs [A,
        /// C] and missingPacks [B].
        /// </summary>
        public static void GetPacksForSave(ExtendedSaveMetadata saveMetadata, out List<PackId> packs,
            out List<ExtendedSaveMetadata.SaveMetadataPack> missingPacks)
        {
            packs = LazyManager<PackManager>.Current.GetPacks(saveMetadata.Packs.Select(x => x.Id)).Select(x => x.Id)
                .ToList();
            missingPacks = new List<ExtendedSaveMetadata.SaveMetadataPack>();
            foreach (var pack in saveMetadata.Packs)
            {
                if (packs.Contains(pack.Id))
                    continue;
                pack.Missing = true;
                missingPacks.Add(pack);
            }
        }

        public static EditSaveMetadataWindow ShowForAll(ExtendedSaveMetadata saveMetadata, IEnumerable<PackId> packs,
            IEnumerable<ExtendedSaveMetadata.SaveMetadataPack> missingPacks)
        {
            return ShowFor(saveMetadata, packs, missingPacks, Mode.All);
        }

        public static EditSaveMetadataWindow ShowForMissing(ExtendedSaveMetadata saveMetadata, IEnumerable<PackId> packs,
            IEnumerable<ExtendedSaveMetadata.SaveMetadataPack> missingPacks)
        {
            return ShowFor(saveMetadata, packs, missingPacks, Mode.Missing);
        }

        private static EditSaveMetadataWindow ShowFor(ExtendedSaveMetadata saveMetadata, IEnumerable<PackId> packs,
            IEnumerable<ExtendedSaveMetadata.SaveMetadataPack> missingPacks, Mode mode)
        {
            var frame = UIManager.Current.CreateFrame<EditSaveMetadataWindow>(Anchoring.Center);
            frame.Initialize(saveMetadata, packs, missingPacks, mode);
            frame.Show();
            return frame;
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            // The window cannot be dragged, and its Priority is the one GameSettingsWindow uses.
            Draggable = false;
            Priority = GameSettingsWindow.DefaultPriority;
            Width = 548f;
            Height = 740f;
        }

        protected internal override void OnClose()
        {
            // Restores the ids captured in Initialize whether or not the save was loaded, undoing
            // the ids the page set.
            EnabledPacksPerSaveHelper.SetEnabledPackIds(_enabledPacksToRestore);
            base.OnClose();
        }

        protected override void Prepare()
        {
            base.Prepare();
            Overlay.ShowFor(this, false);
        }

        private void AddSubscribeToAllButton(
            IEnumerable<ExtendedSaveMetadata.SaveMetadataPack> missingItemsInSave)
        {
            // Adds a context menu entry to the window; Initialize only calls this while Shift is
            // held.
            QuateRel.UI.ContextMenu.For(this, menu => menu.AddItem("Subscribe to all", () =>
            {
                // Only pack ids that are SteamPackId are subscribed, each cast to
                // PublishedFileId_t. ToList takes the ids before any subscription is made.
                foreach (var item in missingItemsInSave.Select(x => x.Id).OfType<SteamPackId>().ToList())
                    SteamUGC.SubscribeItem((PublishedFileId_t)item);
            }));
        }

        private void Initialize(ExtendedSaveMetadata saveMetadata, IEnumerable<PackId> packs,
            IEnumerable<ExtendedSaveMetadata.SaveMetadataPack> missingItemsInSave, Mode mode)
        {
            // Captured before SetContent because both page Initialize methods replace the enabled
            // pack ids.
            this._enabledPacksToRestore = EnabledPacksPerSaveHelper.GetEnabledPackIds();
            this._saveMetadata = saveMetadata;
            if (mode == Mode.All)
                SetContent<EditSaveMetadataWindowPacksPage>(S.EditModsInSave).Initialize(packs, missingItemsInSave);
            else
                SetContent<EditSaveMetadataWindowMissingPacksPage>(S.SomeModsAreMissing).Initialize(packs,
                    missingItemsInSave);
            if (InputHelper.Shift)
                AddSubscribeToAllButton(missingItemsInSave);
            // The footer is created after the content page, so it comes after it in
            // ContentContainer.
            SetupFooter();
        }

        private void Load()
        {
            // The enabled ids are read at click time, so toggles made on the page are included in
            // the load.
            LoadGameHelper.Load(_saveMetadata, EnabledPacksPerSaveHelper.GetEnabledPackIds());
        }

        private T SetContent<T>(string name) where T : GameSettingsWindowPacksPage
        {
            // The window title and the new GameObject's name both come from the given string.
            Title = name;
            var component = new GameObject(name).AddComponent<T>();
            component.gameObject.AddComponent<VerticalLayoutGroup>().childForceExpandHeight = false;
            component.transform.SetParent(ContentContainer);
            return component;
        }

        private void SetupFooter()
        {
            var transform = Instantiate(R.Game.UI.GameSettingsWindow.GameSettingsWindowFooter, ContentContainer)
                .transform;
            transform.GetComponent<Button>().onClick.AddListener(Load);
            transform.Find<Text>("Text").text = S.LoadGame;
        }
    }
}
