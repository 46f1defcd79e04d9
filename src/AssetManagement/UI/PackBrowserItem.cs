/*
 * A card in the pack browser that shows one pack's thumbnail, title, author, size and description,
 * and switches between five state views according to the pack's status. Initialize needs the
 * browser window and the pack. It first fills the shared labels and buttons from child objects
 * found by path, then registers the state views by state and activates the one chosen from the
 * pack's enabled flag and kind. The preview image is decoded the first time the card enters the
 * scroll viewport. Pointer hover is passed to the active view and remembered, so a view activated
 * later starts with the same control visibility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;
using ContextMenu = QuateRel.UI.ContextMenu;

namespace QuateRel.AssetManagement.UI
{
    public class PackBrowserItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IScrollRectViewportAware
    {
        /// <summary>
        /// Holds one view per state and is filled by InitializeStateViews. GoToState and the hover
        /// handlers index it by State, so every state they use must already be registered.
        /// </summary>
        private readonly Dictionary<PackBrowserItemState, PackBrowserItemStateView> _stateViews =
            new Dictionary<PackBrowserItemState, PackBrowserItemStateView>();

        private Transform _noThumb;
        /// <summary>
        /// Set on the first viewport entry, so the preview is decoded at most once, even when the
        /// pack has no preview data.
        /// </summary>
        private bool _prepared;
        /// <summary>
        /// Records whether the pointer is over the card, so GoToState can pass that to the newly
        /// active view.
        /// </summary>
        private bool _revealControls;
        private Panel _thumb;

        public Pack Pack { get; private set; }
        public PackBrowserItemState State { get; private set; }
        public PackBrowser Window { get; private set; }

        /// <summary>
        /// Must run before any other member, because the hover handlers and the state switch use
        /// the dictionary it fills. The general view is built before the state views, and the first
        /// state is chosen from the pack last.
        /// </summary>
        public void Initialize(PackBrowser window, Pack localPack)
        {
            if (window == null)
            {
                throw new ArgumentNullException(nameof(window));
            }

            if (localPack == null)
            {
                throw new ArgumentNullException(nameof(localPack));
            }

            Window = window;
            Pack = localPack;

            InitializeGeneralView();
            InitializeStateViews();

            GoToState(GetActualState());
        }

        public void OnInsideViewport()
        {
            if (_prepared)
            {
                return;
            }

            _prepared = true;

            var data = Pack.GetPreviewData();
            if (data != null)
            {
                // Preview bytes become a texture only here, so the thumbnail keeps its NoThumb
                // placeholder until the card first scrolls into view.
                SetPreviewTexture(Helper.LoadTexture(data));
            }
        }

        /// <summary>
        /// A loaded texture is kept after the card leaves the viewport; nothing is released here.
        /// </summary>
        public void OnOutsideViewport()
        {
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Only the active view is told about hover; the flag lets views activated later match
            // it.
            _stateViews[State].RevealControls();
            _revealControls = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _stateViews[State].HideControls();
            _revealControls = false;
        }

        public void PublishPack()
        {
            if (Pack == null)
            {
                throw new InvalidOperationException();
            }

            // The pack is treated as a LocalPack, and its preview bytes go to the publish window
            // for the checklist.
            PublishPackWindow.ShowFor((LocalPack)Pack, Pack.GetPreviewData());
        }

        public void TogglePackEnabledWithConfirmation()
        {
            // On confirmation, the browser window closes, the enabled flag flips in the shared
            // manager, and the current scene reloads so the change applies. Cancelling changes
            // nothing.
            Dialog.ShowConfirmation(S.ReloadGameToApplyChangesConfirmation,
                () =>
                {
                    Window.Close();
                    LazyManager<PackEnabledStateManager>.Current.Toggle(Pack.Id);
                    Helper.ReloadCurrentScene();
                });
        }

        private void AddStateView(PackBrowserItemState state, PackBrowserItemStateView view)
        {
            // Dictionary.Add throws on a duplicate key, so each state can be registered only once.
            _stateViews.Add(state, view);
            view.Initialize(this);
        }

        private PackBrowserItemState GetActualState()
        {
            // A disabled pack gets the Disabled view whatever its kind. An enabled Steam pack that
            // is not yet installed maps to Downloading, and an enabled local pack that is already
            // published maps to Published. Any other pack type throws.
            if (!Pack.IsEnabled)
            {
                return PackBrowserItemState.Disabled;
            }

            switch (Pack)
            {
                case SteamPack steamPack:
                {
                    return steamPack.Installed ? PackBrowserItemState.Installed : PackBrowserItemState.Downloading;
                }

                case LocalPack localPack:
                {
                    return localPack.Published ? PackBrowserItemState.Published : PackBrowserItemState.NotPublished;
                }

                default:
                {
                    throw new ArgumentException();
                }
            }
        }

        private void GoToState(PackBrowserItemState state)
        {
            State = state;

            // Every other view is deactivated before the chosen one is activated, so only one is
            // visible. OnActivate receives the hover flag so that the view's controls match the
            // pointer.
            var activeStateView = _stateViews[state];
            foreach (var stateView in _stateViews.Values)
            {
                if (stateView != activeStateView)
                {
                    stateView.SetActive(false);
                }
            }

            activeStateView.SetActive(true);
            activeStateView.OnActivate(_revealControls);
        }

        private void InitializeGeneralView()
        {
            // Children are found by fixed paths in the card prefab. Both the thumbnail and the
            // details button open the details window.
            _thumb = transform.Find<Panel>("Thumb");
            _noThumb = transform.Find("NoThumb");
            _thumb.GetComponent<Button>().onClick.AddListener(ShowDetails);

            var details = PackDetailsHelper.Get(Pack);

            // Line breaks in the title become spaces and the text is upper-cased, so "Big\nPack"
            // shows as "BIG PACK".
            transform.Find<Text>("Title/Text").text = details.Title.Replace("\n", " ").ToUpper();

            var moreButton = transform.Find<Button>("More");
            // The More button and its context menu are shown only for installed packs.
            moreButton.SetActive(Pack.Installed);
            ContextMenu.For(moreButton, PickerBehavior.OverlayToRight, SetupMoreContextMenu);

            transform.Find<Text>("Info/Author").text = details.Owner;
            transform.Find<Text>("Info/Size").text = details.Size;

            // BBCode is converted to rich text before whitespace lines are removed, with argument
            // 0 here; a null description leaves the field null.
            var description = details.Description != null
                ? StringHelper.RemoveWhitespaceLines(StringHelper.ConvertBBCodesToRichText(details.Description), 0)
                : null;
            transform.Find<Text>("Description").text = description;

            var detailsButton = transform.Find<Button>("StateViews/DetailsButton");
            detailsButton.onClick.AddListener(ShowDetails);
            detailsButton.transform.Find<Text>("Text").text = S.PackBrowserItemDetails;
        }

        private void InitializeStateViews()
        {
            AddStateView(PackBrowserItemState.Downloading,
                transform.Find<PackBrowserItemDownloadingView>("StateViews/DownloadingView"));

            AddStateView(PackBrowserItemState.Installed,
                transform.Find<PackBrowserItemInstalledView>("StateViews/InstalledView"));

            AddStateView(PackBrowserItemState.NotPublished,
                transform.Find<PackBrowserItemNotPublishedView>("StateViews/NotPublishedView"));

            AddStateView(PackBrowserItemState.Published,
                transform.Find<PackBrowserItemPublishedView>("StateViews/PublishedView"));

            AddStateView(PackBrowserItemState.Disabled,
                transform.Find<PackBrowserItemDisabledView>("StateViews/DisabledView"));
        }

        private void SetPreviewTexture(Texture2D texture)
        {
            // A white tint shows the texture with its own colours, and the placeholder is hidden.
            _thumb.Texture = texture;
            _thumb.color = Color.white;
            _noThumb.SetActive(false);
        }

        private void SetupMoreContextMenu(ContextMenu contextMenu)
        {
            // The toggle reads the current enabled flag from the manager. Changing it closes the
            // menu and goes through the confirm-and-reload path instead of toggling at once.
            contextMenu.AddToggleItem(S.PackBrowserItemEnabled,
                () => LazyManager<PackEnabledStateManager>.Current.Get(Pack.Id),
                _ =>
                {
                    contextMenu.Close();
                    TogglePackEnabledWithConfirmation();
                });

            contextMenu.AddItem(S.RevealInExplorer, () => FileUtils.Reveal(Pack.Directory.FullName));

            // Only Steam packs get a workshop page entry, which is opened from their published
            // file id.
            switch (Pack)
            {
                case SteamPack steamPack:
                {
                    contextMenu.AddItem(S.PackBrowserItemOpenWorkshopPage,
                        () => SteamWorkshopHelper.OpenItemUrl((ulong)steamPack.PublishedFileId));

                    break;
                }
            }
        }

        private void ShowDetails()
        {
            // Passes the thumbnail's current texture, so the details window shows the preview only
            // if OnInsideViewport has already loaded it.
            PackDetailsWindow.ShowFor(PackDetailsHelper.Get(Pack), _thumb.Texture);
        }
    }
}
