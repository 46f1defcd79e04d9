namespace QuateRel.Cities
{
	/// <summary>
	/// Named thresholds on the demand satisfaction grade. Meh is the middling grade: a demand at
	/// or below it does not count as satisfied (the store window warns below High as well).
	/// </summary>
	public static class DemandSatisfactionGrade
	{
		public const Grade Meh = Grade.Normal;
	}
}
