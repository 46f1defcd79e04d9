/*
 * Emits dust, smoke and explosion particles. The five particle systems are found by name in a
 * particles prefab, which is instantiated as a child during initialization. Public emit calls set
 * a position offset and a particle count, then pass through the private EmitDust. EmitDust drops
 * emissions outside the main camera's view and darkens those below ground.
 */
using UnityEngine;

namespace QuateRel
{
	public class ParticleManager : LazyManager<ParticleManager>
	{
		private ParticleSystem _dust;
		private ParticleSystem _buildDust;
		private ParticleSystem _smoke;
		private ParticleSystem _explosion;
		private ParticleSystem _explosion2;

		public bool SuppressBuildDust { get; set; }

		protected override void OnInitialize()
		{
			base.OnInitialize();

			var transform = this.InstantiateChild<Transform>(R.Prefabs.Particles);

			_dust = transform.Find<ParticleSystem>("Dust");
			_buildDust = transform.Find<ParticleSystem>("BuildDust");
			_smoke = transform.Find<ParticleSystem>("Smoke");
			_explosion = transform.Find<ParticleSystem>("Explosion");
			_explosion2 = transform.Find<ParticleSystem>("Explosion2");
		}

		public void EmitDust(Xyz xyz, Color color)
		{
			// Grid cells are offset by half a unit on each axis to their centre; build dust
			// offsets only x and z, so it starts at the cell floor.
			EmitDust(Current._dust, (Vector3) xyz + Vector3.one / 2, color, 3);
		}

		public void EmitSmoke(Vector3 position, Color color, int power = 1)
		{
			EmitDust(Current._smoke, position, color, power);
		}

		public void EmitBuildDust(Xyz xyz)
		{
			// This flag applies only here; EmitCollision uses the same system without checking it.
			if (SuppressBuildDust)
			{
				return;
			}

			EmitDust(Current._buildDust, (Vector3) xyz + new Vector3(0.5f, 0, 0.5f), Color.white, 10);
		}

		public void EmitExplosion(Xyz xyz)
		{
			EmitDust(Current._explosion, (Vector3) xyz + Vector3.one / 2, Color.white, 5);
		}

		public void EmitExplosion2(Xyz xyz)
		{
			EmitDust(Current._explosion2, (Vector3) xyz + Vector3.one / 2, Color.white, 5);
		}

		public void EmitCollision(Vector3 position)
		{
			EmitDust(Current._buildDust, position, Color.gray, 5);
		}

		private void EmitDust(ParticleSystem system, Vector3 position, Color color, int count)
		{
			var viewportPoint = Camera.main.WorldToViewportPoint(position);

			// Viewport coordinates outside 0 to 1, or a negative depth, mean the point is off
			// screen or behind the camera.
			if (viewportPoint.x < 0 || viewportPoint.x > 1 ||
			    viewportPoint.y < 0 || viewportPoint.y > 1 ||
			    viewportPoint.z < 0)
			{
				return;
			}

			if (position.y < 0)
			{
				// Darkening starts at half strength. y = -8 gives 0.25, which is clamped up to
				// 0.5. y = -48 gives 1.5, which is clamped to 1, fully black.
				color = Color.Lerp(color, Color.black, Mathf.Clamp(-position.y / 32, 0.5f, 1));
			}

			var parameters = new ParticleSystem.EmitParams
			{
				startColor = color,
				position = position,
				applyShapeToPosition = true
			};

			system.Emit(parameters, count);
		}
	}
}
