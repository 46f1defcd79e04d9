/*
 * Stores building liveries three ways: in insertion order, by id, and grouped under a (name,
 * biome, time of day) key. Add fills all three indexes, and name lookups use the default biome in
 * daytime.
 */
using System.Collections.Generic;

namespace QuateRel.Buildings
{
	public class BuildingLiveryCollection
	{
		public const string DefaultBiome = "default";
		public const string DefaultName = "default";

		/// <summary>
		/// Returned for unknown keys when a lookup must not create a group, so reads never add
		/// entries to the key map.
		/// </summary>
		private readonly List<BuildingLivery> _empty = new List<BuildingLivery>();
		private readonly Dictionary<int, BuildingLivery> _idToLivery = new Dictionary<int, BuildingLivery>();
		private readonly Dictionary<(string Name, string Biome, TimeOfDay TimeOfDay), List<BuildingLivery>> _keyToLiveries = new Dictionary<(string, string, TimeOfDay), List<BuildingLivery>>();
		private readonly List<BuildingLivery> _liveries = new List<BuildingLivery>();

		public int Count => _liveries.Count;

		public bool HasLights { get; set; }

		public BuildingLivery this[int index] => _liveries[index];

		public void Add(BuildingLivery livery)
		{
			_liveries.Add(livery);
			// Ids must be unique, because Dictionary.Add throws on a repeated Id.
			_idToLivery.Add(livery.Id, livery);
			
			GetLiveriesInternal(livery.Name, livery.Biome, livery.TimeOfDay, true).Add(livery);
		}

		public BuildingLivery GetById(int id)
		{
			return _idToLivery[id];
		}

		public BuildingLivery GetByName(string name)
		{
			// Takes the first livery of the default-biome daytime group without a count check;
			// TryGetByName does the same lookup but checks Count first.
			return GetLiveries(name, DefaultBiome, TimeOfDay.Day)[0];
		}

		public ImmutableList<BuildingLivery> GetLiveries(string name, string biome, TimeOfDay timeOfDay)
		{
			return GetLiveriesInternal(name, biome, timeOfDay, false).ToImmutableList();
		}

		public List<BuildingLivery> ToList() => new List<BuildingLivery>(_liveries);

		public bool TryGetById(int id, out BuildingLivery result)
		{
			return _idToLivery.TryGetValue(id, out result);
		}

		public bool TryGetByName(string name, out BuildingLivery result)
		{
			var liveries = GetLiveries(name, DefaultBiome, TimeOfDay.Day);
			if (liveries.Count > 0)
			{
				result = liveries[0];
				return true;
			}
			result = null;
			return false;
		}

		/// <summary>
		/// With create true, a missing key gets a new stored list; with false, a miss returns
		/// _empty and leaves the dictionary unchanged.
		/// </summary>
		private List<BuildingLivery> GetLiveriesInternal(string name, string biome, TimeOfDay timeOfDay, bool create)
		{
			var key = (name, biome, timeOfDay);
			if (!_keyToLiveries.TryGetValue(key, out var result) && create)
			{
				_keyToLiveries[key] = result = new List<BuildingLivery>();
			}
			return result ?? _empty;
		}
	}
}
