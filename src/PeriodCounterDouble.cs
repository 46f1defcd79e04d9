/*
 * Period counter for doubles: it sums with plain addition, saves values as doubles through the
 * state reader and writer, and counts by month unless another period is passed.
 */
namespace QuateRel
{
	public class PeriodCounterDouble : PeriodCounter<double>
	{
		public PeriodCounterDouble(Period period = Period.Month) : base(period)
		{
		}

		protected override double AddOperation(double a, double b)
		{
			return a + b;
		}

		protected override double ReadValue(Serialization.StateBinaryReader reader)
		{
			return reader.ReadDouble();
		}

		protected override void WriteValue(Serialization.StateBinaryWriter writer, double value)
		{
			writer.WriteDouble(value);
		}
	}
}
