/*
 * One selectable tile in DeviceConnectionPopup. It shows a connection's items in a hexagon view
 * tinted by direction and its slot index on the device. A click hands the connection to the owning
 * popup's SwapWith. The selected flag and the pointer enter and exit events together set the
 * view's opacity.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Tracks;

namespace QuateRel.Game.UI
{
    public class DeviceConnectionPopupItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private CanvasGroup _canvasGroup;
        private TrackConnection _connection;
        private DeviceConnectionPopup _content;
        private Device _device;
        private HexagonConnectionView _hexagonView;
        /// <summary>
        /// Fixed at Initialize. Only hover changes after that.
        /// </summary>
        private bool _isSelected;
        private bool _pointerEntered;

        private readonly Color _inputColor = ColorHelper.FromHexString("1DA0FF");
        private readonly Color _outputColor = ColorHelper.FromHexString("FC7D52");

        public void Initialize(DeviceConnectionPopup owner, Device device, TrackConnection connection, bool isSelected)
        {
            _device = device;
            _content = owner;
            _connection = connection;
            _isSelected = isSelected;

            // The listener is added once per tile, because each popup creates new tiles.
            transform.GetComponent<Button>().onClick.AddListener(OnSelect);

            var color = connection.IsStart ? _outputColor : _inputColor;
            int connectionIndex = device.GetConnectionIndex(connection);

            var items = new List<Item>();
            // Each tile fills its own list, so tiles do not share item data.
            _device.FillListWithConnectionItems(connection, items);

            _hexagonView = transform.Find<HexagonConnectionView>("ConnectionView");
            _hexagonView.Initialize(color);
            _hexagonView.SetData(items, connectionIndex);

            transform.Find<RectTransform>("Selected").SetActive(isSelected);
            // Only the hexagon view fades. The selected marker and the button stay opaque.
            _canvasGroup = transform.Find<CanvasGroup>("ConnectionView");

            InvalidateTransparency();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _pointerEntered = true;
            InvalidateTransparency();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _pointerEntered = false;
            InvalidateTransparency();
        }

        private void InvalidateTransparency()
        {
            // Full opacity when selected or hovered, 0.5 otherwise. An unselected tile goes from
            // 0.5 to 1 on pointer enter and back on exit.
            _canvasGroup.alpha = _isSelected || _pointerEntered ? 1 : 0.5f;
        }

        private void OnSelect()
        {
            _content.SwapWith(_connection);
        }
    }
}
