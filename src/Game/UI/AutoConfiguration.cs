namespace QuateRel.Game.UI
{
	/// <summary>
	/// The manager ConsoleManager starts with itself. Nothing in the game says what it configures,
	/// so it only takes part in the managers' lifecycle.
	/// </summary>
	public class AutoConfiguration : Manager<AutoConfiguration>
	{
	}
}
