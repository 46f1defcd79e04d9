/*
 * Builds one row of the vehicle replacement page from a replacement recipe. Initialize looks up
 * child elements by path, fills in the replacee and replacement counts, the money figures, the
 * storage views, the thumbnails and the route strip, and wires the pause, resume and remove
 * buttons. Pausing and resuming go through SetRecipeIsPaused, which updates the recipe, refreshes
 * the icon and button visibility, and tells the owning page that an item changed. Initialize must
 * run before any other member, since every field is assigned there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI.VehicleReplacement
{
    public class VehicleReplacementWindowPageItem : MonoBehaviour
    {
        private Button _continueButton;
        private Text _icon;
        private VehicleReplacementWindowPage _page;
        private Button _pauseButton;
        private RectTransform _replaceeThumbsContainer;
        private RectTransform _replacementThumbsContainer;

        public VehicleReplacementRecipe Recipe { get; private set; }

        /// <summary>
        /// Page and recipe are stored first because MakeThumbs reads the page's thumb scale and
        /// cell size, and every later step reads Recipe.
        /// </summary>
        public void Initialize(VehicleReplacementWindowPage page, VehicleReplacementRecipe recipe)
        {
            _page = page;
            Recipe = recipe;

            _replaceeThumbsContainer = transform.Find<RectTransform>("Header/Replacee/Thumbs");
            _replacementThumbsContainer = transform.Find<RectTransform>("Header/Replacement/Thumbs");

            // GetFromCount also returns, through compensation, the amount shown as the replacee
            // cost.
            var fromCount = Recipe.GetFromCount(out var compensation);

            // Existing storages

            var existingStoragesView = transform.Find<VehicleReplacementWindowStoragesView>("Header/Replacee/Storages");
            // Initialize runs only when the SetActive call returns true, and the argument passed
            // to it is false when the recipe ignores storages.
            if (existingStoragesView.SetActive(!recipe.IgnoreStorages))
                existingStoragesView.Initialize(Recipe.From, 9f);

            // New storages

            var newStoragesView = transform.Find<VehicleReplacementWindowStoragesView>("Header/Replacement/Storages");
            if (newStoragesView.SetActive(!recipe.IgnoreStorages))
                newStoragesView.Initialize(Recipe.To, 9f);

            var replaceeCountText = transform.Find<Text>("Header/Replacee/Details/Count/Value");
            var replaceeCompensationText = transform.Find<Text>("Header/Replacee/Details/Cost");
            var replacementCountText = transform.Find<Text>("Header/Replacement/Details/Count/Value");
            var replacementCostText = transform.Find<Text>("Header/Replacement/Details/Cost");

            replaceeCountText.text = fromCount.Nicify();
            replaceeCompensationText.text = UIFormat.Money.Format(compensation);
            replacementCountText.text = Recipe.VehiclesReplacedTotal.Nicify();
            replacementCostText.text = UIFormat.Money.Format(recipe.To.GetPrice(false));

            _pauseButton = transform.Find<Button>("Footer/PauseButton");
            _pauseButton.onClick.AddListener(() => SetRecipeIsPaused(true));
            Tooltip.For(_pauseButton, S.PauseAction);

            _continueButton = transform.Find<Button>("Footer/ContinueButton");
            _continueButton.onClick.AddListener(() => SetRecipeIsPaused(false));
            Tooltip.For(_continueButton, S.ResumeAction);

            _icon = transform.Find<Text>("Header/Separator/Icon");

            transform.Find<VehicleReplacementWindowPageItemRoutesView>("Footer/RoutesWrapper")
                .Initialize(Recipe.Routes, Recipe.WearThreshold);

            var removeButton = transform.Find<Button>("Footer/RemoveButton");
            removeButton.onClick.AddListener(OnRemoveButtonClick);
            Tooltip.For(removeButton, S.Remove);

            // Invalidate must come after the lookups of both buttons and the icon above, since it
            // reads all three.
            Invalidate();
            MakeThumbs();
        }

        public void SetRecipeIsPaused(bool value)
        {
            // An unchanged value returns early, so the page is not marked dirty by a click that
            // changes nothing.
            if (Recipe.IsPaused == value)
                return;

            Recipe.IsPaused = value;
            Invalidate();
            _page.MarkItemDirty();
        }

        private void Invalidate()
        {
            InvalidateIcon();
            InvalidateButtons();
        }

        private void InvalidateButtons()
        {
            // Exactly one of the two buttons is visible: pause while the recipe runs, continue
            // while it is paused.
            _pauseButton.gameObject.SetActive(!Recipe.IsPaused);
            _continueButton.gameObject.SetActive(Recipe.IsPaused);
        }

        private void InvalidateIcon()
        {
            _icon.SetFontIcon(Recipe.IsPaused ? FontIcon.FaSolid("\uF28B") : FontIcon.FaSolid("\uF0A9"));
            _icon.color = Recipe.IsPaused ? UIColors.Colors.SolidCarrot : UIColors.Colors.SolidGreen;
        }
        private void MakeThumbs()
        {
            var existingUnits = Recipe.From.Units;
            var newUnits = Recipe.To.Units;
            MakeThumbs(existingUnits, _replaceeThumbsContainer);
            MakeThumbs(newUnits, _replacementThumbsContainer);
        }

        private void MakeThumbs(ImmutableList<VehicleUnit> units, RectTransform container)
        {
            // Old thumbnails are cleared first so repeated calls do not stack them, and the
            // container is then resized vertically to the height the arrangement reports.
            container.Clear();
            var result = VehicleIconHelper.Arrange(units, container, _page.ThumbScale, _page.CellSize.x);
            container.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, result.Height);
        }

        private void OnRemoveButtonClick()
        {
            // Removal happens only inside the confirmation callback, and this item does not
            // destroy itself here.
            Dialog.ShowConfirmation(() =>
            {
                LazyManager<VehicleReplacementManager>.Current.Remove(Recipe);
            });
        }

    }
}
