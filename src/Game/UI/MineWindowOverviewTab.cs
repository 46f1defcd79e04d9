/*
 * Shows a mine's storage as a single progress bar for its one item, sized to the storage capacity.
 * Update pushes the current count through Value every frame. OnSelect instead calls SetValue with
 * true, so the bar is set directly to the count when the tab is selected, like the immediate flag
 * in the lab tab.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI {
    public class MineWindowOverviewTab : MonoBehaviour, IWindowTabSelectHandler {
        private Mine _mine;
        private ProgressResourceView _resourceView;

        public void Initialize(Mine mine) {
            _mine = mine;

            transform.Find<MineWindowOverviewTabHeader>("Container/Header").Initialize(mine);

            transform.Find<Text>("Container/Body/InStorage/Label").text = S.MineWindowOverviewTab.ToUpper();
            var resourcesContainer = transform.Find<ScrollRect>("Container/Body/InStorage/ScrollView").content;
            _resourceView = Instantiate(R.Game.UI.ProgressResourceView, resourcesContainer);
            _resourceView.Initialize(mine.Storage.Item, mine.Storage.Count, mine.Storage.Capacity);
        }

        private void Update() {
            _resourceView.Value = _mine.Storage.Count;
        }

        public void OnSelect() {
            _resourceView.SetValue(_mine.Storage.Count, true);
        }
    }
}
