/*
 * Adapts any per-vehicle value into a vehicle comparer: the selector pulls a key from each
 * vehicle, and the keys are ordered by the default comparer for T.
 */
using System;
using System.Collections.Generic;
using QuateRel.Tracks;

namespace QuateRel.Game.UI.FleetWindowContent.Comparers
{
	public class VehicleGenericComparer<T> : IComparer<Vehicle>
	{
		private readonly Func<Vehicle, T> _valueSelector;

		public VehicleGenericComparer(Func<Vehicle, T> valueSelector)
		{
			this._valueSelector = valueSelector;
		}

		public int Compare(Vehicle x, Vehicle y)
		{
			// The selector runs once per vehicle on every comparison, so it should be cheap.
			return Comparer<T>.Default.Compare(this._valueSelector(x), this._valueSelector(y));
		}
	}
}
