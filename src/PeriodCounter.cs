/*
 * Accumulates a value per week, month or year of game time, and keeps the current period's total,
 * the previous period's total and a lifetime total. Every Add, and every read of CurrentValue or
 * PreviousValue, first runs EnsureSwap. EnsureSwap compares the stored period index with the one
 * computed from TimeManager's date and rolls the totals over when it changed. Subclasses supply
 * the addition and the binary serialization.
 */
using System;
using System.ComponentModel;
using QuateRel.Serialization;

namespace QuateRel
{
	public abstract class PeriodCounter<T>
	{
		private readonly Period _period;

		private T _currentValue;
		private int _periodIndex;
		private T _previousValue;

		protected PeriodCounter(Period period)
		{
			_period = period;
		}

		public T CurrentValue => GetCurrentValue();
		public T LifetimeValue { get; private set; }
		public T PreviousValue => GetPreviousValue();

		public void Add(T value)
		{
			EnsureSwap();
			_currentValue = AddOperation(_currentValue, value);
			LifetimeValue = AddOperation(LifetimeValue, value);
		}

		public void Read(StateBinaryReader reader)
		{
			// The order must match Write: period index, previous, current, lifetime.
			_periodIndex = reader.ReadInt();
			_previousValue = ReadValue(reader);
			_currentValue = ReadValue(reader);
			LifetimeValue = ReadValue(reader);
		}

		public void Write(StateBinaryWriter writer)
		{
			writer.WriteInt(_periodIndex);
			WriteValue(writer, _previousValue);
			WriteValue(writer, _currentValue);
			WriteValue(writer, LifetimeValue);
		}

		private void EnsureSwap()
		{
			var periodIndex = GetPeriodIndex();

			if (_periodIndex != periodIndex)
			{
				// After a gap of several periods, previous holds the total of the last period in
				// which the counter was touched, not zero.
				Helper.Swap(ref _currentValue, ref _previousValue);
				_currentValue = default;
				_periodIndex = periodIndex;
			}
		}

		private T GetCurrentValue()
		{
			EnsureSwap();
			return _currentValue;
		}

		private int GetPeriodIndex()
		{
			var date = LazyManager<TimeManager>.Current.DateTime;

			switch (_period)
			{
				case Period.Week:
					// The cast applies before the division, so whole days since DateTime's default
					// are split into weeks. Months give Year * 12 + Month, so March of year 10 is
					// 123.
					return (int) (date - default(DateTime)).TotalDays / 7;
				case Period.Month:
					return date.Year * 12 + date.Month;
				case Period.Year:
					return date.Year;
				default:
					throw new InvalidEnumArgumentException();
			}
		}

		private T GetPreviousValue()
		{
			EnsureSwap();
			return _previousValue;
		}

		protected abstract T AddOperation(T a, T b);

		protected abstract T ReadValue(StateBinaryReader reader);

		protected abstract void WriteValue(StateBinaryWriter writer, T value);
	}
}
