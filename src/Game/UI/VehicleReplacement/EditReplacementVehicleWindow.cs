/*
 * Step three of three: a vehicle editor in which the user builds the replacement consist, starting
 * from a clone of the replacee. Confirming records a recipe with the VehicleReplacementManager
 * that maps the source consist to the edited one for the picked routes. The primary action is free
 * and needs no depot. It is enabled only when the unit lineup differs from the source or a wear
 * threshold is switched on. Prepare adds the step header and a settings panel, and confirming
 * saves the wear-threshold choices as defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;
using UnityEngine.UI;
using QuateRel;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;
using QuateRel.Tracks.Roads;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleReplacement
{
	public class EditReplacementVehicleWindow : VehicleEditorWindow
	{
		/// <summary>
		/// Recomputed in IsStateChanged; it gates both the primary action and its label.
		/// </summary>
		private bool _canDo;

		private VehicleConsist _from;

		private List<VehicleRoute> _routes;

		private EditReplacementVehicleWindowSettings _settings;

		protected override bool ManuallyComplete => true;

		protected override bool RequiresDepot => false;

		/// <summary>
		/// Storage pickers are shown only when GroupByStorages is on, because otherwise the recipe
		/// matches on units alone.
		/// </summary>
		protected override bool ShowStoragePickers => !ShouldIgnoreStorages();

		public static EditReplacementVehicleWindow ShowFor(VehicleConsist from, List<VehicleRoute> routes)
		{
			if (from == null)
			{
				throw new ArgumentNullException("from");
			}
			if (routes == null)
			{
				throw new ArgumentNullException("routes");
			}
			// Any vehicle editor window that is already open is closed first.
			UIManager.Current.FindWindow<VehicleEditorWindow>()?.Close();
			EditReplacementVehicleWindow editReplacementVehicleWindow = UIManager.Current.CreateFrame<EditReplacementVehicleWindow>();
			editReplacementVehicleWindow.Initialize(from, routes);
			editReplacementVehicleWindow.Show();
			return editReplacementVehicleWindow;
		}

		protected override bool CanDoPrimaryAction(VehicleEditorWindow.CanBuyState canBuyState)
		{
			if (_canDo)
			{
				return base.CanDoPrimaryAction(canBuyState);
			}
			return false;
		}

		/// <summary>
		/// Removes the temporary vehicle spawned in Initialize to be edited.
		/// </summary>
		protected override void Cleanup()
		{
			Vehicle.Remove();
		}

		protected override void DoPrimaryAction()
		{
			bool groupByStorages = LazyManager<VehicleReplacementManager>.Current.Defaults.GroupByStorages;
			// The final argument is true when GroupByStorages is off, the same condition as
			// ShouldIgnoreStorages.
			LazyManager<VehicleReplacementManager>.Current.Create(_from, Vehicle.Consist, _routes, _settings.WearThreshold, !groupByStorages);
			VehicleReplacementManager.ReplacementDefaults defaults = LazyManager<VehicleReplacementManager>.Current.Defaults;
			float? wearThreshold = _settings.WearThreshold;
			// Whether the threshold is switched on is always stored. The threshold value is stored
			// only when it is switched on, so switching it off keeps the last value for next time.
			defaults.WearThresholdToggled = wearThreshold.HasValue;
			wearThreshold = _settings.WearThreshold;
			if (wearThreshold.HasValue)
			{
				float value = wearThreshold.GetValueOrDefault();
				LazyManager<VehicleReplacementManager>.Current.Defaults.WearThreshold = value;
			}
			Complete();
		}

		protected override DisplayString GetBuyForFormat()
		{
			if (!_canDo)
			{
				return S.VehicleReplacementSetupReplacement;
			}
			return S.VehicleReplacementStartNew;
		}

		protected override double GetPrice()
		{
			return 0.0;
		}

		protected override bool IsStateChanged(VehicleEditorWindow.CanBuyState canBuyState)
		{
			bool a = Vehicle.Consist.Hash.Units != _from.Hash.Units;
			bool b = _settings.WearThreshold.HasValue;
			// The bitwise | evaluates both sides, so Helper.Set always updates _canDo and
			// base.IsStateChanged always runs.
			return Helper.Set(ref _canDo, a | b) | base.IsStateChanged(canBuyState);
		}

		protected override void Prepare()
		{
			base.Prepare();
			Transform lastChild = Root.GetLastChild();
			// The body grows by 54 units to make room for the settings panel inserted below.
			float num = 54f;
			lastChild.Find<LayoutElement>("Body").preferredHeight += num;
			UnityEngine.Component obj = UnityEngine.Object.Instantiate(R.Game.UI.VehicleReplacementWindow.EditReplacementVehicleWindowHeader, Root).GetComponent<RectTransform>();
			obj.transform.Find<Text>("Step").text = S.StepN.Format(3, 3).ToUpper();
			obj.transform.Find<Text>("Text").text = S.VehicleReplacementSetupReplacement;
			EditReplacementVehicleWindowSettings editReplacementVehicleWindowSettings = UnityEngine.Object.Instantiate(R.Game.UI.VehicleReplacementWindow.EditReplacementVehicleWindowSettings, lastChild);
			int siblingIndex = lastChild.Find("Footer").GetSiblingIndex();
			// Places the settings panel directly after the Footer child of the last child of Root.
			editReplacementVehicleWindowSettings.transform.SetSiblingIndex(siblingIndex + 1);
			editReplacementVehicleWindowSettings.Initialize();
			_settings = editReplacementVehicleWindowSettings;
		}

		private Vehicle CreateVehicle(VehicleType vehicleType)
		{
			return vehicleType switch
			{
				VehicleType.Car => Car.Spawn(), 
				VehicleType.Train => Train.Spawn(), 
				_ => throw new InvalidEnumArgumentException(), 
			};
		}

		private void Initialize(VehicleConsist from, List<VehicleRoute> routes)
		{
			_from = from;
			_routes = routes;
			Vehicle vehicle = CreateVehicle(from.VehicleType);
			// The clone copies storages only when GroupByStorages is on; otherwise it copies the
			// units without their storages.
			VehicleUnit.CloneOptions options = ((!ShouldIgnoreStorages()) ? VehicleUnit.CloneOptions.Storage : VehicleUnit.CloneOptions.None);
			vehicle.CopyConsistFrom(from, options);
			base.Initialize(vehicle, null);
		}

		private bool ShouldIgnoreStorages()
		{
			return !LazyManager<VehicleReplacementManager>.Current.Defaults.GroupByStorages;
		}
	}
}
