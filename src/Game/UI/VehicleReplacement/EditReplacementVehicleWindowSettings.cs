/*
 * A settings panel for the replacement editor: a toggle that switches the wear threshold on and a
 * stepper that sets it in percent. It starts from the VehicleReplacementManager defaults, and the
 * owning window reads WearThreshold as a fraction, or null when the toggle is off.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI.VehicleReplacement
{
	public class EditReplacementVehicleWindowSettings : PrefabView
	{
		/// <summary>
		/// Stored in whole percent; for example, 80 means a fraction of 0.8.
		/// </summary>
		private int _threshold;

		private bool _toggled;

		public float? WearThreshold
		{
			get
			{
				if (!_toggled)
				{
					return null;
				}
				// For example, 150 gives 1.5, since the range goes above 100 percent.
				return _threshold / 100f;
			}
		}

		public void Initialize()
		{
			// The stored default is a fraction; 0.75 rounds to 75.
			_threshold = Mathf.RoundToInt(LazyManager<VehicleReplacementManager>.Current.Defaults.WearThreshold * 100f);
			_toggled = LazyManager<VehicleReplacementManager>.Current.Defaults.WearThresholdToggled;
			ToggleSwitch.For(this.Find<ToggleSwitchGraphic>("Settings/SettingsItem/Wrapper/ToggleSwitch"), () => _toggled, delegate(bool x)
			{
				_toggled = x;
			}, null);
			this.Find<Text>("Settings/SettingsItem/Wrapper/Text").text = S.ReplacementSettingWearThreshold;
			// Each press of the stepper changes the threshold by 10 percent.
			this.Find<SettingsStepper>("Settings/SettingsItem/SettingsStepper").Initialize(() => _threshold + "%", delegate
			{
				_threshold -= 10;
			}, delegate
			{
				_threshold += 10;
			});
			// Starting from a multiple of ten, the limits stop the threshold exactly at 10 and
			// 300. From 75 it could still step down to 5 or up to 305.
			this.Find<SettingsStepper>("Settings/SettingsItem/SettingsStepper").CanPrev = () => _threshold > 10;
			this.Find<SettingsStepper>("Settings/SettingsItem/SettingsStepper").CanNext = () => _threshold < 300;
			// The stepper can be used only while the toggle is on.
			this.Find<SettingsStepper>("Settings/SettingsItem/SettingsStepper").Interactable = () => _toggled;
		}
	}
}
