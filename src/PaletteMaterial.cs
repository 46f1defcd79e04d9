/*
 * Describes one palette entry as a colour plus five byte-sized material values. Each byte property
 * goes through FloatToByteConverter when serialized to or from JSON. Equality is split into a
 * colour part and a values part, so callers can match either part alone. The full Equals, the
 * operators and the hash all use the same six members.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using QuateRel.JsonConverters;

namespace QuateRel
{
	public struct PaletteMaterial : IEquatable<PaletteMaterial>
	{
		public Color32 Color { get; set; }

		/// <summary>
		/// This converter applies to every byte property below, not only CompanyTint.
		/// </summary>
		[JsonConverter(typeof(FloatToByteConverter))]
		public byte CompanyTint { get; set; }

		[JsonConverter(typeof(FloatToByteConverter))]
		public byte Emission { get; set; }

		[JsonConverter(typeof(FloatToByteConverter))]
		public byte Glassiness { get; set; }

		[JsonConverter(typeof(FloatToByteConverter))]
		public byte Smoothness { get; set; }

		[JsonConverter(typeof(FloatToByteConverter))]
		public byte Specular { get; set; }

		/// <summary>
		/// Delegates to ==, which calls Equals, so every comparison path gives the same result.
		/// </summary>
		public static bool operator !=(PaletteMaterial left, PaletteMaterial right)
		{
			return !(left == right);
		}

		public static bool operator ==(PaletteMaterial left, PaletteMaterial right)
		{
			return left.Equals(right);
		}

		public override bool Equals(object obj)
		{
			if (obj is PaletteMaterial)
			{
				PaletteMaterial other = (PaletteMaterial)obj;
				return Equals(other);
			}
			return false;
		}

		public bool Equals(PaletteMaterial other)
		{
			// Two materials are equal only if both the colour and all five values match.
			return EqualsByColor(other) && EqualsByValues(other);
		}

		public bool EqualsByColor(PaletteMaterial other)
		{
			return EqualityComparer<Color32>.Default.Equals(Color, other.Color);
		}

		public bool EqualsByValues(PaletteMaterial other)
		{
			// Emission is checked here as well, though it is declared apart from the other four
			// values.
			return CompanyTint == other.CompanyTint && Glassiness == other.Glassiness && Specular == other.Specular && Smoothness == other.Smoothness && Emission == other.Emission;
		}

		public override int GetHashCode()
		{
			// Uses the same six members as Equals, so materials that are equal always produce the
			// same hash.
			return ((((Color.GetHashCode() * -1521134295 + CompanyTint.GetHashCode()) * -1521134295 + Glassiness.GetHashCode()) * -1521134295 + Specular.GetHashCode()) * -1521134295 + Smoothness.GetHashCode()) * -1521134295 + Emission.GetHashCode();
		}
	}
}
