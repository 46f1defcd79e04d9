/*
 * Drives a particle system from its vehicle's state. Start caches the authored emission rate and
 * turns emission off, then each OnUpdate scales rate, colour and size by the unit's emission
 * multiplier and the vehicle's Power01.
 */
using UnityEngine;

namespace QuateRel.Tracks
{
	public class VehicleSmoke : Smoke
	{
		public AnimationCurve SizeOverPower01;

		public Gradient SmokeTintOverPower01;

		private float _rateOverTimeMultiplier;

		private bool _started;

		private Vehicle _vehicle;

		private VehicleUnit _vehicleUnit;

		internal void OnUpdate()
		{
			// Does nothing until Start has cached the references.
			if (_started)
			{
				float emissionMultiplier = _vehicleUnit.EmissionMultiplier;
				float num = _rateOverTimeMultiplier * emissionMultiplier;
				// Darkens the tint toward black once the multiplier passes 1: at 1.5 the blend is
				// 0.5/0.75, about 0.67, and from 1.75 up it is fully black.
				Color startColor = Color.Lerp(SmokeTintOverPower01.Evaluate(_vehicle.Power01), Color.black, Mathf.Clamp(emissionMultiplier - 1f, 0f, 1f) / 0.75f);
				ParticleSystem.EmissionModule emission = base.ParticleSystem.emission;
				// Smoke keeps showing on a disabled vehicle while Power01 stays above 0.1.
				emission.enabled = !_vehicleUnit.IsHidden && !_vehicle.IsWrecked && (_vehicle.IsEnabled || _vehicle.Power01 > 0.1f);
				emission.rateOverTimeMultiplier = num;
				ParticleSystem.MainModule main = base.ParticleSystem.main;
				main.startColor = startColor;
				if (SizeOverPower01.length > 0)
				{
					main.startSize = SizeOverPower01.Evaluate(_vehicle.Power01);
				}
			}
		}

		protected override void Start()
		{
			base.Start();
			_started = true;
			_vehicleUnit = GetComponentInParent<VehicleUnit>();
			_vehicle = _vehicleUnit.Vehicle;
			ParticleSystem.EmissionModule emission = base.ParticleSystem.emission;
			emission.enabled = false;
			_rateOverTimeMultiplier = emission.rateOverTimeMultiplier;
		}
	}
}
