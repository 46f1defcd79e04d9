namespace UIFormat
{
	/// <summary>
	/// The unit system the player picked for distances, speeds, weights and areas.
	/// </summary>
	public enum UIUnitsFormat
	{
		Metric,
		Imperial
	}
}
