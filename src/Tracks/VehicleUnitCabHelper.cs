/*
 * Prefixes a debug label with cab markers: red when the recipe's last unit has a cab at its rear
 * end, and green when the first unit has one at its front, with flipping taken into account.
 */
using System.Linq;
using UnityEngine.UI;

namespace QuateRel.Tracks
{
	public static class VehicleUnitCabHelper
	{
		public static void Debug(VehicleRecipe recipe, Text text)
		{
			VehicleRecipeSectionUnit lastUnit = recipe.Sections.Last().Units.Last();
			if (lastUnit.Unit.SharedData.GetRearCab(lastUnit.Flipped))
			{
				text.text = "<color=red>></color> " + text.text;
			}

			// Green is added after red, so it ends up leftmost.
			VehicleRecipeSectionUnit firstUnit = recipe.Sections.First().Units.First();
			if (firstUnit.Unit.SharedData.GetFrontCab(firstUnit.Flipped))
			{
				text.text = "<color=green><</color> " + text.text;
			}
		}
	}
}
