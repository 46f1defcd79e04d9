/*
 * Places a clickable marker in the world at one of a device's spawn connections. It is tinted
 * orange for start connections, which are labelled output, and blue for the others. It shows the
 * connection's items in a hexagon view and an arrow aimed relative to the connection's track. For
 * instantiates the prefab, and Initialize subscribes to the device's recipe and connection events
 * and registers with IndicatorManager. Those events refresh the hexagon view, and OnRemove
 * unsubscribes them. Each late update re-aims the arrow, and a click opens DeviceConnectionPopup
 * for the same connection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Recipes;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class DeviceConnectionIndicator : WorldIndicator
    {
        private RectTransform _arrowRect;
        private Button _button;
        private CanvasGroup _canvasGroup;
        /// <summary>
        /// Index into _device.SpawnConnections. The connection is looked up through it on every use
        /// instead of being stored.
        /// </summary>
        private int _connectionIndex;
        private HexagonConnectionView _connectionView;
        private Device _device;
        private Transform _parent;
        private float _sign;

        private readonly Color _inputColor = ColorHelper.FromHexString("1DA0FF");
        private readonly List<Item> _items = new List<Item>();
        private readonly Color _outputColor = ColorHelper.FromHexString("FC7D52");

        public static DeviceConnectionIndicator For(Device device, int connectionIndex)
        {
            if (device == null)
            {
                throw new ArgumentNullException(nameof(device));
            }
            var result = UnityEngine.Object.Instantiate(R.Game.UI.DeviceConnectionIndicator);
            result.Initialize(device, connectionIndex);
            return result;
        }

        /// <summary>
        /// Always reported visible. Fading is handled through ApplyRangeAnimation instead.
        /// </summary>
        public override bool IsVisible => true;

        internal override void OnLateUpdate()
        {
            base.OnLateUpdate();
            InvalidateArrow();
        }

        protected internal override void OnRemove()
        {
            base.OnRemove();
            if (_device != null)
            {
                _device.RecipeChanged -= OnRecipeChanged;
                _device.ConnectionsChanged -= OnConnectionsChanged;
            }
        }

        protected override void ApplyRangeAnimation(float t)
        {
            // The animation value goes straight into the canvas group's alpha, so the whole
            // marker, button included, fades together.
            _canvasGroup.alpha = t;
        }

        protected override Vector2 GetScreenOffset()
        {
            var connection = _device.SpawnConnections[_connectionIndex].InnerConnection;
            // Pushes the marker along the connection's direction as the camera sees it: 45 units
            // for start connections and 25 otherwise. The vector is normalized before its z is
            // dropped, so a direction pointing mostly along the view axis gives a shorter
            // on-screen offset.
            return CameraController.Current.Camera.worldToCameraMatrix.MultiplyVector(connection.Direction).normalized * (connection.IsStart ? 45 : 25);
        }

        protected override Vector3 GetWorldPosition() => _device.SpawnConnections[_connectionIndex].InnerConnection.Position;

        /// <summary>
        /// Walks from an inner connection across single outer links as long as the next track still
        /// belongs to the device's transform. It returns the inner connection where the chain
        /// branches, ends, or leaves the device.
        /// </summary>
        private TrackConnection GetLastConnection(TrackConnection connection)
        {
            var innerConnection = connection.InnerConnection;
            if (innerConnection.OuterConnectionCount == 1)
            {
                var outerConnection = innerConnection.GetOuterConnection(0);
                if (outerConnection.Track.Parent == _parent)
                {
                    return GetLastConnection(outerConnection);
                }
                return innerConnection;
            }
            return innerConnection;
        }

        private void Initialize(Device device, int connectionIndex)
        {
            name = "DeviceConnectionIndicator";

            _device = device;
            _connectionIndex = connectionIndex;
            _parent = device.transform;

            var connection = device.SpawnConnections[connectionIndex];
            // +1 makes the arrow point from the marker toward the track center; -1 for start
            // connections makes it point away.
            _sign = connection.IsStart ? -1 : 1;

            _device.RecipeChanged += OnRecipeChanged;
            _device.ConnectionsChanged += OnConnectionsChanged;

            _canvasGroup = transform.GetComponent<CanvasGroup>();

            _button = transform.GetComponent<Button>();
            _button.onClick.AddListener(OnClick);

            _arrowRect = transform.Find<RectTransform>("Arrow");

            var color = connection.IsStart ? _outputColor : _inputColor;

            device.GetConnectionIndex(connection);
            _connectionView = transform.Find<HexagonConnectionView>("HexagonConnectionView");
            _connectionView.Initialize(color);
            transform.Find<Image>("Arrow/ArrowIcon").color = color;

            // First fill of the hexagon view. Later fills come only from the recipe and connection
            // events.
            InvalidateConnectionView();

            Manager<IndicatorManager>.Current.AddIndicator(this, Manager<IndicatorHelper>.Current.InteractiveDevicesLayer);
        }

        private void InvalidateArrow()
        {
            var connection = _device.SpawnConnections[_connectionIndex].InnerConnection;
            var direction = UIManager.Current.WorldToScreenPoint(connection.Track.Center.WithY(connection.Position.y)) - ScreenPosition;
            // Rotation is the signed angle from screen up to the direction. A track center
            // directly to the right with a sign of +1 gives -90 degrees.
            _arrowRect.rotation = Quaternion.Euler(0, 0, Vector2.SignedAngle(Vector2.up, (Vector2)(direction * _sign)));
        }

        private void InvalidateConnectionView()
        {
            var connection = _device.SpawnConnections[_connectionIndex];
            // _items is reused across refreshes instead of being allocated each time.
            _device.FillListWithConnectionItems(connection, _items);
            // The marker can only be clicked once the device is built; it stays visible before
            // that.
            _button.interactable = _device.IsBuilt;
            _connectionView.SetData(_items, _device.GetConnectionIndex(connection));
        }

        private void OnClick()
        {
            DeviceConnectionPopup.ShowFor(_device, _device.SpawnConnections[_connectionIndex]);
        }

        private void OnConnectionsChanged()
        {
            InvalidateConnectionView();
        }

        private void OnRecipeChanged(Device sender, Recipe oldValue, Recipe newValue)
        {
            InvalidateConnectionView();
        }
    }
}
