/*
 * Lazily created manager that builds one RestoreSelectedTabGroup in OnInitialize and exposes it as
 * StorageNetworkBuildingWindows for callers to share.
 */
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
	public class RestoreSelectedTabGroupManager : LazyManager<RestoreSelectedTabGroupManager>
	{
		public RestoreSelectedTabGroup StorageNetworkBuildingWindows { get; private set; }

		protected override void OnInitialize()
		{
			StorageNetworkBuildingWindows = new RestoreSelectedTabGroup();
		}
	}
}
