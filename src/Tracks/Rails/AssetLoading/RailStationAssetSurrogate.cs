/*
 * Deserialized fields of a rail station asset, with a nested Platform type used for the left,
 * middle and right platforms. Range and RangeMultiplier are nullable so the handler can apply
 * defaults when they are absent.
 */
using UnityEngine;
using QuateRel.Buildings.AssetLoading;

namespace QuateRel.Tracks.Rails.AssetLoading
{
	public class RailStationAssetSurrogate : PrimitiveBuildingAssetSurrogate
	{
		public class Platform
		{
			public string Cap1Mesh { get; set; }

			public string Cap2Mesh { get; set; }

			public string[] Decorations { get; set; }

			public string Mesh { get; set; }

			public bool Mirror { get; set; }

			public Vector3 Offset { get; set; }

			public int Width { get; set; }
		}

		public int? DefaultLength { get; set; }

		public int? DefaultWidth { get; set; }

		public bool Freight { get; set; }

		public int Height { get; set; }

		public int? MaxLength { get; set; }

		public int? MaxWidth { get; set; }

		public int? MinLength { get; set; }

		public int? MinWidth { get; set; }

		public bool MirrorLeftPlatform { get; set; }

		public bool Passenger { get; set; }

		public string RailUri { get; set; }

		public int? Range { get; set; }

		public float? RangeMultiplier { get; set; }

		public string ResearchUri { get; set; }

		public bool UseSimpleNames { get; set; }

		/// <summary>
		/// Defaults to true, so a file that does not set Legacy gets the legacy platform rewrite in
		/// RailStationAssetHandler.
		/// </summary>
		public bool Legacy { get; set; } = true;


		public Platform LeftPlatform { get; set; }

		public Platform MiddlePlatform { get; set; }

		public Platform RightPlatform { get; set; }

		/// <summary>
		/// Write-only alias for LeftPlatform; a null value is ignored, so it never clears a
		/// platform already set.
		/// </summary>
		[System.ObsoleteAttribute]
		public Platform EdgePlatform
		{
			set
			{
				if (value != null)
				{
					LeftPlatform = value;
				}
			}
		}

		/// <summary>
		/// Write-only alias for MiddlePlatform that ignores null in the same way.
		/// </summary>
		[System.ObsoleteAttribute]
		public Platform IslandPlatform
		{
			set
			{
				if (value != null)
				{
					MiddlePlatform = value;
				}
			}
		}
	}
}
