/*
 * Maps vehicle classes to integer ids derived from stable hashes of fixed keys, in both
 * directions, so that types can be stored as numbers.
 */
using System;
using System.Collections.Generic;
using QuateRel.Tracks.Rails;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tracks
{
	public class VehicleTypeRegistry : LazyManager<VehicleTypeRegistry>
	{
		public Type GetVehicleType(int typeId)
		{
			return _idToType[typeId];
		}

		public int GetVehicleTypeId(Type type)
		{
			return _typeToId[type];
		}

		protected override void OnInitialize()
		{
			RegisterVehicleType<Train>("base/train".GetStableHashCode());
			RegisterVehicleType<Car>("base/car".GetStableHashCode());
		}

		/// <summary>
		/// Dictionary.Add throws on a repeated type or id; the lookups throw KeyNotFoundException
		/// for unregistered keys.
		/// </summary>
		private void RegisterVehicleType<T>(int typeId)
		{
			_idToType.Add(typeId, typeof(T));
			_typeToId.Add(typeof(T), typeId);
		}


		private readonly Dictionary<int, Type> _idToType = new();
		private readonly Dictionary<Type, int> _typeToId = new();
	}
}
