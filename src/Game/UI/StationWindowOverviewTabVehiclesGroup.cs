/*
 * Groups the vehicles of one route in the station overview under a header. The item grid stays
 * hidden until the first vehicle is added. Initialize must run before AddVehicle, since it stores
 * the thumbnail scale and finds the grid. Each vehicle item is told the grid's cell width as its
 * item width.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class StationWindowOverviewTabVehiclesGroup : UnityEngine.MonoBehaviour
    {
        private GridLayoutGroup _itemsGrid;
        private int _thumbScale;

        public void AddVehicle(QuateRel.Tracks.Vehicle vehicle)
        {
            Object.Instantiate<StationWindowOverviewTabVehicleItem>(
                    R.Game.UI.StationWindow.StationWindowOverviewTabVehicleItem, this._itemsGrid.transform)
                .Initialize(vehicle, (int)this._itemsGrid.cellSize.x, this._thumbScale);
            this._itemsGrid.SetActive(true);
        }

        public void Initialize(VehicleRoute route, int vehicleThumbScale)
        {
            this.transform.Find<StationWindowOverviewTabVehiclesGroupHeader>("Header").Initialize(route);
            this._thumbScale = vehicleThumbScale;
            this._itemsGrid = this.transform.Find<GridLayoutGroup>("Items");
            this._itemsGrid.SetActive(false);
        }
    }
}
