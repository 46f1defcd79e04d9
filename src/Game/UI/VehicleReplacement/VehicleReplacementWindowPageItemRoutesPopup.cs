/*
 * Popup that lists a recipe's routes, one instantiated row per route in list order, inside the
 * popup's content container with 8 units of horizontal and 4 of vertical padding.
 */
using UnityEngine;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleReplacement
{
    public class VehicleReplacementWindowPageItemRoutesPopup : Popup
    {
        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            Padding = new RectOffset(8, 8, 4, 4);
        }

        public void Initialize(ImmutableList<VehicleRoute> routes)
        {
            for (var i = 0; i < routes.Count; i++)
            {
                var item = InstantiateItem();
                item.Initialize(routes[i]);
            }
        }

        /// <summary>
        /// Each row is a new copy of the prefab, parented to ContentContainer.
        /// </summary>
        private VehicleReplacementWindowPageItemRoutesPopupItem InstantiateItem() =>
            Object.Instantiate(
                R.Game.UI.VehicleReplacementWindow.VehicleReplacementWindowPageItemRoutesPopupItem,
                ContentContainer);

    }
}
