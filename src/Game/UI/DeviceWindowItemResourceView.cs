/*
 * A device-window resource slot that wraps an inner item view with a progress bar and a count
 * tooltip. Show must run before SetProgress, because Show finds the bar and the tooltip target.
 */
using System;
using UnityEngine;
using QuateRel.Recipes;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class DeviceWindowItemResourceView : ItemResourceView
    {
        private ProgressBar _progressBar;
        private RecipeItem _recipeItem;
        private TooltipTarget _tooltipTarget;

        public void SetProgress(int count, int capacity)
        {
            // Float division: 15 of 20 gives 0.75. A capacity of 0 gives infinity or NaN, not an
            // exception.
            _progressBar.Progress = (float)count / capacity;
            _tooltipTarget.Text = StringHelper.FormatCountString(_recipeItem.Item.DisplayName, count, capacity);
        }

        public override void Show(RecipeItem recipeItem)
        {
            _recipeItem = recipeItem;

            var inner = transform.Find<ItemResourceView>("ItemResourceView");
            inner.Show(recipeItem);
            _tooltipTarget = inner.GetComponent<TooltipTarget>();

            _progressBar = transform.Find<ProgressBar>("ProgressBar");
            // The bar starts empty until the first SetProgress.
            _progressBar.Progress = 0;
        }
    }
}
