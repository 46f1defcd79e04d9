/*
 * Frame throttles that return true on the frame whose time step crosses a multiple of the period,
 * measured in scaled or unscaled time.
 */
using UnityEngine;

namespace QuateRel
{
	public static class TimeHelper
	{
		public static bool OncePer(double seconds, double time, double deltaTime)
		{
			// With period 1, time 3.02 and a step of 0.03: 3 > 2, so true.
			return seconds <= 0 || (int)(time / seconds) > (int)((time - deltaTime) / seconds);
		}

		public static bool OncePerTime(double seconds = 1, double offset = 0)
		{
			return OncePer(seconds, Time.timeAsDouble - offset, Time.deltaTime);
		}

		public static bool OncePerUnscaledTime(double seconds = 1, double offset = 0)
		{
			return OncePer(seconds, Time.unscaledTimeAsDouble - offset, Time.unscaledDeltaTime);
		}
	}
}
