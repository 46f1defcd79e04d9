/*
 * Carries the raw research data read from an asset. The obsolete properties are write-only and
 * forward older field names to the current ones, so values given under TaskCount, TasksMultiplier,
 * ItemsPerTask, PricePerTask or PriceMultiplier land in the day-based fields.
 */
using System;

namespace QuateRel.Researches.AssetLoading
{
	public class ResearchAssetSurrogate
	{
		public bool CompletedByDefault { get; set; }

		public int? Days { get; set; }

		[Obsolete]
		public int? TaskCount
		{
			set => Days = value;
		}

		public float? DaysMultiplier { get; set; }

		[Obsolete]
		public float? TasksMultiplier
		{
			set => DaysMultiplier = value;
		}

		public bool Goal { get; set; }

		public bool Hidden { get; set; }

		public RequiredItem[] ItemsPerDay { get; set; }

		[Obsolete]
		public RequiredItem[] ItemsPerTask
		{
			set => ItemsPerDay = value;
		}

		public string[] ParentResearchUris { get; set; }

		public string[] RequiredResearchUris
		{
			get => ParentResearchUris;
			set => ParentResearchUris = value;
		}

		public double? PricePerDay { get; set; }

		[Obsolete]
		public double? PricePerTask
		{
			set => PricePerDay = value;
		}

		public double? PricePerDayMultiplier { get; set; }

		[Obsolete]
		public double? PriceMultiplier
		{
			set => PricePerDayMultiplier = value;
		}

		public int Tier { get; set; }

		/// <summary>
		/// Under the ShouldSerialize naming convention this keeps the RequiredResearchUris alias
		/// out of serialized output, so only ParentResearchUris is written.
		/// </summary>
		public bool ShouldSerializeRequiredResearchUris()
		{
			return false;
		}

		public class RequiredItem
		{
			public int? Count { get; set; }
			public float? CountMultiplier { get; set; }
			public string Uri { get; set; }
		}
	}
}
