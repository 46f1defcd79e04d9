/*
 * One tooltip row: fills the thumbnail with the storage item's icon, resized horizontally, and
 * sets a text that joins the item's display name with its capacity.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleReplacement
{
    public class VehicleReplacementWindowStoragesViewTooltipItem : MonoBehaviour
    {
        public void Initialize(Storage storage)
        {
            transform.Find<RawImage>("ThumbContainer/Thumb")
                .SetSpriteAndResizeHorizontally(LazyManager<IconRenderer>.Current.GetRawItemIcon(storage.Item));
            transform.Find<Text>("Text").text = StringHelper.FormatCountString(storage.Item.DisplayName, storage.Capacity.Nicify());
        }
    }
}
