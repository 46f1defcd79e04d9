/*
 * A popup that lists the liveries a vehicle recipe can use. For attaches a picker target to a
 * component, and the setup action fills the popup with one item per selectable livery. Choosing an
 * item passes the livery name to the callback, stores it as the recipe's selected livery and
 * closes the popup.
 */
using System;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class VehicleLiveryPicker : Popup
    {
        public class VehicleLiveryPickerTarget : PickerTarget<VehicleLiveryPicker>
        {
        }

        public static VehicleLiveryPickerTarget For(Component target, Func<VehicleRecipe> recipe, Action<string> callback)
        {
            // GetOrAddComponent reuses a target already on the same object instead of adding a
            // second one.
            var result = target.gameObject.GetOrAddComponent<VehicleLiveryPickerTarget>();
            // The recipe delegate is evaluated only when this setup action runs, not when For is
            // called.
            result.Setup(picker => picker.Initialize(recipe(), callback));
            return result;
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            Interactable = true;
            Background = UIColors.Solid.HeroBackground;
        }

        protected override void Prepare()
        {
            // Shows a transparent overlay for this popup before the base preparation runs.
            Overlay.ShowFor(this, Color.clear, true);
            base.Prepare();
        }

        protected override HorizontalOrVerticalLayoutGroup SetupContentLayoutGroup(Transform transform)
        {
            var root = Instantiate(R.Game.UI.VehicleUnitPickerWindow.VehicleLiveryPickerContent, base.SetupContentLayoutGroup(transform).transform).transform;
            root.Find<Text>("TitleContainer/Title").text = S.VehicleLiveryPickerTooltip.ToUpper();

            // Returns the scroll view's content group instead of the base group, so the popup's
            // content layout is the scrollable item list.
            return root.Find<ScrollRect>("Items").content.GetComponent<VerticalLayoutGroup>();
        }

        private void Initialize(VehicleRecipe recipe, Action<string> callback)
        {
            foreach (var info in LazyManager<VehicleRecipeLiveryManager>.Current.GetSelectableLiveries(recipe))
            {
                var item = Instantiate(R.Game.UI.VehicleUnitPickerWindow.VehicleLiveryPickerItem, ContentContainer);
                // Each click handler captures the name from its own iteration.
                var liveryName = info.Name;
                item.Initialize(recipe, liveryName, info.DisplayName, () =>
                {
                    // The callback runs before the selection is stored and before the popup
                    // closes.
                    callback(liveryName);
                    LazyManager<VehicleRecipeLiveryManager>.Current.SetSelectedLiveryName(recipe, liveryName);
                    Close();
                });
            }
        }
    }
}
