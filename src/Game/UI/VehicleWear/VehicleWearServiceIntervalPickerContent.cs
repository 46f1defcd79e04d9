/*
 * Builds the picker's body: four frequency rows, and a footer that previews the condition a
 * frequency leads to. Initialize groups the vehicles by their current frequency, then builds the
 * rows and the footer. Hovering a row only records the frequency and marks the footer dirty, and
 * Update redraws the footer at most once per frame. Clicking a row writes that frequency to every
 * grouped vehicle and closes the picker.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Localization;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI.VehicleWear {
    public class VehicleWearServiceIntervalPickerContent : PrefabView {
        private RectTransform _bars;
        private Graphic _conditionBadge;
        private Text _conditionDescription;
        private Text _conditionText;
        private RectTransform _footerContent;
        private RectTransform _footerEver;
        private Text _footerNever;
        private Text _footerPlaceholder;
        /// <summary>
        /// Grouped once in Initialize. The row counts and the vehicles changed on click both come
        /// from this snapshot.
        /// </summary>
        private ILookup<VehicleServiceFrequency, Vehicle> _frequencyToVehicles;
        /// <summary>
        /// Set by the hover callbacks and cleared by SetFooter, so several pointer events in one
        /// frame cause only one redraw.
        /// </summary>
        private bool _footerDirty;
        private VehicleServiceFrequency? _highlightedFrequency;
        private RectTransform _items;
        private VehicleWearServiceIntervalPicker _picker;

        public void Initialize(VehicleWearServiceIntervalPicker picker, System.Collections.Generic.IEnumerable<Vehicle> vehicles) {
            _picker = picker;
            _frequencyToVehicles = vehicles.ToLookup(x => x.ServiceFrequency);

            Items();
            Footer();
        }

        private void Footer() {
            _footerContent = Find("Footer/Frequency");
            _footerEver = Find("Footer/Frequency/Ever");
            _conditionBadge = Find<Graphic>("Footer/Frequency/Ever/Header/Value");
            _conditionText = Find<Text>("Footer/Frequency/Ever/Header/Value/Text");
            _conditionDescription = Find<Text>("Footer/Frequency/Ever/Header/Text");
            _bars = Find("Footer/Frequency/Ever/Bars");

            string forcedServiceText = S.VehicleWindowScheduleForceService.ToUpper().Colorify(Color.black.WithAlpha(0.7f));
            _footerNever = SetText("Footer/Frequency/Never", S.VehicleWearServiceIntervalDescriptionNever.Format(forcedServiceText));
            _footerPlaceholder = SetText("Footer/Placeholder", S.VehicleWearServiceIntervalPlaceholder);
            // Starts with the placeholder, since nothing is highlighted yet.
            SetFooter(null);
        }

        private void Items() {
            void Item(VehicleServiceFrequency frequency) {
                // A frequency that no vehicle uses yields an empty group, so the count is 0 rather
                // than an error.
                int count = _frequencyToVehicles[frequency].Count();
                Instantiate(R.Game.UI.VehicleWear.VehicleWearServiceIntervalPickerItem, _items).Initialize(frequency, count, () => {
                    SetFrequency(frequency);
                    _picker.Close();
                },
                    () => SetHighlightedFrequency(frequency),
                    () => SetHighlightedFrequency(null)
                );
            }

            _items = Find("Items");
            // Empties the container before the four rows are added in a fixed order.
            _items.Clear(false);

            Item(VehicleServiceFrequency.Frequent);
            Item(VehicleServiceFrequency.Normal);
            Item(VehicleServiceFrequency.Rare);
            Item(VehicleServiceFrequency.Never);
        }

        private void SetFooter(VehicleServiceFrequency? frequency) {
            _footerDirty = false;
            // A null frequency, meaning no row is hovered, shows the placeholder and skips the
            // rest.
            if (ToggleFooterPlaceholder(!frequency.HasValue)) {
                return;
            }

            bool ever = frequency != VehicleServiceFrequency.Never;
            SetActive(_footerEver, ever);
            SetActive(_footerNever, !ever);

            if (ever) {
                VehicleUnitCondition condition = VehicleWearHelper.ToCondition(frequency.Value);
                Color accent = Common.GetConditionColor(condition);
                SetText(_conditionDescription, S.VehicleWearServiceIntervalDescription);
                SetText(_conditionText, Common.GetConditionString(condition).ToUpper());
                SetColor(_conditionBadge, accent);

                // Bars up to and including the condition's integer value take the accent color,
                // and only that bar shows its icon. If the condition casts to 2, bars 0 to 2 are
                // colored and the icon sits on bar 2.
                for (int i = 0; i < 5; i++) {
                    Color barAccent = i <= (int) condition ? accent : Color.black.WithAlpha(0.1f);
                    bool conditionBar = i == (int) condition;

                    Transform bar = _bars.GetChild(i);
                    SetColor(bar.GetComponent<Graphic>(), barAccent);
                    StackedIcon conditionIcon = bar.GetChild(0).GetComponent<StackedIcon>();
                    if (SetActive(conditionIcon, conditionBar)) {
                        conditionIcon.SecondaryColor = barAccent;
                    }
                }
            }
        }

        private void SetFrequency(VehicleServiceFrequency frequency) {
            // Walks every group, so all vehicles passed in get the new frequency whatever their
            // old one was. Any vehicle that tests false is skipped.
            foreach (Vehicle vehicle in _frequencyToVehicles.SelectMany(x => x)) {
                if (vehicle) {
                    vehicle.ServiceFrequency = frequency;
                }
            }
        }

        private void SetHighlightedFrequency(VehicleServiceFrequency? frequency) {
            _highlightedFrequency = frequency;
            _footerDirty = true;
        }

        /// <summary>
        /// Returns the flag it was given, so SetFooter can stop early when the placeholder is
        /// shown.
        /// </summary>
        private bool ToggleFooterPlaceholder(bool visible) {
            SetActive(_footerPlaceholder, visible);
            SetActive(_footerContent, !visible);

            return visible;
        }

        private void Update() {
            if (_footerDirty) {
                SetFooter(_highlightedFrequency);
            }
        }
    }
}
