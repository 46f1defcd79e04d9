/*
 * Hover popup that previews a vehicle recipe by reusing the unit picker item view. ShowFor opens a
 * 150 by 220 frame just below the mouse and fills it with one picker item built from the recipe.
 * The item is stretched over the popup, and its button's normal color is faded to a faint black.
 * Show and hide animations run on the popup's CanvasGroup, and the popup root itself serves as the
 * content container.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Game.UI;
using QuateRel.Game.UI.VehicleUnitPickerWindowViews;
using QuateRel.Tracks;

namespace QuateRel.UI
{
    public class VehicleRecipePopup : Popup
    {
        protected internal override IEnumerator AnimateHide()
        {
            return Animations.AnimatePopupHide(GetComponent<CanvasGroup>());
        }

        protected internal override IEnumerator AnimateShow()
        {
            return Animations.AnimatePopupShow(GetComponent<CanvasGroup>());
        }

        protected override Transform SetupContentContainer()
        {
            return transform;
        }

        public static VehicleRecipePopup ShowFor(VehicleRecipe recipe)
        {
            // The 20-unit downward offset is scaled by the UI scale so the gap stays the same
            // relative to UI elements.
            var uiPosition = Input.mousePosition + new Vector3(0, -20) * UIManager.Current.Scale;

            var popup = UIManager.Current.CreateFrame<VehicleRecipePopup>(uiPosition);
            popup.RectTransform.sizeDelta = new Vector2(150, 220);

            var unitView = Instantiate(R.Game.UI.VehicleUnitPickerWindow.VehicleUnitPickerWindowItem, popup.ContentContainer);
            unitView.Initialize();

            var item = new VehicleUnitPickerWindowItem(recipe, true, false);
            unitView.SetItem(item);
            unitView.transform.Stretch();

            var selectable = unitView.GetComponent<Button>();
            var colors = selectable.colors;
            colors.normalColor = Color.black.WithAlpha(0.09f);
            selectable.colors = colors;

            return popup;
        }
    }
}
