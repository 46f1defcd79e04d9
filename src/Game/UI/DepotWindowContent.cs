/*
 * Builds the depot window's body: the header controls, a thumbnail of the depot building and a
 * grid with one list item per depot vehicle. When the depot is empty, a placeholder is shown
 * instead. The button handlers forward to the owning DepotWindow, which must be passed to
 * Initialize before any other call.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class DepotWindowContent : MonoBehaviour
    {
        public Transform Header;
        public OnOffToggle ReleaseAllToggle;
        public Image Thumb;
        public UnityEngine.UI.GridLayoutGroup ItemContainer;
        public Transform Placeholder;
        public Transform ScrollRect;
        public Button CopyButton;

        private DepotWindow _window;

        public void Initialize(DepotWindow window)
        {
            _window = window;
            // The release-all toggle reflects the depot's VehiclesPending value.
            ReleaseAllToggle.Initialize(null, () => _window.Location.Depot.VehiclesPending, null);
            Thumb.sprite = LazyManager<IconRenderer>.Current
                .GetBuildingRecipeIcon(LazyManager<BuildingRecipeManager>.Current.Get(_window.Location.Depot.SharedData.AssetId));
            // Cell height is 31 plus the thumb container height plus the top padding: 31 + 32 + 14
            // = 77 for trains and 31 + 50 + 0 = 81 otherwise.
            ItemContainer.cellSize = new Vector2(window.ItemWidth, 31f + _window.ThumbContainerHeight + window.ItemTopPadding);
            base.transform.Find<Text>("Footer/Text").text = S.DepotBuyButton;
            base.transform.Find<Text>("Placeholder/Text").text = S.DepotWindowPlaceholder;
            base.transform.Find<Text>("Header/SellAll/Text").text = S.DepotSellAllButton.ToUpper();
            base.transform.Find<Text>("Header/ReleaseAll/ReleaseAllText").text = S.DepotReleaseAllButton.ToUpper();
            InvalidateItems();
            string tooltip = StringHelper.Colorify(S.CopyVehicleMultipleModeHint, UIColors.Popup.SubtleText);
            // The copy button's tooltip adds the multiple-mode hint in a subtle color and is
            // capped at a width of 300.
            Tooltip.For(CopyButton, string.Join("\n", S.DepotCopyButton, tooltip)).MaxTooltipWidth = 300;
        }

        public void InvalidateItems()
        {
            // Clears the grid and rebuilds every item from the depot's current vehicles.
            ItemContainer.transform.Clear();
            ImmutableList<Vehicle> allVehicles = _window.Location.Depot.GetAllVehicles();
            for (int i = 0; i < allVehicles.Count; i++)
            {
                Vehicle vehicle = allVehicles[i];
                DepotWindowVehicleListItem depotWindowVehicleListItem = Object.Instantiate(R.Game.UI.DepotWindow.DepotWindowVehicleListItem, ItemContainer.transform);
                depotWindowVehicleListItem.Initialize(_window, vehicle);
            }

            // An empty depot hides the header and the scroll area and shows the placeholder
            // instead.
            bool flag = allVehicles.Count == 0;
            Header.SetActive(!flag);
            Placeholder.SetActive(flag);
            ScrollRect.SetActive(!flag);
        }

        public void Buy()
        {
            _window.StartBuyingVehicle();
        }

        public void Copy()
        {
            _window.StartCopyingVehicle();
        }

        public void ReleaseAll()
        {
            _window.ToggleReleaseAllVehicles();
        }

        public void SellAll()
        {
            _window.StartSellingAllVehicles();
        }
    }
}
