/*
 * Holds per-building station settings: the cargo kinds served, a range clamped to zero or more,
 * and a naming flag.
 */
using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel.Tracks
{
	public class VehicleStationSharedData : BuildingSharedData
	{
		public bool Freight { get; set; }

		public bool Passenger { get; set; }

		public int Range
		{
			get => _range;
			set => _range = Mathf.Max(value, 0);
		}

		public bool UseSimpleNames { get; set; }


		private int _range;
	}
}
