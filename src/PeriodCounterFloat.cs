/*
 * Float period counter: it sums with plain addition, saves values with ReadFloat and WriteFloat,
 * and counts by month by default.
 */
namespace QuateRel
{
	public class PeriodCounterFloat : PeriodCounter<float>
	{
		public PeriodCounterFloat(Period period = Period.Month) : base(period)
		{
		}

		protected override float AddOperation(float a, float b)
		{
			return a + b;
		}

		protected override float ReadValue(Serialization.StateBinaryReader reader)
		{
			return reader.ReadFloat();
		}

		protected override void WriteValue(Serialization.StateBinaryWriter writer, float value)
		{
			writer.WriteFloat(value);
		}
	}
}
