/*
 * Fills the dead-location placeholder with a header and hint chosen by location kind and vehicle
 * type, and hosts the view of serviced vehicles. Initialize must run before OnShow, OnUpdate or
 * OnHide, which only forward to that view.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	public class DeadLocationWindowContent : MonoBehaviour
	{
		private VehicleDestinationLocation _location;

		private ServicedVehiclesView _vehiclesView;

		public void Initialize(VehicleDestinationLocation location)
		{
			_location = location;
			// The header text is shown in upper case.
			base.transform.Find<Text>("Head/DeadPlaceholder/Header/Text").text = GetHeaderText().ToUpper();
			base.transform.Find<Text>("Head/DeadPlaceholder/Text").text = GetText();
			_vehiclesView = base.transform.Find<ScrollRect>("Body/WindowScrollView").content.Find<ServicedVehiclesView>("Vehicles");
			_vehiclesView.Initialize(location);
		}

		public void OnHide()
		{
			_vehiclesView.OnHide();
		}

		public void OnShow()
		{
			_vehiclesView.OnShow();
		}

		public void OnUpdate()
		{
			_vehiclesView.OnUpdate();
		}

		private string GetHeaderText()
		{
			DisplayString result;
			// Depots are checked first: cars get the garage texts, trains the depot texts; any
			// other vehicle type or location kind throws ArgumentOutOfRangeException.
			if (_location is VehicleDepotLocation)
			{
				switch (_location.VehicleType)
				{
				case VehicleType.Car:
					result = S.DeadGaragePlaceholderHeader;
					break;
				case VehicleType.Train:
					result = S.DeadDepotPlaceholderHeader;
					break;
				default:
					throw new ArgumentOutOfRangeException();
				}
			}
			else if (_location is VehicleStationLocation)
			{
				result = S.VehicleStationOverviewDeadPlaceholder;
			}
			else
			{
				throw new ArgumentOutOfRangeException("_location");
			}
			return (string)result;
		}

		private string GetText()
		{
			DisplayString result;
			// Uses the same choice as GetHeaderText, returning the body text instead of the
			// heading.
			if (_location is VehicleDepotLocation)
			{
				switch (_location.VehicleType)
				{
				case VehicleType.Car:
					result = S.DeadGaragePlaceholderText;
					break;
				case VehicleType.Train:
					result = S.DeadDepotPlaceholderText;
					break;
				default:
					throw new ArgumentOutOfRangeException();
				}
			}
			else if (_location is VehicleStationLocation)
			{
				result = S.VehicleStationOverviewDeadPlaceholderHint;
			}
			else
			{
				throw new ArgumentOutOfRangeException("_location");
			}
			return (string)result;
		}
	}
}
