/*
 * The shape of a vehicle recipe asset file: a generation string, a hidden flag, optional research
 * and tags, and sections listing unit URIs.
 */
using System;

namespace QuateRel.Tracks.AssetLoading
{
	public class VehicleRecipeAssetSurrogate
	{
		public string Generation
		{
			get;
			set;
		}

        public bool Hidden { get; set; }

        public string ResearchUri
		{
			get;
			set;
		}

		public VehicleRecipeAssetSurrogate.Section[] Sections
		{
			get;
			set;
		}

		public string[] Tags
		{
			get;
			set;
		}

		/// <summary>
		/// Count, MinCount and MaxCount are nullable and are passed unchanged to
		/// VehicleRecipeSection, so an asset may omit any of them.
		/// </summary>
		public class Section
		{
			public int? Count
			{
				get;
				set;
			}

			public int? MaxCount
			{
				get;
				set;
			}

			public int? MinCount
			{
				get;
				set;
			}

			public VehicleRecipeAssetSurrogate.SectionUnit[] Units
			{
				get;
				set;
			}
		}

		public class SectionUnit
		{
			public bool Flipped
			{
				get;
				set;
			}

			/// <summary>
			/// Resolved through the asset library as the unit type the handler chooses.
			/// </summary>
			public string Uri
			{
				get;
				set;
			}
		}
	}
}
