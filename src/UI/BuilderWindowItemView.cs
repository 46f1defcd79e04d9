/*
 * Displays one BuilderWindowItem in the builder list in a full or compact layout, binding its
 * name, icon, price and favorite state in SetItem and routing clicks to the owning window's
 * Select. Initialize must run first: it resolves the child parts by path and wires handlers whose
 * closures read _item when they are called, so they follow whichever item was bound last. Every
 * late update redraws the selection border and the superseded overlay and fades the favorite and
 * hint buttons according to pointer hover.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.UI.Controls;

namespace QuateRel.UI
{
    public class BuilderWindowItemView :
        BuilderWindowItemViewBase<BuilderWindowItem>,
        IPointerEnterHandler,
        IPointerExitHandler
    {
        /// <summary>
        /// Header buttons fade out over 0.05 s and fade in over 0.1 s of unscaled time.
        /// </summary>
        private const float HeaderActionsFadeDelay = 0.05f;
        private const float HeaderActionsShowDelay = 0.1f;
        /// <summary>
        /// Widest compact price text allowed before the simplified money format is used.
        /// </summary>
        private const float MaxCompactTextWidth = 53.0f;
        private Graphic _border;
        private Button _button;
        private RawImage _compactImage;
        private Text _compactPriceText;
        private CanvasGroup _favoriteCanvasGroup;
        private ColoredCheckBox _favoriteCheckbox;
        private CanvasGroup _hintCanvasGroup;
        private RawImage _imageImage;
        private BuilderWindowItem _item;
        private Text _nameText;
        private bool _pointerEntered;
        private Text _priceText;
        private Transform _supersededOverlay;
        private BuilderWindowBase _window;

        public void Initialize(BuilderWindowBase parent)
        {
            _window = parent;

            _button = Find<Button>();
            // A click selects the item and brings it into view.
            SetOnClick(_button, () => { _window.Select(_item, true); });
            _nameText = Find<Text>("Footer/Name");
            _imageImage = Find<RawImage>("Header/Image");
            _compactImage = Find<RawImage>("Compact/Image");
            _priceText = Find<Text>("Header/Price");
            _compactPriceText = Find<Text>("Compact/Price");
            _favoriteCanvasGroup = Find<CanvasGroup>("Header/Actions/FavoriteCheckBox");
            _hintCanvasGroup = Find<CanvasGroup>("Header/Actions/Hint");
            _favoriteCheckbox = Find<ColoredCheckBox>("Header/Actions/FavoriteCheckBox");
            // The handler flips the box itself, then stores the new state.
            _favoriteCheckbox.Clicked += () =>
            {
                _favoriteCheckbox.IsChecked = !_favoriteCheckbox.IsChecked;
                AssetFavoritesManager.Current.SetFavorite(_item.AssetId, _favoriteCheckbox.IsChecked);
            };

            Tooltip.For(_favoriteCheckbox, () => _favoriteCheckbox.IsChecked ? S.RemoveFromFavorites : S.AddToFavorites);

            TooltipTarget hintTarget = Find<TooltipTarget>("Header/Actions/Hint");
            // The hint text is read through a delegate, so it reflects the item bound when it is
            // called.
            hintTarget.DynamicText = () => _item.HintText;
            hintTarget.Delay = 0f;

            _border = Find<Graphic>("Border");

            _supersededOverlay = Find("SupersededOverlay");
        }

        public override void OnLateUpdate()
        {
            // Focus is decided by reference equality with the window's SelectedItem.
            bool inFocus = _item == _window.SelectedItem;
            _border.gameObject.SetActive(inFocus);
            if (inFocus)
            {
                _border.color = Company.Current.Color.WithAlpha(0.5f);
            }

            InvalidateHeaderActions();

            // The overlay is hidden while the item has focus.
            _supersededOverlay.SetActive(_item.IsSuperseded && !inFocus);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _pointerEntered = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _pointerEntered = false;
        }

        protected override void SetItem(BuilderWindowItem item)
        {
            _item = item;
            // Also renames the GameObject to the upper-cased name.
            name = _nameText.text = item.Name.ToUpper();
            _imageImage.SetSpriteAndResizeHorizontally(item.Icon);
            _compactImage.SetSpriteAndResizeHorizontally(item.Icon);
            Tooltip.For(Find("Compact"), item.Name.ToUpper());

            double itemPrice = item.Price;
            // A zero price hides the full-view price, though the compact price text is still set.
            _priceText.gameObject.SetActive(itemPrice != 0);
            _priceText.text = UIFormat.Money.Format(itemPrice);
            // The width is measured on the full price text; if it exceeds 53, the compact label
            // uses SimplifyFormat instead.
            _compactPriceText.text = StringHelper.GetStringWidth(_priceText) > MaxCompactTextWidth
                ? UIFormat.Money.SimplifyFormat(itemPrice)
                : _priceText.text;

            int assetId = item.AssetId;
            // Only favorites start with the checkbox active; InvalidateHeaderActions then fades it
            // in or out with hover.
            _favoriteCheckbox.SetActive(item.Favorite);
            _favoriteCheckbox.IsChecked = item.Favorite;
            AssetEditingHelper.AddContextMenu(_button, assetId);

            SetView(_window.ViewType);
        }

        private void AnimateCanvasGroup(CanvasGroup group, bool show)
        {
            // The negative divisor makes the step subtract. With a 0.02 s frame, showing adds 0.2
            // per frame and reaches full after 5 frames, while hiding subtracts 0.4. Unscaled time
            // keeps the fade running while the time scale is zero.
            float delay = show ? HeaderActionsShowDelay : -HeaderActionsFadeDelay;
            group.alpha = Mathf.Clamp(group.alpha + Time.unscaledDeltaTime / delay, 0.0f, 1.0f);
            bool visible = group.alpha > 0.0f;
            // The object is deactivated only once alpha reaches 0, and activeSelf is touched only
            // when it changes.
            if (visible != group.gameObject.activeSelf)
            {
                group.gameObject.SetActive(visible);
            }
        }

        private void InvalidateHeaderActions()
        {
            // The favorite button shows for favorites at all times and for other items while
            // hovered; the hint shows only while hovered and only when hint text exists.
            bool FavoriteVisible()
            {
                bool favorite = _item.Favorite;
                return favorite || _pointerEntered;
            }

            bool HintVisible()
            {
                return _item.HintText != null && _pointerEntered;
            }

            AnimateCanvasGroup(_favoriteCanvasGroup, FavoriteVisible());
            AnimateCanvasGroup(_hintCanvasGroup, HintVisible());
        }

        private void SetView(BuilderWindowViewType viewType)
        {
            // Full view shows the header, footer and separator; compact view shows only the
            // Compact part.
            bool fullView = viewType == BuilderWindowViewType.Full;
            SetActive("Compact", !fullView);
            SetActive("Header", fullView);
            SetActive("Footer", fullView);
            SetActive("Separator", fullView);
        }
    }
}
