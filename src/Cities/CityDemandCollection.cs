/*
 * Holds a city's demands both in insertion order and keyed by item, so callers can index them or
 * look one up by item. Add and Remove stamp LastChangeTime with the world time, notify the demand
 * and raise Changed, while Read rebuilds from saved state without raising Changed. Write and Read
 * share one layout: the count, each demand, then the change time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Serialization;
using QuateRel.UI;

namespace QuateRel.Cities
{
	public class CityDemandCollection
	{
		public CityDemandCollection(City city)
		{
			this._city = city;
		}

		public event Action Changed;

		public int Count
		{
			get
			{
				return this._demands.Count;
			}
		}

		public float LastChangeTime { get; private set; }

		public CityDemand this[int i]
		{
			get
			{
				return this._demands[i];
			}
		}

		public void Add(CityDemand demand)
		{
			// Passing true makes the store take the demand through its Demand setter, where Read
			// goes through SetDemandValue instead.
			this.AddInternal(demand, true);
			Action changed = this.Changed;
			if (changed == null)
			{
				return;
			}
			changed();
		}

		public CityDemand GetOrDefault(Item item)
		{
			CityDemand result = null;
			// Leaves result null when the item has no demand.
			this._itemToDemand.TryGetValue(item, out result);
			return result;
		}

		public void Read(StateBinaryReader reader)
		{
			int num = reader.ReadInt();
			for (int i = 0; i < num; i++)
			{
				this.AddInternal(new CityDemand(this._city, reader), false);
			}
			// Replaces the world time that AddInternal stamped with the saved time.
			this.LastChangeTime = reader.ReadFloat();
		}

		public void Remove(CityDemand demand)
		{
			Manager<IndicatorManager>.Current.RemoveIndicator(demand.Indicator);
			this._demands.Remove(demand);
			this._itemToDemand.Remove(demand.Item);
			this.LastChangeTime = LazyManager<TimeManager>.Current.WorldTime;
			demand.OnRemovedFromCityDemandCollection();
			Action changed = this.Changed;
			if (changed == null)
			{
				return;
			}
			changed();
		}

		public void Write(StateBinaryWriter writer)
		{
			writer.WriteInt(this.Count);
			for (int i = 0; i < this._demands.Count; i++)
			{
				this._demands[i].Write(writer);
			}
			writer.WriteFloat(this.LastChangeTime);
		}

		private void AddInternal(CityDemand demand, bool invalidateSiblings)
		{
			if (invalidateSiblings)
			{
				demand.Store.Demand = demand;
			}
			else
			{
				demand.Store.SetDemandValue(demand);
			}
			this._demands.Add(demand);
			// A second demand for the same item makes Dictionary.Add throw.
			this._itemToDemand.Add(demand.Item, demand);
			this.LastChangeTime = LazyManager<TimeManager>.Current.WorldTime;
			demand.OnAddedToCityDemandCollection();
		}

		private City _city;

		private readonly List<CityDemand> _demands = new List<CityDemand>();

		private readonly Dictionary<Item, CityDemand> _itemToDemand = new Dictionary<Item, CityDemand>();
	}
}
