/*
 * Integer period counter: values add with the int + operator and are saved with ReadInt and
 * WriteInt; it counts by month unless another period is passed.
 */
namespace QuateRel
{
	public class PeriodCounterInt : PeriodCounter<int>
	{
		public PeriodCounterInt(Period period = Period.Month) : base(period)
		{
		}

		protected override int AddOperation(int a, int b)
		{
			return a + b;
		}

		protected override int ReadValue(Serialization.StateBinaryReader reader)
		{
			return reader.ReadInt();
		}

		protected override void WriteValue(Serialization.StateBinaryWriter writer, int value)
		{
			writer.WriteInt(value);
		}
	}
}
