/*
 * Per-asset data shared by every instance of a vehicle unit: geometry, cabs, couplings, liveries,
 * camera spots and economic values. Base price, running costs and reliability are written only by
 * Initialize, and their getters pass the _initialized flag to TryGet. Price and RunningCosts apply
 * inflation at each read. Cab flags are cached when Cab is set, and the front and rear lookups
 * swap them for flipped units.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Tracks
{
	public class VehicleUnitSharedData : ScriptableObject
	{
		private double _basePrice;
		private double _baseRunningCosts;
		private VehicleUnitCab _cab;
		private bool _frontCab;
		/// <summary>
		/// Set once by Initialize and passed to each economic getter's TryGet.
		/// </summary>
		private bool _initialized;
		private float? _power;
		private bool _rearCab;
		private ReliabilityGrade? _reliability;

		public float AnimationSpeedMultiplier { get; set; }

		public int AssetId { get; set; }

		public double BasePrice
		{
			get => _basePrice.TryGet(_initialized);
			private set => _basePrice = value;
		}

		public double BaseRunningCosts
		{
			get => _baseRunningCosts.TryGet(_initialized);
			private set => _baseRunningCosts = value;
		}

		public float BaseWeight { get; set; }
		public Bounds Bounds { get; set; }

		public VehicleUnitCab Cab
		{
			get => _cab;
			set
			{
				_cab = value;
				// Example: Cab = Front | Rear sets both flags. The flags refresh only through this
				// setter.
				_frontCab = (Cab & VehicleUnitCab.Front) == VehicleUnitCab.Front;
				_rearCab = (Cab & VehicleUnitCab.Rear) == VehicleUnitCab.Rear;
			}
		}

		public CameraSpot[] CameraSpots { get; set; }

		public VehicleCoupling Coupling1 { get; set; }

		public VehicleCoupling Coupling2 { get; set; }

		public Bounds CumulativeBounds { get; set; }

		public DisplayString Description { get; set; }

		public DisplayString DisplayName { get; set; }

		public bool Explosive { get; set; }

		public float? ExplosiveStrength { get; set; }

		public IVehicleInterior Interior { get; set; }

		public float Length { get; set; }

		public VehicleUnitLiveryCollection Liveries { get; } = new VehicleUnitLiveryCollection();

		public Mesh Mesh { get; set; }

		/// <summary>
		/// The stored value is kept, so a Type that is no longer Wagon exposes it again.
		/// </summary>
		public float? Power { get => Type == VehicleUnitType.Wagon ? null : _power; set => _power = value; }

		/// <summary>
		/// Recomputed from BasePrice through the inflation manager at every read; nothing is
		/// cached.
		/// </summary>
		public double Price => LazyManager<InflationManager>.Current.InflateExpenses(BasePrice);

		public ReliabilityGrade? Reliability
		{
			get => _reliability.TryGet(_initialized);
			private set => _reliability = value;
		}

		public double RunningCosts => LazyManager<InflationManager>.Current.InflateExpenses(BaseRunningCosts);

		public List<Mesh> Submeshes { get; } = new List<Mesh>();

		public float SuspensionSoftness { get; set; }

		public VehicleUnitType Type { get; set; }

		public float? VelocityLimit { get; set; }

		public bool GetFrontCab(bool flipped)
		{
			// Example: for a flipped unit, the front cab is the asset's rear cab.
			return !flipped ? _frontCab : _rearCab;
		}

		public bool GetRearCab(bool flipped)
		{
			return !flipped ? _rearCab : _frontCab;
		}

		public void Initialize(double basePrice, double runningCosts, ReliabilityGrade? reliability)
		{
			// The economic values are only written here, after the check on _initialized.
			Helper.ThrowIfCalledTwice(ref _initialized, true, nameof(Initialize));
			BasePrice = basePrice;
			BaseRunningCosts = runningCosts;
			Reliability = reliability;
		}

		public struct CameraSpot
		{
			public Vector3 Position { get; set; }

			public float Rotation { get; set; }

			public bool ShowInterior { get; set; }
		}
	}
}
