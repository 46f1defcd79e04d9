/*
 * Shows a schedule entry's destination as a button. Clicking it moves the game camera to the
 * destination's location, and in edit mode a caret button starts a picker tool that can replace
 * the destination. Initialize finds its child controls by path, sets the corner style, stores the
 * task and fills in the icon and name. It must run before the object's first frame, since Unity's
 * per-frame Update reads _task to recolour the background, text and caret.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTabDestinationView : MonoBehaviour
    {
        private Button _button;
        private Panel _graphic;
        private Button _pickButton;
        private Transform _pickButtonContainer;
        private Text _pickerIcon;
        private Text _pickerText;
        private RootTask _task;

        /// <summary>
        /// tracksViewActive selects the panel corners, and editMode decides whether the caret
        /// button is wired or hidden. The child paths Wrapper/Icon, Wrapper/Text, Caret and
        /// Caret/Button must exist under this object.
        /// </summary>
        public void Initialize(RootTask task, bool tracksViewActive, bool editMode)
        {
            _button = GetComponent<Button>();
            _button.onClick.AddListener(Locate);
            _graphic = _button.GetComponent<Panel>();
            _pickerIcon = transform.Find<Text>("Wrapper/Icon");
            _pickerText = transform.Find<Text>("Wrapper/Text");
            _pickButtonContainer = transform.Find("Caret");
            _pickButton = transform.Find<Button>("Caret/Button");
            if (editMode)
            {
                _pickButton.onClick.AddListener(Pick);
                Tooltip.For(_pickButton, S.ChangeDestination);
            }
            else
            {
                _pickButtonContainer.SetActive(false);
            }

            // With the tracks view active, only the two right corners are enabled, both clamped;
            // otherwise all four corners are enabled.
            _graphic.EnabledCorners = tracksViewActive
                ? PanelCorners.TopRightClamped | PanelCorners.BottomRightClamped
                : PanelCorners.TopRight | PanelCorners.TopLeft | PanelCorners.BottomRight | PanelCorners.BottomLeft;
            _task = task;
            InvalidatePicker();

            // Update is called directly so the colours are set from the start instead of on the
            // next frame.
            Update();
        }

        /// <summary>
        /// The picker tool gets the vehicle type and the runtime type of the current destination.
        /// Unity's overloaded equality makes a destroyed component compare equal to null, and the
        /// callback's early return relies on that.
        /// </summary>
        public void Pick()
        {
            UIManager.Current.SetTool(new VehicleDestinationPickerTool(_task.Vehicle.Type, _task.Destination.GetType(),
                destination =>
                {
                    // UI possibly closed meanwhile
                    if (this == null)
                    {
                        return;
                    }

                    // The callback casts _task to the task class that matches the returned
                    // destination: a station destination needs a VehicleStationTask and a depot
                    // destination a VehicleDepotTask. Any other destination type throws.
                    switch (destination)
                    {
                        case VehicleStationDestination vehicleStationDestination:
                            ((VehicleStationTask) _task).SetDestination(vehicleStationDestination);
                            break;
                        case VehicleDepotDestination vehicleDepotDestination:
                            ((VehicleDepotTask) _task).SetDestination(vehicleDepotDestination);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }));
        }

        private void InvalidatePicker()
        {
            InvalidatePickerIcon();
            _pickerText.text = _task.Destination.Name;
            if (!_task.Destination.Location.IsDead)
            {
                var color = GameColors.DeadColor;
                _graphic.color = color;
                _button.colors = ColorHelper.OverrideColors(ColorBlock.defaultColorBlock, new ColorBlockOverride
                {
                    NormalColor = Color.white,
                    HighlightedColor = ColorBlock.defaultColorBlock.normalColor
                });
                _pickerText.color = color.GetContrastForegroundColor(0.3f);
            }
            else
            {
                _button.colors = ColorBlock.defaultColorBlock;
            }
        }

        /// <summary>
        /// Depot locations get the depot indicator, and stations taking neither freight nor
        /// passengers get a solid glyph. Every other location gets no icon; the nullable cast on
        /// the default arm gives the switch the type FontIcon?.
        /// </summary>
        private void InvalidatePickerIcon()
        {
            var fontIcon = _task.Destination.Location switch
            {
                VehicleDepotLocation => FontIcon.Ketizoloto(I.IndicatorDepot),
                VehicleStationLocation {Freight: false, Passenger: false} => FontIcon.FaSolid("\uF061"),
                _ => (FontIcon?) null
            };
            // alignByGeometry is off when the text sits beside an icon and on when the text stands
            // alone.
            if (fontIcon.HasValue)
            {
                _pickerIcon.SetFontIcon(fontIcon.Value);
                _pickerIcon.SetActive(true);
                _pickerText.alignByGeometry = false;
            }
            else
            {
                _pickerIcon.SetActive(false);
                _pickerText.alignByGeometry = true;
            }
        }

        /// <summary>
        /// Locate is wired to the main button in Initialize and hands the destination's location to
        /// GameCameraViewHelper.TryGoTo.
        /// </summary>
        private void Locate()
        {
            GameCameraViewHelper.TryGoTo(_task.Destination.Location);
        }

        /// <summary>
        /// Unity calls this every frame while the component is enabled, so the colours follow the
        /// company colour and the location's IsDead state. It also overwrites the background and
        /// text colours that InvalidatePicker set. The 0.3 contrast colour is used for both the
        /// text and the caret graphic.
        /// </summary>
        private void Update()
        {
            var color = _task.Destination.Location.IsDead ? GameColors.DeadColor : Company.Current.Color;
            var foregroundColor = color.GetContrastForegroundColor(0.3f);
            _graphic.color = color;
            _pickerText.color = foregroundColor;
            _pickButton.targetGraphic.color = foregroundColor;
        }
    }
}
