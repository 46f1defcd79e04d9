namespace QuateRel.Tracks
{
	/// <summary>
	/// Base values for bridge geometry. Default is the height a bridge piece is set up with when no
	/// pier height applies: a body or span piece always has height 0.
	/// </summary>
	public static class BridgeGeometryBase
	{
		public const int Default = 0;
	}
}
