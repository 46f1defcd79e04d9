/*
 * Points the player to where an item comes from. It prefers the best deposit of the item outside
 * Hiden regions; failing that, it opens the research of the first recipe that outputs the item. If
 * neither exists, it does nothing.
 */
using System;
using System.Linq;
using UnityEngine;
using QuateRel.Deposits;
using QuateRel.Recipes;
using QuateRel.Researches;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
	public static class RevealItemOriginHelper
	{
		public static void Reveal(Item item, Vector3 closestTo)
		{
			if (item == null)
			{
				throw new ArgumentNullException(nameof(item));
			}

			// Deposits in unlocked regions sort first, because true orders above false when
			// descending; ties are broken by distance to closestTo.
			var closestDeposit = Manager<DepositManager>.Current.GetAll().ToList()
				.Where(x => x.Item == item && x.Region.State != RegionState.Hiden)
				.OrderByDescending(x => x.Region.State == RegionState.Unlocked)
				.ThenBy(x => Vector3.Distance(closestTo, x.Position))
				.FirstOrDefault();

			if (closestDeposit != null)
			    {
			    	GameCameraViewHelper.TryGoTo(closestDeposit.Position, 70f);
			    
			    	// For a deposit in a visible region that is not unlocked, the region details
			    	// window also opens.
			    	if (closestDeposit.Region.State != RegionState.Unlocked)
			    	{
			    		RegionDetailsWindow.ShowUnique(closestDeposit.Region);
			    	}
			    
			    	return;
			    }

			var pendingResearch = Manager<RecipeManager>.Current.GetRecipes().ToList()
				.FirstOrDefault(x => x.OutputItems.Any(y => y.Item == item))?
				.Research;

			if (pendingResearch != null)
			    {
			    	ResearchPickerWindow.ShowUnique(null, pendingResearch);
			    }
		}
	}
}
