/*
 * Drives one train car as a vehicle unit whose bogies decide where the car sits and which way it
 * points. Awake links every bogie to the unit and may pick one fallback bogie.
 * UpdatePositionInternal places the car from that bogie or from averaged anchor bogies, then
 * derives tilt and squeal. A nearby explosion can detach bogies, which leaves null slots that
 * later loops skip.
 */
using UnityEngine;

namespace QuateRel.Tracks.Rails
{
	public class TrainUnit : VehicleUnit
	{
		[SerializeField]
		private TrainAudio _audio;

		[SerializeField]
		private TrainBogie[] _bogies;

		[SerializeField]
		private TrainSmoke[] _smokes;

		/// <summary>
		/// Non-null only when one bogie holds both anchor flags and no other bogie holds either.
		/// </summary>
		private TrainBogie _fallbackBogie;

		public TrainAudio Audio
		{
			get
			{
				return _audio;
			}
			internal set
			{
				_audio = value;
			}
		}

		public TrainBogie[] Bogies
		{
			get
			{
				return _bogies;
			}
			set
			{
				_bogies = value;
			}
		}

		public override bool IsTrigger => true;

		public TrainSmoke[] Smokes
		{
			get
			{
				return _smokes;
			}
			internal set
			{
				_smokes = value;
			}
		}

		public float Squeal { get; private set; }

		public Train Train => base.Vehicle as Train;

		public override void FillPoints(System.Collections.Generic.List<TrackUnitPoint> points, float offset)
		{
			// Points are measured from the car's centre, so half the unit length is added first;
			// bogies go in order, or reversed when flipped, e.g. three flipped bogies give indices
			// 2, 1, 0.
			offset += base.SharedData.Length / 2f;
			int step = ((!base.Flipped) ? 1 : (-1));
			for (int index = (base.Flipped ? (Bogies.Length - 1) : 0); index >= 0 && index < Bogies.Length; index += step)
			{
				Bogies[index]?.FillPoints(points, offset);
			}
		}

		public override bool TryPlayHorn(bool playFromSource)
		{
			if (Audio != null && Audio.Horn != null)
			{
				Audio.PlayHorn(playFromSource);
				return true;
			}
			return false;
		}

		public override void UpdateInterior(bool visible)
		{
			base.UpdateInterior(visible);
			TrainBogie[] bogies = _bogies;
			for (int i = 0; i < bogies.Length; i++)
			{
				if (bogies[i] != null)
				{
					// A bogie hides only when the interior is shown and the exterior renderer is
					// disabled.
					bogies[i].SetActive(!visible || ExteriorMeshRenderer.enabled);
				}
			}
		}

		internal override void OnPausedChanged(bool paused)
		{
			base.OnPausedChanged(paused);
			if (_audio != null)
			{
				_audio.OnPausedChanged(paused);
			}
		}

		internal override void OnUpdate()
		{
			base.OnUpdate();
			Audio?.OnUpdate();
			TrainSmoke[] smokes = _smokes;
			for (int i = 0; i < smokes.Length; i++)
			{
				smokes[i].OnUpdate();
			}
		}

		protected override void Awake()
		{
			base.Awake();
			int anchor1Count = 0;
			int anchor2Count = 0;
			for (int i = 0; i < Bogies.Length; i++)
			{
				TrainBogie trainBogie = Bogies[i];
				trainBogie.TrainUnit = this;
				if (trainBogie.Anchor1)
				{
					anchor1Count++;
				}
				if (trainBogie.Anchor2)
				{
					anchor2Count++;
				}
				if (trainBogie.Anchor1 && trainBogie.Anchor2)
				{
					_fallbackBogie = trainBogie;
				}
			}
			// If any other bogie also holds an anchor, the anchors must be averaged, so the
			// fallback is dropped.
			if (anchor1Count > 1 || anchor2Count > 1)
			{
				_fallbackBogie = null;
			}
		}

		protected override void OnNearExplosion(float force, Vector3 center, float radius)
		{
			TryToDetachBogie(force, center, radius);
		}

		protected override void SetLivery(VehicleUnitLivery livery)
		{
			base.SetLivery(livery);
			if (_bogies == null)
			{
				return;
			}
			TrainBogie[] bogies = _bogies;
			foreach (TrainBogie trainBogie in bogies)
			{
				if (trainBogie != null)
				{
					trainBogie.InvalidateMeshes(livery.Meshes);
				}
			}
		}

