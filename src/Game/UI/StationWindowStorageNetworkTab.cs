/*
 * Adapts the generic storage network tab to station windows by adding a tip view and
 * station-specific labels. The base Initialize runs first. The tip is then cloned into Head and
 * moved to the top, and the Body source and target labels are overwritten with the station
 * wording.
 */
using QuateRel.Game.UI.StorageNetworking;

namespace QuateRel.Game.UI
{
    public class StationWindowStorageNetworkTab : StorageNetworkTab
    {
        public override void Initialize(IStorageNetworkNode node)
        {
            base.Initialize(node);
            StationWindowStorageNetworkTabTipView tipView = UnityEngine.Object.Instantiate<StationWindowStorageNetworkTabTipView>(
                R.Game.UI.StationWindow.StationWindowStorageNetworkTabTipView,
                this.transform.Find("Head"));
            tipView.Initialize();
            tipView.transform.SetAsFirstSibling();
            this.transform.Find("Body/Sources").Find<UnityEngine.UI.Text>("Label").text =
                S.StationWindowOverviewSourcesLabel.ToUpper();
            this.transform.Find("Body/Targets").Find<UnityEngine.UI.Text>("Label").text =
                S.StationWindowOverviewTargetsLabel.ToUpper();
        }
    }
}
