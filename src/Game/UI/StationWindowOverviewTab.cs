/*
 * Runs the overview tab of a station window. Its head shows range, length (visible only for rail
 * stations) and a building icon, and its body lists storage network sources, targets and serviced
 * vehicles. Initialize must run first, because it finds every child transform the other methods
 * use and sets up the vehicles view. Selecting the tab rebuilds the node lists, shows the vehicles
 * view and starts listening for storage network node changes; deselecting hides the view and stops
 * listening. Update redraws sources and targets about once a second and swaps the scroll body for
 * a placeholder when all three sections are hidden.
 */
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Game.UI.StorageNetworking;
using QuateRel.Tracks.Rails;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class StationWindowOverviewTab : UnityEngine.MonoBehaviour, IWindowTabSelectHandler, IWindowTabDeselectHandler
    {
        private UnityEngine.Transform _bodyContentContainer;
        private UnityEngine.Transform _deadPlaceholder;
        private UnityEngine.Transform _infoContainer;
        /// <summary>
        /// Unscaled time of the last selection, used as the phase offset for the periodic refresh
        /// in Update.
        /// </summary>
        private float _offset;
        private UnityEngine.Transform _placeholder;
        private UnityEngine.Transform _sourcesContainer;
        private UnityEngine.Transform _sourcesItemsContainer;
        private UnityEngine.Transform _targetsContainer;
        private UnityEngine.Transform _targetsItemsContainer;
        private ServicedVehiclesView _vehiclesView;
        private StationWindow _window;
        /// <summary>
        /// Source and target node lists that are handed to the helper both when the nodes are
        /// rebuilt and when the sections are redrawn. They are reused across refreshes.
        /// </summary>
        private readonly System.Collections.Generic.List<IStorageNetworkNode> _sourceNodes = new System.Collections.Generic.List<IStorageNetworkNode>();
        private readonly System.Collections.Generic.List<IStorageNetworkNode> _targetNodes = new System.Collections.Generic.List<IStorageNetworkNode>();

        public void Initialize(StationWindow window)
        {
            _window = window;
            _placeholder = base.transform.Find("Body/Placeholder");
            _placeholder.Find<UnityEngine.UI.Text>("Text").text = (string)S.StationWindowOverviewPlaceholder;
            _infoContainer = base.transform.Find("Head/Info");
            _infoContainer.Find<UnityEngine.UI.Text>("Column1/Label").text = S.StationWindowOverviewRange
                .ToUpper();
            // The station range is multiplied by 5 before formatting. A range of 4 shows as 20
            // followed by the distance unit.
            _infoContainer.Find<UnityEngine.UI.Text>("Column1/Value").text =
                UIFormat.Units.FormatDistance(this._window.Location.VehicleStation.SharedData.Range * 5f, false) +
                " " + UIFormat.Units.DistanceUnits;
            UnityEngine.UI.Text text1 = this._infoContainer.Find<UnityEngine.UI.Text>("Column2/Label");
            UnityEngine.UI.Text text2 = this._infoContainer.Find<UnityEngine.UI.Text>("Column2/Value");
            // The length column is only made visible for rail stations, although its text is
            // filled in either way.
            bool active1 = this._window.Location.VehicleStation is RailStation;
            text1.gameObject.SetActive(active1);
            text1.text =  S.Length.ToUpper();
            text2.gameObject.SetActive(active1);
            text2.text = UIFormat.Units.FormatDistance(this._window.Location.VehicleStation.Length * 5f, false) +
                        " " + UIFormat.Units.DistanceUnits;
            this._bodyContentContainer = this.transform.Find("Body/WindowScrollView");
            // The source, target and vehicle sections all sit under the scroll rect's content
            // transform.
            UnityEngine.RectTransform content = this._bodyContentContainer.GetComponent<UnityEngine.UI.ScrollRect>().content;
            this._sourcesContainer = content.Find("Sources");
            this._sourcesContainer.Find<UnityEngine.UI.Text>("Label").text =
                S.StationWindowOverviewSourcesLabel.ToUpper();
            this._sourcesItemsContainer = this._sourcesContainer.Find("Content");
            this._targetsContainer = content.Find("Targets");
            this._targetsContainer.Find<UnityEngine.UI.Text>("Label").text =
                S.StationWindowOverviewTargetsLabel.ToUpper();
            this._targetsItemsContainer = this._targetsContainer.Find("Content");
            this._vehiclesView = content.Find<ServicedVehiclesView>("Vehicles");
            this._vehiclesView.Initialize(this._window.Location);
            this._deadPlaceholder = base.transform.Find("Head/DeadPlaceholder");
            // The thumbnail is looked up through the building recipe that matches the station's
            // asset id.
            this.transform.Find<UnityEngine.UI.Image>("Head/Thumb").sprite = LazyManager<IconRenderer>.Current
                .GetBuildingRecipeIcon(LazyManager<BuildingRecipeManager>.Current.Get(this._window.Location
                    .VehicleStation.SharedData.AssetId));
        }

        /// <summary>
        /// Redraws both sections from the current node lists without rebuilding them. It is called
        /// from Update and after each rebuild.
        /// </summary>
        public void InvalidateSourcesAndTargets()
        {
            LazyManager<StorageNetworkTabHelper>.Current.InvalidateSourcesAndTargets(this._window.Location
                    .VehicleStation, this._sourceNodes, this._targetNodes, this._sourcesContainer,
                this._sourcesItemsContainer, this._targetsContainer, this._targetsItemsContainer);
        }

        /// <summary>
        /// Removes the same handler that OnSelect added, so a hidden tab stops reacting to node
        /// changes.
        /// </summary>
        public void OnDeselect()
        {
            this._vehiclesView.OnHide();
            LazyManager<StorageNetworkManager>.Current.NodeChanged -= new System.Action<IStorageNetworkNode>(this.OnNodeChanged);
        }

        public void OnSelect()
        {
            // Stores the selection time as the phase offset for the once-per-second refresh in
            // Update.
            this._offset = UnityEngine.Time.unscaledTime;
            this.Invalidate();
            this._vehiclesView.OnShow();
            LazyManager<StorageNetworkManager>.Current.NodeChanged += new System.Action<IStorageNetworkNode>(this.OnNodeChanged);
        }

        protected void Update()
        {
            // Redraws sources and targets once per second of unscaled time, phased by the
            // selection time.
            if (TimeHelper.OncePerUnscaledTime(1.0, this._offset))
                this.InvalidateSourcesAndTargets();
            // The body is shown when any of the three sections is active; otherwise the
            // placeholder takes its place.
            bool active = this._sourcesContainer.gameObject.activeSelf || this._targetsContainer.gameObject.activeSelf ||
                          this._vehiclesView.gameObject.activeSelf;
            this._bodyContentContainer.SetActive(active);
            this._placeholder.SetActive(!active);
            this._vehiclesView.OnUpdate();
        }

        /// <summary>
        /// Rebuilds the node lists for this station and then redraws. It runs on selection and
        /// whenever this station's node changes.
        /// </summary>
        private void Invalidate()
        {
            LazyManager<StorageNetworkTabHelper>.Current.InvalidateNodes(this._window.Location.VehicleStation,
                this._sourceNodes, this._targetNodes);
            this.InvalidateSourcesAndTargets();
        }

        private void OnNodeChanged(IStorageNetworkNode node)
        {
            // Changes to any other storage network node are ignored.
            if (node != this._window.Location.VehicleStation)
                return;
            this.Invalidate();
        }
    }
}
