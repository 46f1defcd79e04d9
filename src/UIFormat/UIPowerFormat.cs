namespace UIFormat
{
	/// <summary>
	/// The unit the player picked for engine power.
	/// </summary>
	public enum UIPowerFormat
	{
		Watt,
		Hp
	}
}
