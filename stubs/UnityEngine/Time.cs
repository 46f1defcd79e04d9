// Stand-in for the Unity engine: Time, advanced by HeadlessHost.RunFrame.
using System.Diagnostics;

namespace UnityEngine {
	public static class Time {
		static readonly Stopwatch s_Clock = Stopwatch.StartNew();

		public static float time { get { return (float)timeAsDouble; } }
		public static double timeAsDouble { get; private set; }
		public static double unscaledTimeAsDouble { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get { return (float)unscaledTimeAsDouble; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float smoothDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }

		internal static void Advance(float step) {
			unscaledDeltaTime = step;
			unscaledTimeAsDouble += step;
			// deltaTime is not capped here, unlike Unity, which limits it to
			// Time.maximumDeltaTime.
			deltaTime = step * timeScale;
			timeAsDouble += deltaTime;
			smoothDeltaTime = smoothDeltaTime == 0f ? deltaTime : smoothDeltaTime * 0.8f + deltaTime * 0.2f;
			frameCount++;
		}
	}
}
