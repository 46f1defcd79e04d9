/*
 * Holds per-asset price overrides registered during asset loading. Once world settings are
 * initialized, it turns them into each unit's base price, running costs and reliability, then
 * drops them. Every unit asset needs a surrogate registered before OnWorldSettingsInitialized, or
 * the dictionary lookup throws. The manager also keeps asset ids ordered by base price and spawns
 * instances under an inactive "Units" parent created in OnInitialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Game;
using QuateRel.Tracks.AssetLoading;

namespace QuateRel.Tracks
{
	public class VehicleUnitManager : LazyManager<VehicleUnitManager>
	{
		private readonly Dictionary<int, VehicleUnitAssetSurrogate> _assetIdToSurrogate =
			new Dictionary<int, VehicleUnitAssetSurrogate>();

		private readonly List<int> _orderedUnits = new List<int>();

		public Transform UnitsParent { get; private set; }

		public ImmutableList<int> GetOrderedUnitAssetIds()
		{
			return _orderedUnits.ToImmutableList();
		}

		public void OnWorldSettingsInitialized()
		{
			List<VehicleUnit> units = Manager<AssetLibrary>.Current.GetAll<VehicleUnit>();
			foreach (VehicleUnit unit in units)
			{
				VehicleUnitSharedData sharedData = unit.SharedData;
				// A unit asset without a registered surrogate throws KeyNotFoundException here.
				VehicleUnitAssetSurrogate surrogate = _assetIdToSurrogate[sharedData.AssetId];
				ReliabilityGrade? reliability = GetReliability(unit, surrogate);
				double basePrice = GetPrice(unit, surrogate, reliability);
				double runningCosts = GetRunningCosts(unit, surrogate, reliability, basePrice);
				// The reliability multiplier is already in basePrice when wear is disabled; only
				// the stored grade is cleared.
				if (!VehicleWearHelper.IsWearEnabled())
				{
					reliability = null;
				}

				sharedData.Initialize(basePrice, runningCosts, reliability);
			}

			// The surrogates are released once every unit is initialized, so no later lookups are
			// possible.
			_assetIdToSurrogate.Clear();

			// Sorted by base price, with ties broken by asset id so the order is deterministic.
			// AddRange appends without clearing the list first.
			_orderedUnits.AddRange(units
				.OrderBy(x => x.SharedData.BasePrice)
				.ThenBy(x => x.SharedData.AssetId)
				.Select(x => x.SharedData.AssetId));
		}

		public void RegisterSurrogate(int assetId, VehicleUnitAssetSurrogate surrogate)
		{
			_assetIdToSurrogate.Add(assetId, surrogate);
		}

		public VehicleUnit Spawn(int assetId)
		{
			VehicleUnit instance = Manager<AssetLibrary>.Current.Instantiate<VehicleUnit>(assetId, null);
			instance.transform.SetParent(UnitsParent);
			return instance;
		}

		protected override void OnInitialize()
		{
			UnitsParent = new GameObject("Units").transform;
			UnitsParent.SetParent(Behaviour.transform);
			// Spawned units sit under this inactive object, so they stay inactive in the hierarchy
			// until they are moved out.
			UnitsParent.gameObject.SetActive(false);
		}

		private double GetPrice(VehicleUnit vehicleUnit, VehicleUnitAssetSurrogate surrogate,
			ReliabilityGrade? reliability)
		{
			// An explicit price replaces the whole formula, including the reliability multiplier.
			if (surrogate.Price != null)
			{
				return surrogate.Price.Value;
			}

			VehicleUnitSharedData sharedData = vehicleUnit.SharedData;

			float GetPayloadWeight(VehicleUnitSharedData sharedData)
			{
				float value = 0f;
				ImmutableList<Storage> storages = LazyManager<StorageManager>.Current.GetStorages(sharedData.AssetId);
				for (var i = 0; i < storages.Count; i++)
				{
					Storage storage = storages[i];
					// Each storage counts its item weight, raised to at least 500, times its
					// capacity. The largest storage wins; the values are not summed. Example: item
					// weight 300 and capacity 20 give 500 × 20 = 10000.
					value = Mathf.Max(value, Mathf.Max(storage.Item.Weight, 500) * storage.Capacity);
				}

				return value;
			}

			double GetReliabilityMultiplier(ReliabilityGrade? r)
			{
				switch (r)
				{
					case null:
						return 1.0;
					case ReliabilityGrade.VeryLow:
						return 1.0;
					case ReliabilityGrade.Low:
						return 1.25;
					case ReliabilityGrade.Normal:
						return 1.5;
					case ReliabilityGrade.High:
						return 1.75;
					case ReliabilityGrade.VeryHigh:
						return 2.0;
					default:
						// Only a value outside the enum reaches this branch.
						throw new ArgumentOutOfRangeException(nameof(reliability));
				}
			}

			// Example: a motorized non-train unit with 100 kph, powerKW 500, baseWeightKg 20, no
			// payload, Normal reliability and multiplier 1 gives (20000 + 100000 + 10000) × 1.5 =
			// 195000 before Helper.CeilTo(…, 25). A train halves the speed and power terms.
			var isTrain = vehicleUnit is QuateRel.Tracks.Rails.TrainUnit;
			var isMotorized = sharedData.Type != VehicleUnitType.Wagon;
			float velocityLimit = sharedData.VelocityLimit.GetValueOrDefault().MpsToKph();
			// Power reads as null for wagons, so GetValueOrDefault makes the power term 0 for
			// them. The speed term is zeroed for them by isMotorized.
			float powerKW = sharedData.Power.GetValueOrDefault() / 1000;
			float baseWeightKg = sharedData.BaseWeight / 1000;
			float payloadKg = GetPayloadWeight(sharedData) / 1000;
			double priceMultiplier = surrogate.PriceMultiplier ?? 1;
			return Helper.CeilTo(
				(
					0d
					+ velocityLimit * 200 * (isMotorized ? 1 : 0) * (isTrain ? .5f : 1)
					+ powerKW * 200 * (isTrain ? .5f : 1)
					+ baseWeightKg * 500
					+ payloadKg * 1000
				)
				* GetReliabilityMultiplier(reliability)
				* priceMultiplier,
				25);
		}

		private ReliabilityGrade? GetReliability(VehicleUnit vehicleUnit, VehicleUnitAssetSurrogate surrogate)
		{
			if (surrogate.Reliability != null)
			{
				return surrogate.Reliability;
			}

			// Wagons get no reliability grade, and every other type defaults to Normal.
			return vehicleUnit.SharedData.Type == VehicleUnitType.Wagon ? null : ReliabilityGrade.Normal;
		}

		private double GetRunningCosts(VehicleUnit vehicleUnit, VehicleUnitAssetSurrogate surrogate,
			ReliabilityGrade? reliability, double basePrice)
		{
			if (surrogate.RunningCosts != null)
			{
				// An explicit running cost ignores basePrice.
				return surrogate.RunningCosts.Value;
			}

			double costsMultiplier = surrogate.RunningCostsMultiplier ?? 1;
			// Example: a basePrice of 195000 with multiplier 1 gives 97500 before Helper.CeilTo(…,
			// 25).
			return Helper.CeilTo(basePrice * 0.5 * costsMultiplier, 25);
		}
	}
}
