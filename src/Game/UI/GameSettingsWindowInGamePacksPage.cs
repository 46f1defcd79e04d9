/*
 * Read-only packs page listing the packs enabled for the current save, sorted by title. It has no
 * toggles, settings editing or footer, and calls InitializePage, then AddItem, then
 * InitializeHeader.
 */
using System;
using System.Linq;
using QuateRel.AssetManagement;

namespace QuateRel.Game.UI
{
	public class GameSettingsWindowInGamePacksPage : GameSettingsWindowPacksPage
	{
		public override bool CanEditSettings => false;

		public override bool CanToggle => false;

		public override bool IsPersistent => throw new NotSupportedException();

		protected override bool HasFooter => false;

		public void Initialize()
		{
			InitializePage();
			foreach (Pack item in LazyManager<PackManager>.Current.GetPacks(EnabledPacksPerSaveHelper.GetEnabledPackIds()).OrderBy((Pack x) => x, AlphanumericComparers.PackByTitle))
			{
				AddItem(item);
			}
			InitializeHeader();
		}
	}
}
