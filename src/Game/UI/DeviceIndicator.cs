/*
 * A floating icon over a device's center. It shows the recipe's output items one at a time, or a
 * not-set image on an orange background when there is no recipe. OnUpdate marks the content dirty
 * after more than 3 seconds, and InvalidateContent then advances to the next output. Visibility is
 * false while arrow indicators are active and true while the device is under the cursor. It is
 * also true when the device lacks a recipe but recipes exist for its target; otherwise the
 * visibility setting decides.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Recipes;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class DeviceIndicator : WorldIndicator
    {
        private Image _background;
        private Device _device;
        /// <summary>
        /// Starts at a random 0..1 second, so indicators created together do not all refresh on the
        /// same frame.
        /// </summary>
        private float _elapsedTime;
        private RawImage _image;
        private Image _notSetImage;
        private Recipe _selectedRecipe;
        private RecipeItem _selectedRecipeItem;
        private float _underCursorResetTime;

        public static DeviceIndicator For(Device device)
        {
            if (device == null)
            {
                throw new ArgumentNullException(nameof(device));
            }
            var result = UnityEngine.Object.Instantiate(R.Game.UI.DeviceIndicator);
            result.Initialize(device);
            return result;
        }

        public override bool IsVisible => GetIsVisible();

        public override void OnUpdate()
        {
            base.OnUpdate();

            _elapsedTime += Time.deltaTime;
            if (_elapsedTime > 3)
            {
                _elapsedTime = 0;
                MarkContentDirty();
            }
        }

        protected override Vector3 GetWorldPosition() => _device.Center;

        protected override void InvalidateContent()
        {
            InvalidateIcon();
        }

        private bool GetIsVisible()
        {
            if (_device.ArrowIndicatorsIsActive)
            {
                return false;
            }
            if (GameUI.Current.BuildingUnderCursor == _device)
            {
                // Remembers a 0.05 s unscaled-time window, so the icon stays visible briefly after
                // the cursor leaves the device.
                _underCursorResetTime = Time.unscaledTime + 0.05f;
                return true;
            }
            if (_device.Recipe == null)
            {
                // The missing-recipe prompt is forced visible only when at least one recipe could
                // be picked for this device's target.
                if (Manager<RecipeManager>.Current.GetRecipes(_device.SharedData.RecipeTarget).Count > 0)
                {
                    return true;
                }
            }
            return LazyManager<VisibilitySettings>.Current.DeviceIndicators.IsVisible() || _underCursorResetTime > Time.unscaledTime;
        }

        private void Initialize(Device device)
        {
            name = "DeviceIndicator";
            _background = GetComponent<Image>();
            _image = transform.Find<RawImage>("Image");
            _notSetImage = transform.Find<Image>("NotSetImage");
            _device = device;
            _elapsedTime = UnityEngine.Random.value;

            InvalidateContentInterval = 3;

            Manager<IndicatorManager>.Current.AddIndicator(this, Manager<IndicatorHelper>.Current.DevicesLayer);
        }

        private void InvalidateIcon()
        {
            if (_device.Recipe != null)
            {
                _background.color = Color.white;

                var hasOutput = _device.Recipe.OutputItems.Length > 0;
                if (hasOutput)
                {
                    // A new recipe restarts at its first output. Otherwise Next moves on from the
                    // item shown last, so a recipe with two outputs switches between them on each
                    // refresh.
                    _selectedRecipeItem = Helper.Set(ref _selectedRecipe, _device.Recipe) ? _selectedRecipe.OutputItems[0] : _selectedRecipe.OutputItems.Next(_selectedRecipeItem);
                    _image.SetSpriteAndResizeHorizontally(LazyManager<IconRenderer>.Current.GetRawItemIcon(_selectedRecipeItem.Item));
                }
                // A recipe without outputs keeps the white background but hides the image.
                _image.gameObject.SetActive(hasOutput);
                _notSetImage.gameObject.SetActive(false);
            }
            else
            {
                // No recipe: an orange background and the not-set image replace the item icon.
                _background.color = ColorHelper.FromHexString("ffaa00");
                _image.gameObject.SetActive(false);
                _notSetImage.gameObject.SetActive(true);
            }
        }
    }
}
