/*
 * Seedable pseudo-random generator that advances a 64-bit state with shift-xor steps and a
 * multiply. Three seed parts are combined into the starting state: the clock or an explicit seed,
 * a channel, and a per-key value set by SetSeed. The seeds and the current state can be written
 * and read back, so a restored generator continues the same sequence.
 */
using QuateRel.Serialization;

namespace QuateRel {
    public class QuickRandom {
        private const ulong Multiplier = 2685821657736338717;

        private ulong _seed1;
        private ulong _seed2;
        private ulong _seed3;

        private ulong _state;

        public QuickRandom() {
            _seed1 = (ulong)System.DateTime.Now.Ticks;
            RecalculateSeed();
        }

        public QuickRandom(long seed, long channel = 0) {
            _seed1 = (ulong)seed;
            _seed2 = (ulong)channel;
            RecalculateSeed();
        }

        public QuickRandom(StateBinaryReader reader) {
            Read(reader);
        }

        public float RangeFloat(float min, float max) {
            return min + (float)((max - min) * NextDoubleInternal());
        }

        public int RangeInt(int min, int max) {
            // The upper bound is exclusive: RangeInt(2, 5) with a draw of 0.999 gives 2 +
            // (int)2.997 = 4.
            return min + (int)((max - min) * NextDoubleInternal());
        }

        public short RangeShort() {
            return RangeShort(short.MinValue, short.MaxValue);
        }

        public short RangeShort(short min, short max) {
            return (short)RangeInt(min, max);
        }

        public void SetSeed(int value) {
            // Only the third seed part is replaced, and the state restarts from all three, so the
            // same seed, channel and key give the same sequence.
            _seed3 = (ulong)value.GetHashCode();
            RecalculateSeed();
        }

        public void SetSeed(Xz xz) {
            _seed3 = (ulong)xz.GetHashCode();
            RecalculateSeed();
        }

        public void SetSeed(Xyz xyz) {
            _seed3 = (ulong)xyz.GetHashCode();
            RecalculateSeed();
        }

        public float UnitFloat() {
            return (float)NextDoubleInternal();
        }

        /// <summary>
        /// The field order here must match Read.
        /// </summary>
        public void Write(StateBinaryWriter writer) {
            writer.WriteULong(_seed1);
            writer.WriteULong(_seed2);
            writer.WriteULong(_seed3);
            writer.WriteULong(_state);
        }

        protected double NextDoubleInternal() {
            // Dividing a 32-bit value by 2^32 gives a result in [0, 1); for example, 2147483648
            // gives 0.5.
            return NextUIntInternal() / 4294967296.0;
        }

        protected uint NextUIntInternal() {
            _state ^= _state >> 12;
            _state ^= _state << 25;
            _state ^= _state >> 27;
            // Returns the upper 32 bits of the multiplied state, while the state itself keeps only
            // the shift-xor result.
            return (uint)((_state * Multiplier) >> 32);
        }

        private void Read(StateBinaryReader reader) {
            _seed1 = reader.ReadULong();
            _seed2 = reader.ReadULong();
            _seed3 = reader.ReadULong();

            _state = reader.ReadULong();
        }

        private void RecalculateSeed() {
            _state = Multiplier + (_seed1 * Multiplier) + (_seed2 * Multiplier) + (_seed3 * Multiplier);
        }
    }
}
