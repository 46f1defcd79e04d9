/*
 * One recipe tile in the picker: it shows the recipe with a footer, covers a locked recipe with an
 * overlay naming its research, and outlines the selected one. Clicks go to onClick whether the
 * recipe is locked or not, and the window decides what to do.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Recipes;

namespace QuateRel.Game.UI {
  public class RecipePickerWindowItem : MonoBehaviour {
    public void Initialize(Recipe recipe, bool selected, Action onClick) {
      transform.Find<RecipeView>("RecipeView").Initialize(recipe).WithFooter();

      var overlay = transform.Find<RectTransform>("Overlay");
      overlay.SetActive(!recipe.IsUnlocked);
      if (!recipe.IsUnlocked) {
        var overlayText = transform.Find<Text>("Overlay/Message/Text");
        overlayText.text = recipe.Research.DisplayName.ToUpper();
      }

      transform.Find<Image>("Border").SetActive(selected);

      GetComponent<Button>().onClick.AddListener(() => onClick());
    }
  }
}
