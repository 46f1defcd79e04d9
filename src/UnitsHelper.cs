/*
 * Converts speeds between voxels per second, meters per second and kilometers per hour, with five
 * meters to a voxel.
 */
namespace QuateRel
{
	public static class UnitsHelper
	{
		public const float MetersPerVoxel = 5f;

		public static float VpsToMps(float value)
		{
			return value * MetersPerVoxel;
		}

		public static float MpsToVps(float value)
		{
			return value / MetersPerVoxel;
		}

		public static float VpsToKph(float value)
		{
			// 2 voxels/s is 10 m/s, which times 3.6 gives 36 km/h.
			return value * MetersPerVoxel * 3.6f;
		}

		public static float KphToVps(float value)
		{
			return value / 3.6f / MetersPerVoxel;
		}

		public static float KphToMps(float value)
		{
			return value * 1000 / 3600;
		}

		public static float MpsToKph(this float value)
		{
			return value / 1000 * 3600;
		}
	}
}
