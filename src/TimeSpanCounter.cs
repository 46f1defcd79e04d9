/*
 * Keeps per-day totals in a ring buffer that spans a fixed number of game days, plus a lifetime
 * total. Every public call except Reset, Read, CopyFrom and Write first runs Invalidate, which
 * rolls the ring forward by the game days elapsed since the last such call and zeroes the slots
 * for skipped days. Offsets count back from today, with 0 meaning the current day. Subclasses
 * supply addition, division and serialization for the value type, and three are given, for double,
 * int and float.
 */
using System;
using System.Text;
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel
{
    [SchemaVersion(1)]
    public abstract class TimeSpanCounter<T>
    {
        private readonly StringBuilder _stringBuilder = new StringBuilder();

        /// <summary>
        /// Ring buffer in which _currentIndex is today's slot and older days sit at lower indices,
        /// wrapping around.
        /// </summary>
        private readonly T[] _data;
        /// <summary>
        /// Absolute game day number, counted from DateTime.MinValue, that _currentIndex stands for.
        /// </summary>
        private int _currentDay;
        private int _currentIndex;

        protected TimeSpanCounter(int days)
        {
            _data = new T[days];
        }

        public int Days => _data.Length;
        public T Lifetime { get; private set; }

        /// <summary>
        /// Adds to today's slot and to the lifetime total; Lifetime is not reduced when days roll
        /// out of the ring.
        /// </summary>
        public void Add(T value)
        {
            Invalidate();
            
            _data[_currentIndex] = AddValue(_data[_currentIndex], value);
            Lifetime = AddValue(Lifetime, value);
        }

        /// <summary>
        /// Divides by the number of days summed, and empty days count as zero. With 30 days and
        /// skip 1, the 29 days before today are averaged.
        /// </summary>
        public T Average(int skip = 0)
        {
            Invalidate();
            return DivideValue(SumInternal(skip), Days - skip);
        }

        /// <summary>
        /// Copies the ring contents and position but not Lifetime. The other counter may not have
        /// more days than this one, because CopyTo throws if the destination is too small.
        /// </summary>
        public virtual void CopyFrom(TimeSpanCounter<T> other)
        {
            other._data.CopyTo(_data, 0);
            _currentDay = other._currentDay;
            _currentIndex = other._currentIndex;
        }

        public T Get(int offset)
        {
            Invalidate();
            return _data[GetIndex(offset)];
        }

        public string GetDebugString()
        {
            Invalidate();

            _stringBuilder.Clear();
            for (var i = 0; i < _data.Length; i++)
            {
                _stringBuilder.Append($"{_data[i]} ");
            }
            _stringBuilder.Append($"= {Sum()}");
            
            return _stringBuilder.ToString();
        }

        /// <summary>
        /// Restores the days as saved; the next Invalidate rolls the ring forward to the current
        /// date. Lifetime is read only from schema 1 on.
        /// </summary>
        public void Read(StateBinaryReader reader)
        {
            _currentDay = reader.ReadInt();
            _currentIndex = reader.ReadInt();

            // Extra saved values beyond this counter's length are read and discarded, so the
            // stream stays aligned if a save held more days than this counter.
            var savedCount = reader.ReadInt();
            var valuesCount = Math.Min(savedCount, _data.Length);

            for (var i = 0; i < valuesCount; i++)
            {
                _data[i] = ReadValue(reader);
            }

            for (var i = valuesCount; i < savedCount; i++)
            {
                ReadValue(reader);
            }
            
            if (SchemaVersion<TimeSpanCounterSchema>.AtLeast(1))
            {
                Lifetime = ReadValue(reader);
            }
        }

        /// <summary>
        /// Zeroes every day and the lifetime total; the current day and index are kept.
        /// </summary>
        public void Reset()
        {
            for (var i = 0; i < _data.Length; i++)
            {
                _data[i] = default;
            }

            Lifetime = default;
        }

        public void Set(int offset, T value)
        {
            Invalidate();
            _data[GetIndex(offset)] = value;
        }

        public void SetAll(T value)
        {
            Invalidate();
            
            for (var i = 0; i < _data.Length; i++)
            {
                _data[i] = value;
            }
        }

        public T Sum(int skip = 0)
        {
            Invalidate();
            return SumInternal(skip);
        }
        
        public void Write(StateBinaryWriter writer)
        {
            writer.WriteInt(_currentDay);
            writer.WriteInt(_currentIndex);
            writer.WriteInt(_data.Length);
            
            foreach (var value in _data)
            {
                WriteValue(writer, value);
            }

            WriteValue(writer, Lifetime);
        }

        /// <summary>
        /// Maps an offset back from today to a slot. With 30 days and _currentIndex 2, offset 0
        /// gives slot 2 and offset 3 gives slot 29; negative offsets throw.
        /// </summary>
        private int GetIndex(int offset)
        {
            if (offset < 0 || offset > _data.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(offset));
            }

            return (_data.Length + _currentIndex - offset) % _data.Length;
        }

        /// <summary>
        /// Rolls the ring forward to today's game day. With 30 days, index 28 and 3 days passed,
        /// the new index is 1 and slots 1, 0 and 29 are cleared for the three days just entered. A
        /// gap longer than the ring clears all of it, and a clock that moved backwards changes
        /// nothing.
        /// </summary>
        private void Invalidate()
        {
            // The day count comes from TimeManager's world date, so the ring advances with game
            // time, not real time.
            var currentDay = (int) (TimeManager.Current.DateTime - DateTime.MinValue).TotalDays;
            var diffDay = Mathf.Max(currentDay - _currentDay, 0);

            if (diffDay == 0)
            {
                return;
            }

            var currentIndex = (_currentIndex + diffDay) % _data.Length;

            diffDay = Math.Min(diffDay, _data.Length);
            
            for (var i = 0; i < diffDay; i++)
            {
                _data[(_data.Length + currentIndex - i) % _data.Length] = default;
            }

            _currentDay = currentDay;
            _currentIndex = currentIndex;
        }

        /// <summary>
        /// Sums from offset skip back to the oldest slot, so skip 0 covers every day.
        /// </summary>
        private T SumInternal(int skip)
        {
            var sum = default(T);

            for (var i = 0; i < _data.Length - skip; i++)
            {
                sum = AddValue(sum, _data[GetIndex(skip + i)]);
            }

            return sum;
        }
        
        protected abstract T AddValue(T a, T b);
        protected abstract T DivideValue(T a, int b);
        protected abstract T ReadValue(StateBinaryReader reader);
        protected abstract void WriteValue(StateBinaryWriter writer, T value);
    }

    public class TimeSpanCounterDouble : TimeSpanCounter<double>
    {
        public TimeSpanCounterDouble(int days = 30) : base(days)
        {
        }

        protected override double AddValue(double a, double b) => a + b;
        protected override double DivideValue(double a, int b) => a / b;
        protected override double ReadValue(StateBinaryReader reader) => reader.ReadDouble();
        protected override void WriteValue(StateBinaryWriter writer, double value) => writer.WriteDouble(value);
    }

    public class TimeSpanCounterInt : TimeSpanCounter<int>
    {
        public TimeSpanCounterInt(int days = 30) : base(days)
        {
        }

        protected override int AddValue(int a, int b) => a + b;
        protected override int DivideValue(int a, int b) => a / b;
        protected override int ReadValue(StateBinaryReader reader) => reader.ReadInt();
        protected override void WriteValue(StateBinaryWriter writer, int value) => writer.WriteInt(value);
    }
    
    public class TimeSpanCounterFloat : TimeSpanCounter<float>
    {
        public TimeSpanCounterFloat(int days = 30) : base(days)
        {
        }

        protected override float AddValue(float a, float b) => a + b;
        protected override float DivideValue(float a, int b) => a / b;
        protected override float ReadValue(StateBinaryReader reader) => reader.ReadFloat();
        protected override void WriteValue(StateBinaryWriter writer, float value) => writer.WriteFloat(value);
    }

    [SchemaVersion(1)]
    public sealed class TimeSpanCounterSchema
    {
    }
}
