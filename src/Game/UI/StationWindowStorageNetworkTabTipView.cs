/*
 * Fills the Container/Text label of the storage tab tip with its fixed tip string.
 */
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class StationWindowStorageNetworkTabTipView : UnityEngine.MonoBehaviour
    {
        public void Initialize()
        {
            this.transform.Find<UnityEngine.UI.Text>("Container/Text").text = (string)S.StationWindowStorageTabTip;
        }
    }
}
