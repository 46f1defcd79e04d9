/*
 * Carries a builder-window filter query and the selected packs. FilteredAmount and TotalAmount are
 * public counters, both starting at zero, for whoever applies the filter to update.
 */
using System.Collections.Generic;
using QuateRel.AssetManagement;
using QuateRel.Buildings;

namespace QuateRel.Game.UI
{
	public class BuilderWindowFilterArgs
	{
		public readonly string FilteredValue;

		public readonly string SanitizedValue;

		public readonly IReadOnlyCollection<Pack> SelectedPacks;

		public int FilteredAmount;

		public int TotalAmount;

		public BuilderWindowFilterArgs(string filterValue, IReadOnlyCollection<Pack> selectedPacks)
		{
			FilteredValue = filterValue;
			// A null filter gives a null SanitizedValue. Otherwise the value is lowercased and
			// passed to Sanitize with "_".
			SanitizedValue = filterValue?.ToLower().Sanitize("_");
			SelectedPacks = selectedPacks;
			FilteredAmount = (TotalAmount = 0);
		}
	}
}
