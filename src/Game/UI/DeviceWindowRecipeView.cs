using System.Collections.Generic;
using UnityEngine;
using QuateRel.Recipes;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// A device's recipe as input items on one side and output items on the other, each with a
    /// progress bar of how much of one cycle's count is in (or made).
    /// </summary>
    public class DeviceWindowRecipeView : MonoBehaviour
    {
        private readonly Dictionary<RecipeItem, DeviceWindowItemResourceView> _views =
            new Dictionary<RecipeItem, DeviceWindowItemResourceView>();

        /// <summary>
        /// Rebuilds the views for a new recipe; progress starts empty until SetItemProgress.
        /// </summary>
        public void Initialize(Recipe recipe)
        {
            _views.Clear();
            var inputs = transform.Find("Inputs");
            var outputs = transform.Find("Outputs");
            inputs.Clear(true);
            outputs.Clear(true);

            foreach (var item in recipe.InputItems)
            {
                AddView(item, R.Game.UI.DeviceWindow.InputItem, inputs);
            }
            foreach (var item in recipe.OutputItems)
            {
                AddView(item, R.Game.UI.DeviceWindow.OutputItem, outputs);
            }
        }

        /// <summary>
        /// The bar is full when count reaches the item's count per cycle (at least 1).
        /// </summary>
        public void SetItemProgress(RecipeItem item, int count)
        {
            if (_views.TryGetValue(item, out var view))
            {
                view.SetProgress(count, Mathf.Max(1, Mathf.CeilToInt(item.Count)));
            }
        }

        private void AddView(RecipeItem item, DeviceWindowItemResourceView prefab, Transform container)
        {
            var view = Instantiate(prefab, container);
            view.Show(item);
            _views[item] = view;
        }
    }
}