		protected override void UpdatePositionInternal(bool oldIsVisible, bool newIsVisible)
		{
			Vector3 anchor1Position = default(Vector3);
			Vector3 anchor2Position = default(Vector3);
			float anchorOffset = 0f;
			bool clamped = false;
			if (_fallbackBogie != null)
			{
				anchor1Position = _fallbackBogie.Position1;
				anchor2Position = _fallbackBogie.Position2;
				anchorOffset = 0f - _fallbackBogie.SharedData.AxleOffset;
				clamped = _fallbackBogie.Clamped;
			}
			else
			{
				// Each anchor is the mean position of the bogies flagged for it, and the offset is
				// the mean offset of the second anchor's bogies.
				int anchor1Count = 0;
				int anchor2Count = 0;
				for (int i = 0; i < Bogies.Length; i++)
				{
					TrainBogie trainBogie = Bogies[i];
					if (trainBogie == null)
					{
						continue;
					}
					if (trainBogie.Anchor1)
					{
						anchor1Position += trainBogie.Position;
						anchor1Count++;
					}
					if (trainBogie.Anchor2)
					{
						anchor2Position += trainBogie.Position;
						anchorOffset += trainBogie.Offset;
						anchor2Count++;
					}
					clamped |= trainBogie.Clamped;
				}
				if (anchor1Count > 0)
				{
					anchor1Position /= anchor1Count;
				}
				if (anchor2Count > 0)
				{
					anchor2Position /= anchor2Count;
					anchorOffset /= anchor2Count;
				}
			}
			Vector3 forward = base.Transform.forward;
			Vector3 normalized = (anchor1Position - anchor2Position).normalized;
			// If the anchors coincide or none were found, the direction is zero and the rotation
			// stays as it was.
			if (normalized != Vector3.zero)
			{
				base.Transform.rotation = Quaternion.LookRotation(normalized);
			}
			UpdateTilt(forward, normalized, 0.8f);
			CalcSqueal(forward, normalized);
			// E.g. anchor1 at (0,0,10), anchor2 at the origin and offset -3 give direction (0,0,1)
			// and position (0,0,3).
			Position = anchor2Position - normalized * anchorOffset;
			if (newIsVisible)
			{
				for (int j = 0; j < Bogies.Length; j++)
				{
					Bogies[j]?.UpdatePosition();
				}
			}
			// The car is hidden while any bogie used here reports being clamped.
			IsHidden = clamped;
		}

		private void CalcSqueal(Vector3 forward1, Vector3 forward2)
		{
			// Heading change in degrees on the XZ plane over frame time gives a turn rate; e.g. 1
			// degree in 0.02 s is 50 per second, about 0.46 after the clamped InverseLerp.
			float angularSpeed = Vector2.Angle(new Vector2(forward1.x, forward1.z), new Vector2(forward2.x, forward2.z)) / Time.smoothDeltaTime;
			Squeal = Mathf.InverseLerp(0f, 109.13482f, angularSpeed);
		}

		private void TryToDetachBogie(float force, Vector3 center, float radius)
		{
			// Only about one call in ten detaches a bogie; the search starts at a random slot and
			// wraps, e.g. start 2 of 4 checks 2, 3, 0, 1.
			if (!(Random.value < 0.9f))
			{
				int start = Random.Range(0, Bogies.Length);
				for (int i = 0; i < Bogies.Length; i++)
				{
					int index = (i + start) % Bogies.Length;
					TrainBogie trainBogie = Bogies[index];
					if (trainBogie != null)
					{
						Bogies[index] = null;
						trainBogie.SetActive(true);
						// The freed bogie keeps its world pose under the vehicle and becomes a
						// light physics body pushed by the explosion; it gets a box collider only
						// if it has a mesh.
						trainBogie.transform.SetParent(base.Vehicle.transform, worldPositionStays: true);
						trainBogie.transform.SetLayer(Layer.WreckedVehicles);
						MeshFilter meshFilter = trainBogie.GetComponent<MeshFilter>();
						if (meshFilter != null && meshFilter.sharedMesh != null)
						{
							trainBogie.gameObject.AddComponent<BoxCollider>();
						}
						Rigidbody rigidbody = trainBogie.gameObject.AddComponent<Rigidbody>();
						rigidbody.mass = 0.1f;
						rigidbody.AddExplosionForce(force, center, radius);
						// Each detach tries again, so several bogies can come off; it stops when
						// the roll fails or no bogie is left.
						TryToDetachBogie(force, center, radius);
						break;
					}
				}
			}
		}
	}
}
