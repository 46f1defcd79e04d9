/*
 * A power format in kilowatts: watts are divided by 1000 and rounded, so 1400 W gives 1.
 */
namespace QuateRel.Game.UI.Formatting
{
	public class WattPowerFormat : PowerFormat
	{
		public override string PowerUnits => S.Kw;
		
		protected override int ConvertPower(float watts)
		{
			float kw = watts / 1000f;
			return kw.RoundToInt();
		}
	}
}
