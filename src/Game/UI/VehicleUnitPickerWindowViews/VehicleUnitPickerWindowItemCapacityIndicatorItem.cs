/*
 * Fills one badge with an item icon and a capacity count and returns the badge's total width
 * through the out parameter.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class VehicleUnitPickerWindowItemCapacityIndicatorItem : MonoBehaviour
    {
        [SerializeField]
        private RawImage _image;

        [SerializeField]
        private Text _text;

        public void Set(Item item, int count, out float width)
        {
            _image.SetSpriteAndResizeHorizontally(LazyManager<IconRenderer>.Current.GetRawItemIcon(item));
            _text.text = count.ToString();

            var imageRect = _image.rectTransform.rect;
            
            // The icon slot is at least 80 percent of the image height wide.
            var imageW = Mathf.Max(imageRect.height * 0.8f, imageRect.width);
            float x = 5 + imageW / 2f;
            _image.rectTransform.anchoredPosition = new Vector2(x, 0);
            x += imageW / 2f + 3;

            _text.rectTransform.anchoredPosition = new Vector2(x, 0);
            x += _text.preferredWidth + 5;

            // An image of height 20 and width 10 gives imageW 16. The image is centered at 13, the
            // text sits at 24, and the width is 24 plus the text's preferred width plus 5.
            width = x;
        }
    }
}
