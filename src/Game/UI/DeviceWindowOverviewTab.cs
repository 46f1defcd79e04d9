/*
 * The overview tab of a device window. It shows the recipe with per-item progress, or a
 * placeholder when no recipe is set, plus a button that opens the recipe picker. Initialize finds
 * the children, subscribes to the recipe and item-count events, and runs OnRecipeChanged with the
 * current recipe so the first display matches. Recipe changes switch between placeholder and body
 * and restyle the button. Item-count changes refresh the progress values.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Recipes;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class DeviceWindowOverviewTab : MonoBehaviour
    {
        private Transform _body;
        private Device _device;
        private Transform _placeholder;
        private Button _primaryButton;
        private Text _primaryButtonText;
        private DeviceWindowRecipeView _recipeView;
        private Graphic _separator;

        public void Initialize(Device device)
        {
            _device = device;

            transform.Find<DeviceWindowOverviewTabHeader>("Container/Header").Initialize(device);
            _placeholder = transform.Find("Container/Placeholder");
            _body = transform.Find("Container/Body");
            _recipeView = transform.Find<DeviceWindowRecipeView>("Container/Body/RecipeView");
            _primaryButton = transform.Find<Button>("Container/SelectRecipeButton");
            _primaryButton.onClick.AddListener(OnSelectRecipeButtonClicked);
            _primaryButtonText = _primaryButton.transform.Find<Text>("Text");
            _primaryButtonText.text = S.DeviceWindowOverviewPrimaryButton;
            _separator = transform.Find<Graphic>("Container/Separator");

            _placeholder.Find<Text>("Text").text = S.DeviceWindowOverviewPlaceholder;

            _device.RecipeChanged += OnRecipeChanged;
            _device.ItemCountChanged += OnDeviceItemCountChanged;
            // Passing null as the old value just reuses the event path for the initial state.
            OnRecipeChanged(_device, null, _device.Recipe);
        }

        /// <summary>
        /// The event subscriptions stay while the tab is deselected and end when the tab is
        /// destroyed.
        /// </summary>
        private void OnDestroy()
        {
            if (_device != null)
            {
                _device.RecipeChanged -= OnRecipeChanged;
                _device.ItemCountChanged -= OnDeviceItemCountChanged;
            }
        }

        private void InvalidatePrimaryButton()
        {
            // With no recipe, the button is styled as the positive primary action and the
            // separator blends into the background. With a recipe, the button is muted.
            var hasHint = _device.Recipe == null;
            _separator.color = hasHint ? UIColors.Solid.ContentBackground : UIColors.Solid.Separator;
            _primaryButton.targetGraphic.color = hasHint ? UIColors.Solid.PrimaryActionButton.Positive.Background : UIColors.Solid.ContentBackground.Color;
            _primaryButtonText.color = hasHint ? UIColors.Solid.PrimaryActionButton.Positive.Foreground : UIColors.Solid.PartiallyTransparentText;
        }

        private void InvalidateResources()
        {
            // Without a recipe the body is hidden and has no slots to update.
            if (_device.Recipe == null)
            {
                return;
            }
            var inputItems = _device.Recipe.InputItems;
            for (int i = 0; i < inputItems.Length; i++)
            {
                // Inputs use received counts and outputs use produced counts, matched by their
                // position in the recipe's arrays.
                _recipeView.SetItemProgress(inputItems[i], _device.GetReceivedItemCount(i));
            }
            var outputItems = _device.Recipe.OutputItems;
            for (int i = 0; i < outputItems.Length; i++)
            {
                _recipeView.SetItemProgress(outputItems[i], _device.GetProducedItemCount(i));
            }
        }

        private void OnDeviceItemCountChanged()
        {
            InvalidateResources();
        }

        private void OnRecipeChanged(QuateRel.Buildings.Device sender, QuateRel.Recipes.Recipe oldValue, QuateRel.Recipes.Recipe newValue)
        {
            _placeholder.SetActive(newValue == null);
            _body.SetActive(newValue != null);
            InvalidatePrimaryButton();
            if (newValue != null)
            {
                // The view is rebuilt for the new recipe before InvalidateResources, so progress
                // lands on the new recipe's items.
                _recipeView.Initialize(newValue);
                InvalidateResources();
            }
        }

        private void OnSelectRecipeButtonClicked()
        {
            RecipePickerWindow.ShowUnique(_device);
        }
    }
}
