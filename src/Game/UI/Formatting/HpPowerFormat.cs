/*
 * Turns watts into a whole number: divide by 1000, then multiply by 1.34, so 100000 W gives 134.
 */
namespace QuateRel.Game.UI.Formatting
{
	public class HpPowerFormat : PowerFormat
	{
		public override string PowerUnits => S.Hp;

		protected override int ConvertPower(float watts)
		{
			return (watts / 1000f * 1.34f).RoundToInt();
		}
	}
}
