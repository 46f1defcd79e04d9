/*
 * Opens a popup near the mouse that shows a recipe view, with a list of the devices able to make
 * the recipe placed outside the popup's left edge. ShowFor creates the frame and initializes it,
 * and Initialize widens both margins to fit the two pieces.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Game.UI;
using QuateRel.Recipes;

namespace QuateRel.UI
{
    public class RecipePopup : Popup
    {
        private RectTransform _devicesRect;

        public static RecipePopup ShowFor(Recipe recipe)
        {
            // The 20-unit downward offset is multiplied by the UI scale, so the gap stays
            // proportional at any UI scale.
            Vector3 position = Input.mousePosition + new Vector3(0, -20) * UIManager.Current.Scale;
            var popup = UIManager.Current.CreateFrame<RecipePopup>(position);
            popup.Initialize(recipe);
            return popup;
        }

        private void Initialize(Recipe recipe)
        {
            var recipeView = Instantiate(R.Game.UI.RecipeView, ContentContainer).Initialize(recipe).WithFooter();
            // The right margin is the recipe view's width plus 20.
            Margin.right = (int)recipeView.GetComponent<RectTransform>().sizeDelta.x + 20;

            InitializeDevices(recipe);

            Background = UIColors.Solid.HeroBackground;
        }

        private void InitializeDevices(Recipe recipe)
        {
            var devices = Instantiate(R.Game.UI.RecipePopup.RecipePopupDeviceList, ContentContainer);
            devices.Initialize(recipe);
            // The device list ignores the layout and is anchored at the top-left corner with a
            // right-edge pivot at x -8, so it sits just left of the content. The left margin then
            // reserves its width plus 20.
            devices.gameObject.GetOrAddComponent<LayoutElement>().ignoreLayout = true;

            _devicesRect = devices.GetComponent<RectTransform>();
            _devicesRect.anchorMin = new Vector2(0, 1);
            _devicesRect.anchorMax = new Vector2(0, 1);
            _devicesRect.pivot = new Vector2(1, 1);
            _devicesRect.anchoredPosition = new Vector2(-8, 0);
            Margin.left = (int)_devicesRect.sizeDelta.x + 20;
        }
    }
}
