/*
 * Window for choosing a device's recipe; ShowUnique reuses a window already open for that device
 * or creates one at the mouse position. Prepare lists the recipes compatible with the device,
 * unlocked ones first, and marks the current one. While the device is unconfigured, its arrow
 * connections are shown, and OnClose hides them if they were turned on here. Clicking an unlocked
 * recipe assigns it and closes the window; clicking a locked one opens its research.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Recipes;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI {
  public class RecipePickerWindow : RichWindow {
    private Device _device;

    private Transform _itemContainer;

    private ScrollRect _scrollView;

    private RecipePickerWindowItem _selectedItem;

    private bool _shown;

    private bool _wasConfigured;

    public static RecipePickerWindow ShowUnique(Device device) {
      if (device == null) throw new ArgumentNullException(nameof(device));

      var window = UIManager.Current.FindWindow<RecipePickerWindow>(x => x._device == device);
      if (window == null) {
        window = UIManager.Current.CreateFrame<RecipePickerWindow>(Input.mousePosition);
        // The device is set before the window is shown, since Prepare and OnUpdate read _device.
        window.Initialize(device);
      }

      window.ShowOrHighlight();
      return window;
    }

    protected internal override void InitializeFrame() {
      base.InitializeFrame();
      Title = S.RecipePickerWindowTitle;

      var content = Instantiate(R.Game.UI.RecipePickerWindow.RecipePickerWindowContent, ContentContainer).transform;
      _scrollView           = content.Find<ScrollRect>("ScrollRect");
      _itemContainer        = _scrollView.content;
    }

    protected internal override void OnClose() {
      base.OnClose();

      if (!_wasConfigured && _device != null) {
        _device.ShowArrowConnections(false);
      }
    }

    protected override Vector2 ClampPositionToScreen(Rect rect, Vector2 screenSize) {
      // Before the delayed show finishes, the window is kept 10 px from the sides, 60 from the
      // low-y edge and 50 from the high-y edge.
      if (!_shown) {
        return new Vector2(Mathf.Clamp(rect.position.x, 10, screenSize.x - rect.width  - 10), Mathf.Clamp(rect.position.y, 60, screenSize.y - rect.height - 50));
      }

      return base.ClampPositionToScreen(rect, screenSize);
    }

    protected override void OnShow() {
      base.OnShow();
      StartCoroutine(OnShowDelayed());
    }

    protected override void OnUpdate() {
      base.OnUpdate();

      // The window closes itself once its device is gone.
      if (_device == null) {
        Close();
      }
    }

    protected override void Prepare() {
      base.Prepare();

      // OrderBy on !IsUnlocked puts false before true, so unlocked recipes come first; OrderBy is
      // stable, so the manager's order holds within each group.
      foreach (var recipe in Manager<RecipeManager>.Current.GetRecipes(_device.SharedData.RecipeTarget).ToList().Where(x => x.IsCompatible(_device)).OrderBy(x => !x.IsUnlocked).ToList()) {
        var item = Instantiate(R.Game.UI.RecipePickerWindow.RecipePickerWindowItem, _itemContainer);
        var isSelected = recipe == _device.Recipe;
        item.Initialize(recipe, isSelected, () => OnRecipeClicked(recipe));
        if (isSelected) _selectedItem = item;
      }

      // This records the state at open time, so OnClose only undoes arrows that this window turned
      // on.
      _wasConfigured = _device.IsConfigured;
      if (!_device.IsConfigured) {
        _device.ShowArrowConnections(true);
      }
    }

    private void Initialize(Device device) => _device = device;

    private void OnRecipeClicked(Recipe recipe) {
      if (recipe.IsUnlocked && recipe.IsCompatible(_device)) {
        _device.Recipe = recipe;
        Close();
      } else if (!recipe.IsUnlocked) {
        ResearchPickerWindow.ShowUnique(null, recipe.Research);
      }
    }

    private IEnumerator OnShowDelayed() {
      // Waits one frame so layout is done before the selected recipe is scrolled into view with a
      // margin of 20; after that the base screen clamping applies.
      yield return null;
      if (_selectedItem != null) {
        _scrollView.BringItemIntoView(_selectedItem.transform, 20);
      }

      _shown = true;
    }
  }
}
