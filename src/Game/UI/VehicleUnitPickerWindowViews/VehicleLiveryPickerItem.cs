/*
 * Builds one livery entry in the picker. It arranges recipe thumbnails painted in the given livery
 * and sizes the layout element to fit them. It also wires the button to the callback and shows the
 * upper-cased display name.
 */
using System;
using System.ComponentModel;
using QuateRel.Tracks;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class VehicleLiveryPickerItem : MonoBehaviour
    {
        public void Initialize(VehicleRecipe recipe, string liveryName, string displayName, Action callback)
        {
            var thumbsRectTransform = transform.Find<RectTransform>("Thumbs");
            var arrangeResult = VehicleIconHelper.Arrange(recipe, thumbsRectTransform, GetScale(recipe.VehicleType), float.PositiveInfinity, liveryName);
            var layoutElement = thumbsRectTransform.GetComponent<LayoutElement>();
            // The preferred size follows the arranged thumbnails, so a recipe with more sections
            // gets a larger entry.
            layoutElement.preferredWidth = arrangeResult.Width;
            layoutElement.preferredHeight = arrangeResult.Height;

            transform.GetComponent<Button>().onClick.AddListener(() => callback());
            transform.Find<Text>("Text").text = displayName.ToUpper();
        }

        private int GetScale(VehicleType vehicleType)
        {
            switch (vehicleType)
            {
                case VehicleType.Car:
                    return 16;
                case VehicleType.Train:
                    return 10;
                default:
                    // Only cars and trains have a scale, so Initialize throws
                    // InvalidEnumArgumentException for any other vehicle type.
                    throw new InvalidEnumArgumentException();
            }
        }
    }
}
