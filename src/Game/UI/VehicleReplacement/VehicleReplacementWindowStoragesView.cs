/*
 * Summarizes what a consist can carry. It gathers the non-null storages of the consist's units,
 * shows thumbnails for up to three distinct items, and then picks a caption by item count. A
 * single item shows its summed capacity, several items hide the capacity and show a +N count past
 * the limit, and no items hide the whole view. A hover tooltip listing every storage is attached
 * in all cases.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;

namespace QuateRel.Game.UI.VehicleReplacement
{
    public class VehicleReplacementWindowStoragesView : MonoBehaviour
    {
        private const int OverflowLimit = 3;

        private Text _capacityOverflowText;
        private Transform _capacityOverflowTextContainer;
        private Transform _capacityValueContainer;
        private Text _capacityValueText;
        private Transform _itemsContainer;

        public void Initialize(VehicleConsist consist, float height)
        {
            _itemsContainer = transform.Find("ItemsContainer");
            _capacityValueContainer = transform.Find("CapacityValueContainer");
            _capacityValueText = transform.Find<Text>("CapacityValueContainer/Text");
            _capacityOverflowTextContainer = transform.Find("OverflowCountTextContainer");
            _capacityOverflowText = transform.Find<Text>("OverflowCountTextContainer/Text");

            _itemsContainer.Clear();
            // Units without storage are dropped, but repeated items are kept here so their
            // capacities can be summed and listed.
            var storages = consist.Units.ToList().Select(x => x.Storage).Where(x => x != null).ToList();
            var items = storages.Select(x => x.Item).Distinct().ToList();
            foreach (var item in items.Take(OverflowLimit))
            {
                var thumb = Object.Instantiate(R.Game.UI.VehicleReplacementWindow.VehicleReplacementWindowStoragesViewItem, _itemsContainer);
                var sprite = LazyManager<IconRenderer>.Current.GetRawItemIcon(item);
                thumb.SetSprite(sprite);
                // Thumbnails are scaled to the given height with their aspect kept: a 32×16 sprite
                // at height 9 scales by 0.5625 to 18 wide.
                var adjustedScale = height / sprite.PixelRect.height;
                var layout = thumb.GetComponent<LayoutElement>();
                layout.preferredWidth = sprite.PixelRect.width * adjustedScale;
                layout.preferredHeight = height;
            }

            if (items.Count == 0)
            {
                gameObject.SetActive(false);
            }

            else if (items.Count == 1)
            {
                gameObject.SetActive(true);
                _capacityOverflowTextContainer.SetActive(false);
                _capacityValueContainer.SetActive(true);
                var onlyItem = items[0];
                // Capacity adds up every storage of that item, so two holds of 20 show 40.
                var capacity = storages.Where(x => x.Item == onlyItem).Sum(x => x.Capacity);
                _capacityValueText.text = capacity.Nicify();
            }

            else
            {
                gameObject.SetActive(true);
                _capacityValueContainer.SetActive(false);

                if (items.Count > OverflowLimit)
                {
                    _capacityOverflowTextContainer.SetActive(true);
                    // With 5 distinct items, three get thumbnails and the text reads +2.
                    _capacityOverflowText.text = $"+{items.Count - OverflowLimit}";
                }
                else
                {
                    _capacityOverflowTextContainer.SetActive(false);
                }
            }

            VehicleReplacementWindowStoragesViewTooltip.For(transform, storages);
        }
    }
}
