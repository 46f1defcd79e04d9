using QuateRel.Localization;

namespace UIFormat
{
	/// <summary>
	/// The unit system the player picked for distances, speeds, weights and areas.
	/// </summary>
	public enum UIUnitsFormat
	{
		[LocalizedDisplayName("base/metric")]
		Metric,
		[LocalizedDisplayName("base/imperial")]
		Imperial
	}
}
