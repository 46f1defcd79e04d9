/*
 * Indexes liveries three ways: a list in insertion order, a map by Id, and lists grouped by name
 * and time of day. Add updates all three. Name lookups read the Day group and take its first
 * livery. Lookups for a missing group return a shared empty list without creating the group.
 */
using System.Collections.Generic;

namespace QuateRel.Tracks
{
	public class VehicleUnitLiveryCollection
	{
		/// <summary>
		/// Returned for missing groups and never added to.
		/// </summary>
		private readonly List<VehicleUnitLivery> _empty = new List<VehicleUnitLivery>();

		private readonly Dictionary<int, VehicleUnitLivery> _idToLivery =
			new Dictionary<int, VehicleUnitLivery>();

		private readonly Dictionary<(string Name, TimeOfDay TimeOfDay), List<VehicleUnitLivery>>
			_keyToLiveries =
				new Dictionary<(string Name, TimeOfDay TimeOfDay), List<VehicleUnitLivery>>();

		private readonly List<VehicleUnitLivery> _liveries = new List<VehicleUnitLivery>();

		public int Count => _liveries.Count;

		public bool HasLights { get; set; }

		public VehicleUnitLivery this[int index] => _liveries[index];

		public void Add(VehicleUnitLivery livery)
		{
			_liveries.Add(livery);
			// Dictionary.Add throws on a duplicate Id.
			_idToLivery.Add(livery.Id, livery);
			GetLiveriesInternal(livery.Name, livery.TimeOfDay, true).Add(livery);
		}

		public VehicleUnitLivery GetById(int id)
		{
			// Throws KeyNotFoundException for an unknown id; TryGetById is the non-throwing form.
			return _idToLivery[id];
		}

		public VehicleUnitLivery GetByName(string name)
		{
			// Expects at least one Day livery with this name; TryGetByName checks the count first.
			return GetLiveries(name, TimeOfDay.Day)[0];
		}

		public ImmutableList<VehicleUnitLivery> GetLiveries(string name, TimeOfDay timeOfDay)
		{
			// Passing default (false) means a lookup never creates an empty group.
			return GetLiveriesInternal(name, timeOfDay, default).ToImmutableList();
		}

		public List<VehicleUnitLivery> ToList()
		{
			// Returns a copy, so callers cannot change the internal list.
			return new List<VehicleUnitLivery>(_liveries);
		}

		public bool TryGetById(int id, out VehicleUnitLivery result)
		{
			return _idToLivery.TryGetValue(id, out result);
		}

		public bool TryGetByName(string name, out VehicleUnitLivery result)
		{
			ImmutableList<VehicleUnitLivery> all = GetLiveries(name, TimeOfDay.Day);
			if (all.Count > 0)
			{
				result = all[0];
				return true;
			}

			result = null;
			return false;
		}

		private List<VehicleUnitLivery> GetLiveriesInternal(string name, TimeOfDay timeOfDay, bool create)
		{
			(string, TimeOfDay) key = (name, timeOfDay);
			// A group is created only when create is true. Names match by case-sensitive string
			// equality.
			if (!_keyToLiveries.TryGetValue(key, out List<VehicleUnitLivery> all) && create)
			{
				_keyToLiveries[key] = all = new List<VehicleUnitLivery>();
			}

			return all ?? _empty;
		}
	}
}
