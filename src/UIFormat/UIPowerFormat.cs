using QuateRel.Localization;

namespace UIFormat
{
	/// <summary>
	/// The unit the player picked for engine power.
	/// </summary>
	public enum UIPowerFormat
	{
		[LocalizedDisplayName("base/kw")]
		Watt,
		[LocalizedDisplayName("base/hp")]
		Hp
	}
}
