/*
 * Holds an immutable colour cycle: an array of colours plus a duration per phase. GetColor picks
 * the colour for the number of whole phases elapsed and wraps through CycleGet. Write and the
 * reader constructor handle the colours and the duration in the same order.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel.Xmas
{
    public readonly struct XmasWireColors
    {
        private readonly Color[] _colors;
        private readonly float _phaseDuration;

        public XmasWireColors(Color color) : this(new[] {color}, 0f)
        {
        }

        public XmasWireColors([NotNull] Color[] colors, float phaseDuration)
        {
            _colors = colors ?? throw new ArgumentNullException(nameof(colors));
            _phaseDuration = phaseDuration;
        }

        public XmasWireColors(StateBinaryReader reader)
        {
            _colors = reader.ReadColorArray();
            _phaseDuration = reader.ReadFloat();
        }

        public Color[] Colors => _colors;

        public Color GetColor(float time)
        {
            // For example, with a duration of 0.5 and time 1.3, floor(2.6) gives 2, which selects
            // the third colour.
            return _colors.CycleGet(Mathf.FloorToInt(time / _phaseDuration));
        }

        public Color GetColor(float time, int offset)
        {
            // The offset shifts the index, and elapsed phases are subtracted, so the cycle steps
            // backwards relative to the single-argument GetColor.
            return _colors.CycleGet(offset - Mathf.FloorToInt(time / _phaseDuration));
        }

        public void Write(StateBinaryWriter writer)
        {
            writer.WriteColorArray(_colors);
            writer.WriteFloat(_phaseDuration);
        }
    }
}
