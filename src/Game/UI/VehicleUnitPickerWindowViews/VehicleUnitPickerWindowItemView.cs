/*
 * Shows one pickable vehicle unit as a card in the picker list. Initialize runs once per view: it
 * finds the child widgets by hierarchy path and wires up tooltips, the livery picker and a popup
 * for long titles. SetItem can then run many times, once for each item bound to the view; it
 * stores _item and redraws colors, icons, capacity, stats and overlays. The wired callbacks read
 * _item only when they fire, so they always follow the item bound at that moment. This means
 * Initialize must run before the first SetItem. A left click plays a sound and passes the click to
 * the item's OnClick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Audio;
using QuateRel.Game.UI.Formatting;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class VehicleUnitPickerWindowItemView : VehicleUnitPickerWindowItemViewBase<VehicleUnitPickerWindowItem>, IPointerClickHandler
    {
        /// <summary>
        /// Scratch collections that SetCapacityIndicator clears and refills on every call; _temp
        /// maps each cargo item to its largest storage.
        /// </summary>
        private readonly List<Storage> _storages = new List<Storage>();
        private readonly Dictionary<Item, Storage> _temp = new Dictionary<Item, Storage>();
        private Button _button;
        private VehicleUnitPickerWindowItemCapacityIndicator _capacityIndicator;
        private Transform _disabledOverlay;
        private Text _disabledOverlayText;
        private Graphic _headGraphic;
        private VehicleUnitPickerWindowItem _item;
        private Button _liveryPickerButton;
        private ValueAndUnits _power;
        private Text _priceText;
        private Transform _reliabilityContainer;
        private Transform _reliabilityValueContainer;
        private Graphic _separatorGraphic;
        private Transform _supersededOverlay;
        private RectTransform _thumbs;
        private Text _titleText;
        private Transform _typeIconContainer;
        private Text _typeIconText;
        private ValueAndUnits _velocity;
        private ValueAndUnits _weight;

        /// <summary>
        /// The path strings must match the prefab's child hierarchy. The list view calls this right
        /// after instantiating the prefab.
        /// </summary>
        public void Initialize()
        {
            _button = transform.GetComponent<Button>();
            _capacityIndicator = transform.Find<VehicleUnitPickerWindowItemCapacityIndicator>("Head/CapacityIndicator");
            _disabledOverlay = transform.Find<Transform>("DisabledOverlay");
            _headGraphic = transform.Find<Graphic>("Head");
            _thumbs = transform.Find<RectTransform>("Head/Thumbs");
            _liveryPickerButton = transform.Find<Button>("LiveryPickerButton");
            _separatorGraphic = transform.Find<Graphic>("Separator");
            _titleText = transform.Find<Text>("Body/Title/Text");
            _priceText = transform.Find<Text>("Body/Price");
            _typeIconContainer = transform.Find<Transform>("Body/TypeIcon");
            _typeIconText = transform.Find<Text>("Body/TypeIcon/Text");

            _power = new ValueAndUnits
            {
                Container = transform.Find<Transform>("Body/Grid/Power"),
                UnitsText = transform.Find<Text>("Body/Grid/Power/Value/Units"),
                ValueText = transform.Find<Text>("Body/Grid/Power/Value")
            };

            _velocity = new ValueAndUnits
            {
                Container = transform.Find<Transform>("Body/Grid/Velocity"),
                UnitsText = transform.Find<Text>("Body/Grid/Velocity/Value/Units"),
                ValueText = transform.Find<Text>("Body/Grid/Velocity/Value")
            };

            _weight = new ValueAndUnits
            {
                Container = transform.Find<Transform>("Body/Grid/Weight"),
                UnitsText = transform.Find<Text>("Body/Grid/Weight/Value/Units"),
                ValueText = transform.Find<Text>("Body/Grid/Weight/Value")
            };

            _reliabilityContainer = transform.Find<Transform>("Body/Grid/Reliability");
            // The children of this container are the reliability dots that SetProperties indexes 0
            // to 4.
            _reliabilityValueContainer = _reliabilityContainer.Find("Value");

            // The lambda reads _item when the tooltip is shown, not now, so it reflects whichever
            // item is bound at that time.
            Tooltip.For(_reliabilityValueContainer, () => VehicleWear.Common.GetReliabilityString(_item.Recipe.Reliability.Value));

            // A chosen livery is written back into the item and the thumbnails are rebuilt, so the
            // head shows the new livery at once.
            VehicleLiveryPicker.For(_liveryPickerButton, () => _item.Recipe, liveryName =>
            {
                _item.LiveryName = liveryName;
                SetUnitIcon();
            });
            Tooltip.For(_titleText, () => _item.Recipe.Description);

            Tooltip.For(_liveryPickerButton, S.VehicleLiveryPickerTooltip);

            var popupTarget = _titleText.gameObject.GetOrAddComponent<PopupTarget>();
            popupTarget.Delay = 0f;
            // Shows the full uppercase name only when the title's preferred width reaches a
            // threshold; returning null means no popup. Unpowered units get 120 because
            // SetProperties hides their type icon; other units get 105. Example: a preferred width
            // of 110 gives a popup for a powered unit (110 ≥ 105) but none for an unpowered one
            // (110 < 120).
            popupTarget.PopupFactory = () =>
            {
                var width = _item.Recipe.Type == VehicleUnitType.Unpowered ? 120 : 105;
                if (_titleText.preferredWidth < width)
                    return null;

                // The offset is multiplied by the UI scale so the popup keeps the same distance
                // from the title's top-left corner at any scale.
                var offset = new Vector3(-20, 12) * UIManager.Current.Scale;
                var position = UIManager.Current.RectTransformCornerToScreenPoint(_titleText.rectTransform, RectTransformCorner.TopLeft) + offset;
                var frame = UIManager.Current.CreateFrame<Tooltip>(position);
                frame.Background = Color.white;
                frame.SetCustomFont(R.Fonts.OpenSans.OpenSansBold, 12, ColorHelper.FromHexString("32323299"));
                frame.Text = _item.Recipe.DisplayName.ToUpper();

                return frame;
            };

            // These set the label Text on each grid cell's own container. The numbers go into the
            // "Value" children that Initialize stored above.
            transform.Find<Text>("Body/Grid/Weight").text = S.Weight.ToUpper();
            transform.Find<Text>("Body/Grid/Power").text = S.Power.ToUpper();
            transform.Find<Text>("Body/Grid/Velocity").text = S.Speed.ToUpper();
            transform.Find<Text>("Body/Grid/Reliability").text = S.Reliability.ToUpper();
            _disabledOverlayText = transform.Find<Text>("DisabledOverlay/Text");
            _supersededOverlay = transform.Find<Transform>("SupersededOverlay");
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Right and middle clicks are ignored.
            if (eventData.button != PointerEventData.InputButton.Left)
                return;

            Manager<SoundManager>.Current.PlayOnce(R.Audio.SilentClick);
            _item.OnClick();
        }

        /// <summary>
        /// Merges the item's storages so each cargo item appears once, keeping its largest
        /// capacity. On a tie the first one seen is kept. Example: coal 20, coal 30, grain 10
        /// becomes coal 30 and grain 10. If there are no storages, the indicator is hidden.
        /// </summary>
        public void SetCapacityIndicator()
        {
            var items = _item.Storages;
            var filterCargoItem = _item.FilterCargoItem;

            _temp.Clear();

            // Collect highest storages for every item types
            for (var i = 0; i < items.Count; i++)
            {
                var item = items[i];

                if (_temp.TryGetValue(item.Item, out var existing))
                {
                    if (item.Capacity > existing.Capacity)
                        _temp[item.Item] = item;
                }
                else
                    _temp[item.Item] = item;
            }

            _storages.Clear();
            foreach (var (_, storage) in _temp)
                _storages.Add(storage);

            if (_storages.Count > 0)
            {
                _capacityIndicator.SetActiveFast(true);
                _capacityIndicator.Set(_storages, filterCargoItem);
            }
            else
                _capacityIndicator.SetActiveFast(false);
        }

        /// <summary>
        /// _item must be assigned first, because every helper below reads it. The livery button is
        /// shown only when the unit has a non-default livery and fits both the depot and the
        /// couplings.
        /// </summary>
        protected override void SetItem(VehicleUnitPickerWindowItem item)
        {
            _item = item;

            SetHeadColors();
            SetUnitIcon();

            _liveryPickerButton.SetActiveFast(_item.HasNonDefaultLivery && _item.MatchesDepot && _item.MatchesCouplings);

            SetCapacityIndicator();

            // Display name

            _titleText.text = _item.Recipe.DisplayName.ToUpper();

            // Properties

            SetProperties();
            // Attaches an asset-editing context menu to the card's button, keyed by the recipe's
            // asset id.
            AssetEditingHelper.AddContextMenu(_button, _item.Recipe.AssetId);

            if (DebugSettings.VehicleUnitCabs)
                VehicleUnitCabHelper.Debug(_item.Recipe, _titleText);

            // Depot consistency

            SetOverlays();
        }

        /// <summary>
        /// A configurable recipe takes precedence, so a configurable powered unit still gets the
        /// advanced colors.
        /// </summary>
        private void SetHeadColors()
        {
            Color color, separatorColor;

            if (_item.Recipe.Configurable)
            {
                color = VehicleUnitPickerWindow.Resources.AdnvacedVehicleUnitSubtleColor;
                separatorColor = VehicleUnitPickerWindow.Resources.AdvancedVehicleUnitColor;
            }
            else if (_item.Recipe.Type != VehicleUnitType.Unpowered)
            {
                color = VehicleUnitPickerWindow.Resources.PoweredVehicleUnitSubtleColor;
                separatorColor = VehicleUnitPickerWindow.Resources.PoweredVehicleUnitColor;
            }
            else
            {
                color = VehicleUnitPickerWindow.Resources.UnpoweredVehicleUnitSubtleColor;
                separatorColor = VehicleUnitPickerWindow.Resources.UnpoweredVehicleUnitColor;
            }

            _headGraphic.color = color;
            _separatorGraphic.color = separatorColor;
        }

        /// <summary>
        /// The disabled overlay appears when the depot or the couplings don't match. If both fail,
        /// the depot message is shown. The superseded overlay appears only on cards that are not
        /// disabled, so the two overlays never show together.
        /// </summary>
        private void SetOverlays()
        {
            var isClear = _item.MatchesDepot && _item.MatchesCouplings;

            if (_disabledOverlay.SetActive(!isClear))
            {
                if (!_item.MatchesDepot)
                    _disabledOverlayText.text = S.NotSuitableForDepot.ToUpper();
                else if (!_item.MatchesCouplings)
                    _disabledOverlayText.text = S.IncompatibleCouplingType.ToUpper();
            }

            _supersededOverlay.SetActive(isClear && _item.IsSuperseded);
        }

        private void SetProperties()
        {
            var recipe = _item.Recipe;

            // Type

            var hasType = recipe.Type != VehicleUnitType.Unpowered;
            // The single & is not short-circuit, so both the icon and the power cell are toggled
            // even when the first call returns false.
            if (_typeIconContainer.SetActive(hasType) & _power.Container.SetActive(hasType))
            {
                _typeIconText.SetFontIcon(VehicleUnitPickerWindow.Resources.GetVehicleTypeIcon(recipe.Type));
                Tooltip.For(_typeIconText, VehicleUnitPickerWindow.Resources.GetVehicleTypeDisplayName(recipe.Type));

                _power.ValueText.text = UIFormat.Power.FormatPower(recipe.Power);
                _power.UnitsText.text = UIFormat.Power.PowerUnits;
            }

            // Velocity

            if (_velocity.Container.SetActive(recipe.VelocityLimit.HasValue))
            {
                _velocity.ValueText.text = UIFormat.Units.FormatVelocity(recipe.VelocityLimit.Value);
                _velocity.UnitsText.text = UIFormat.Units.VelocityUnits;
            }

            // Weight

            _weight.ValueText.text = UIFormat.Units.FormatWeight(recipe.BaseWeight);
            _weight.UnitsText.text = UIFormat.Units.WeightUnits;

            // Reliability

            if (_reliabilityContainer.SetActive(recipe.Reliability.HasValue))
            {
                var grade = recipe.Reliability.Value;
                var color = VehicleWear.Common.GetReliabilityColor(grade);
                // Dot i is lit when i ≤ the grade as an int. Example: grade 2 colors dots 0, 1 and
                // 2 and leaves dots 3 and 4 in the default grey.
                for (var i = 0; i < 5; i++)
                {
                    var graphic = _reliabilityValueContainer.GetChild(i).GetComponent<Text>();
                    graphic.color = i <= (int)grade ? color : _defaultDotColor;
                }
            }

            // Price

            var price = UIFormat.Money.Format(recipe.Price);
            // Configurable recipes get a faded uppercase "from" prefix before the price.
            _priceText.text = recipe.Configurable ? "<color=#00000044>" + S.From.ToUpper() + "</color> " + price : price;
        }

        /// <summary>
        /// Lays the recipe's thumbnails across the head's width with 25 spacing. The container is
        /// then anchored bottom-center and sized from the first icon only. Example: an 80×40 sprite
        /// at scale 0.5 gives a 40×20 container.
        /// </summary>
        private void SetUnitIcon()
        {
            var container = _thumbs;
            var icons = _item.Recipe;
            var liveryName = _item.LiveryName;
            var areaSize = _headGraphic.rectTransform.rect.width;
            var itemSpacing = 25;

            var arrangement = VehicleIconHelper.Arrange(icons, container, itemSpacing, areaSize, liveryName);

            container.Anchor(Anchoring.BottomCenter);
            container.pivot = arrangement.FirstIcon.Pivot;
            container.sizeDelta = (Vector2)arrangement.FirstIcon.Sprite.PixelRect.size * arrangement.Scale;
        }

        /// <summary>
        /// Color of reliability dots above the grade.
        /// </summary>
        private static Color _defaultDotColor = ColorHelper.FromHexString("e8e8e8");

        /// <summary>
        /// Holds a grid stat's container together with its value text and units text.
        /// </summary>
        private struct ValueAndUnits
        {
            public Transform Container;
            public Text UnitsText;
            public Text ValueText;
        }
    }
}
