/*
 * A popup, opened from a connection marker, that lists the neighbor connections of the chosen
 * connection as tiles. Picking a different tile swaps the two connections on the device. Picking
 * any tile closes the popup. ShowFor creates the frame just below the cursor, Initialize builds
 * the title and the tiles, and Prepare adds a clear overlay so clicking outside also closes it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Recipes;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
    public class DeviceConnectionPopup : Popup
    {
        private TrackConnection _connection;
        private Device _device;

        public static DeviceConnectionPopup ShowFor(Device device, TrackConnection connection)
        {
            // The 20-pixel downward offset is scaled by the UI scale, so at scale 2 the popup
            // opens 40 pixels below the cursor.
            var menuPosition = Input.mousePosition + new Vector3(0, -20) * UIManager.Current.Scale;
            var window = UIManager.Current.CreateFrame<DeviceConnectionPopup>(menuPosition);
            window.Initialize(device, connection);
            window.Show();
            return window;
        }

        public void SwapWith(TrackConnection connection)
        {
            // Picking the tile of the current connection leaves the device unchanged and only
            // closes.
            if (connection != _connection)
            {
                _device.SwapConnections(_connection, connection);
            }
            Close();
        }

        protected override void Prepare()
        {
            Overlay.ShowFor(this, Color.clear, closeOnClick: true);
            base.Prepare();
        }

        private void BuildItems(Transform content)
        {
            // Indexes into SpawnConnections, not connection objects.
            var connections = _device.GetNeighborConnectionIndexes(_connection);
            var contentTransform = content.Find<RectTransform>("Content");
            for (int i = 0; i < connections.Count; i++)
            {
                var connection = _device.SpawnConnections[connections[i]];

                var item = UnityEngine.Object.Instantiate(R.Game.UI.DeviceConnectionPopup.DeviceConnectionPopupItem, contentTransform);
                // The current connection's tile is created with the selected flag, which shows its
                // marker and keeps it fully opaque.
                item.Initialize(this, _device, connection, connection == _connection);
            }
            // Grid columns follow the tile count, limited to 1..5. Seven neighbors give 5 columns,
            // and zero still gives 1, so the constraint stays valid.
            content.Find<GridLayoutGroup>("Content").constraintCount = Mathf.Clamp(connections.Count, 1, 5);
        }

        private void Initialize(Device device, TrackConnection connection)
        {
            _device = device;
            _connection = connection;
            Interactable = true;

            var content = UnityEngine.Object.Instantiate(R.Game.UI.DeviceConnectionPopup.DeviceConnectionPopupContent, ContentContainer).transform;
            // Start connections are titled as outputs, matching the orange tint used for them.
            content.Find<Text>("TitleContainer/Title").text = (connection.IsStart ? S.DeviceConfigureOutput : S.DeviceConfigureInput).ToUpper();
            BuildItems(content);
            Margin.left = Margin.bottom = Margin.right = 20;

            Background = UIColors.Solid.HeroBackground;
        }
    }
}
