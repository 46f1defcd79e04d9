// Stand-in for the Unity engine: ParticleSystem with its settings modules; settings are kept, no particle is simulated or drawn.
namespace UnityEngine {
	public sealed class ParticleSystem : Component {
		// module settings, shared by every copy of a module struct
		bool m_PlayOnAwake = true;
		MinMaxCurve m_StartLifetime = 5f;
		MinMaxCurve m_StartSize = 1f;
		MinMaxGradient m_StartColor = Color.white;
		bool m_EmissionEnabled = true;
		float m_RateOverTimeMultiplier = 10f;
		bool m_InheritVelocityEnabled;
		float m_VelocityYMultiplier;
		MinMaxCurve m_SizeOverLifetime = 1f;
		MinMaxGradient m_ColorOverLifetime = Color.white;
		bool m_ExternalForcesEnabled;
		float m_ExternalForcesMultiplier = 1f;
		/// <summary>
		/// Only Play and Stop change this: playOnAwake is stored but never starts the system, while
		/// Unity plays a system with that flag when it starts.
		/// </summary>
		bool m_IsPlaying;
		/// <summary>
		/// Nothing but Clear lowers this count, since particles here never age out, unlike Unity,
		/// where each particle dies at the end of its lifetime.
		/// </summary>
		int m_ParticleCount;

		public bool isPlaying { get { return m_IsPlaying; } }

		/// <summary>
		/// Play and Stop touch only this system; Unity's Play and Stop by default also act on the
		/// child particle systems.
		/// </summary>
		public void Play() { m_IsPlaying = true; }
		public void Stop() { m_IsPlaying = false; }
		public void Clear() { m_ParticleCount = 0; }
		// Particles are not simulated: an emitted particle is only counted.
		public void Emit(EmitParams emitParams, int count) { m_ParticleCount += count; }

		public MainModule main { get { return new MainModule(this); } }
		public EmissionModule emission { get { return new EmissionModule(this); } }
		public InheritVelocityModule inheritVelocity { get { return new InheritVelocityModule(this); } }
		public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule(this); } }
		public SizeOverLifetimeModule sizeOverLifetime { get { return new SizeOverLifetimeModule(this); } }
		public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }
		public ExternalForcesModule externalForces { get { return new ExternalForcesModule(this); } }
		public ShapeModule shape { get { return new ShapeModule(this); } }
		float m_ShapeRadius = 1f;

		public struct ShapeModule {
			readonly ParticleSystem m_System;
			internal ShapeModule(ParticleSystem system) { m_System = system; }
			public float radius { get { return m_System.m_ShapeRadius; } set { m_System.m_ShapeRadius = value; } }
		}

		public struct MainModule {
			readonly ParticleSystem m_System;
			internal MainModule(ParticleSystem system) { m_System = system; }
			public bool playOnAwake { get { return m_System.m_PlayOnAwake; } set { m_System.m_PlayOnAwake = value; } }
			public MinMaxCurve startLifetime { get { return m_System.m_StartLifetime; } set { m_System.m_StartLifetime = value; } }
			public MinMaxCurve startSize { get { return m_System.m_StartSize; } set { m_System.m_StartSize = value; } }
			public MinMaxGradient startColor { get { return m_System.m_StartColor; } set { m_System.m_StartColor = value; } }
		}

		public struct EmissionModule {
			readonly ParticleSystem m_System;
			internal EmissionModule(ParticleSystem system) { m_System = system; }
			public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
			public float rateOverTimeMultiplier { get { return m_System.m_RateOverTimeMultiplier; } set { m_System.m_RateOverTimeMultiplier = value; } }
		}

		public struct InheritVelocityModule {
			readonly ParticleSystem m_System;
			internal InheritVelocityModule(ParticleSystem system) { m_System = system; }
			public bool enabled { get { return m_System.m_InheritVelocityEnabled; } set { m_System.m_InheritVelocityEnabled = value; } }
		}

		public struct VelocityOverLifetimeModule {
			readonly ParticleSystem m_System;
			internal VelocityOverLifetimeModule(ParticleSystem system) { m_System = system; }
			public float yMultiplier { get { return m_System.m_VelocityYMultiplier; } set { m_System.m_VelocityYMultiplier = value; } }
		}

		public struct SizeOverLifetimeModule {
			readonly ParticleSystem m_System;
			internal SizeOverLifetimeModule(ParticleSystem system) { m_System = system; }
			public MinMaxCurve size { get { return m_System.m_SizeOverLifetime; } set { m_System.m_SizeOverLifetime = value; } }
		}

		public struct ColorOverLifetimeModule {
			readonly ParticleSystem m_System;
			internal ColorOverLifetimeModule(ParticleSystem system) { m_System = system; }
			public MinMaxGradient color { get { return m_System.m_ColorOverLifetime; } set { m_System.m_ColorOverLifetime = value; } }
		}

		public struct ExternalForcesModule {
			readonly ParticleSystem m_System;
			internal ExternalForcesModule(ParticleSystem system) { m_System = system; }
			public bool enabled { get { return m_System.m_ExternalForcesEnabled; } set { m_System.m_ExternalForcesEnabled = value; } }
			public float multiplier { get { return m_System.m_ExternalForcesMultiplier; } set { m_System.m_ExternalForcesMultiplier = value; } }
		}

		public struct EmitParams {
			public Vector3 position { get; set; }
			public Color32 startColor { get; set; }
			public bool applyShapeToPosition { get; set; }
		}

		public struct MinMaxCurve {
			public float constantMin;
			public float constantMax;
			public float curveMultiplier;
			public AnimationCurve curve;

			public MinMaxCurve(float constant) { constantMin = constantMax = constant; curveMultiplier = 1f; curve = null; }
			public MinMaxCurve(float min, float max) { constantMin = min; constantMax = max; curveMultiplier = 1f; curve = null; }
			public MinMaxCurve(float multiplier, AnimationCurve curve) { constantMin = constantMax = 0f; curveMultiplier = multiplier; this.curve = curve; }

			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}

		public struct MinMaxGradient {
			public Color color;
			public Gradient gradient;

			public MinMaxGradient(Color color) { this.color = color; gradient = null; }

			public MinMaxGradient(Gradient gradient) { color = Color.white; this.gradient = gradient; }

			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
			public static implicit operator MinMaxGradient(Gradient gradient) { return new MinMaxGradient(gradient); }
		}
	}

	public enum ParticleSystemRenderMode {
		Billboard = 0,
		Stretch = 1,
		HorizontalBillboard = 2,
		VerticalBillboard = 3,
		Mesh = 4,
		None = 5
	}

	public sealed class ParticleSystemRenderer : Renderer {
		public Mesh mesh { get; set; }
		public ParticleSystemRenderMode renderMode { get; set; }
		internal override Mesh RenderedMesh() { return mesh; }
	}
}
