/*
 * A livery asset built at runtime. Create fills in every property and adds the livery to the given
 * collection.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Tracks
{
	public class VehicleUnitLivery : ScriptableObject
	{
		public const string DefaultName = "default";

		public static VehicleUnitLivery Create(VehicleUnitLiveryCollection liveries, string name,
			DisplayString displayName, TimeOfDay timeOfDay, int index, Dictionary<Mesh, Mesh> meshes)
		{
			var livery = CreateInstance<VehicleUnitLivery>();
			// Example: name "Red", TimeOfDay.Day and index 0 give "red_day_0".
			livery.name = $"{name}_{timeOfDay}_{index}".ToLower();
			livery.Liveries = liveries;
			// The Id is the stable hash of that lowercased name, and the collection rejects a
			// duplicate Id.
			livery.Id = livery.name.GetStableHashCode();
			// Name keeps the caller's casing, so IsDefault matches "default" only when the case is
			// exactly the same.
			livery.Name = name;
			livery.DisplayName = displayName;
			livery.TimeOfDay = timeOfDay;
			livery.Meshes = meshes;
			liveries.Add(livery);
			return livery;
		}

		public bool IsDefault => Name == DefaultName;
		public int Id { get; private set; }
		public DisplayString DisplayName { get; private set; }

		public VehicleUnitLiveryCollection Liveries { get; private set; }

		public Dictionary<Mesh, Mesh> Meshes { get; private set; }

		public string Name { get; private set; }

		public TimeOfDay TimeOfDay { get; private set; }
	}
}
