/*
 * Service-interval row of a vehicle window: shows the vehicle's service frequency as uppercase
 * text and a colored icon, and opens an interval picker for this one vehicle. Update copies the
 * vehicle's ServiceFrequency into _frequency and redraws only when Helper.Set returns true.
 */
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.Game.UI.VehicleWear;

namespace QuateRel.Game.UI {
	public class VehicleWindowDetailsTabServiceInterval: PrefabView {
		private Text _description;
		private VehicleServiceFrequency _frequency;
		private StackedIcon _icon;
		private Text _pickerValue;
		private Vehicle _vehicle;

		public void Initialize(VehicleWindow window) {
			_vehicle = window.Vehicle;
			_icon = Find<StackedIcon>("VStack/HStack/Icon");

			SetText("VStack/HStack/VStack/HStack/Label", S.VehicleWearServiceInterval.ToUpper());
			_pickerValue = Find<Text>("VStack/HStack/VStack/HStack/Picker/Value");

			// The picker callback collects the vehicles to edit, and this row adds only its own
			// vehicle.
			VehicleWearServiceIntervalPicker.For(Find("VStack/HStack/VStack/HStack/Picker/Background"), vehicles => {
				vehicles.Add(_vehicle);
			});
			Invalidate();
		}

		private void Invalidate() {
			_pickerValue.text = VehicleWear.Common.GetServiceIntervalString(_frequency).ToUpper();
			_icon.SecondaryColor = VehicleWear.Common.GetServiceIntervalColor(_frequency);
		}

		private void Update() {
			if (Helper.Set(ref _frequency, _vehicle.ServiceFrequency)) {
				Invalidate();
			}
		}
	}
}
