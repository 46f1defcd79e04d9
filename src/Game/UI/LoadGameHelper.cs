/*
 * Starts loading a save into the game scene once every content pack it lists is present. If any
 * pack is missing, the save goes to the metadata editing window instead, so the player can resolve
 * the missing packs first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using QuateRel.AssetManagement;
using QuateRel.Serialization;
using QuateRel.UI.Windows;
using QuateRel.Cities;
using QuateRel.Localization;
using QuateRel.Recipes;
using QuateRel.Researches;
using QuateRel.UI;
using QuateRel.Utils;
using QuateRel.Audio;

namespace QuateRel.Game.UI
{
	public static class LoadGameHelper
	{
		public static void Load(ExtendedSaveMetadata metadata, IEnumerable<PackId> packs)
		{
			SaveManager.Load("GameScene", metadata, packs);
			// Time.timeScale is global and survives scene loads, so it is reset to normal speed
			// here after the load is started.
			Time.timeScale = 1;
		}

		public static void TryLoad(ExtendedSaveMetadata metadata)
		{
			List<PackId> availablePacks;
			List<ExtendedSaveMetadata.SaveMetadataPack> missingPacks;
			EditSaveMetadataWindow.GetPacksForSave(metadata, out availablePacks, out missingPacks);
			
			if (missingPacks.Count == 0)
			{
				Load(metadata, availablePacks);
			}
			else
			{
				EditSaveMetadataWindow.ShowForMissing(metadata, availablePacks, missingPacks);
			}
		}
	}
}
