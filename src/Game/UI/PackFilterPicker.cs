/*
 * Popup that lists packs for filtering. For attaches a picker target to the component and
 * registers a setup callback that fills the popup's content later.
 */
using UnityEngine;
using QuateRel.AssetManagement;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI {
  public class PackFilterPicker : Popup {
    private PackFilterPickerContent _content;

    public static PackFilterPickerTarget For(Component target, bool multiSelect, PickerBehavior behavior, System.Func<System.Collections.Generic.List<Pack>> packsToPopup,
                                             System.Func<Pack, (int Count, bool IsActive)> selectedPackPredicate, System.Action<Pack> callback, System.Action resetCallback) {
      var pickerTarget = target.gameObject.GetOrAddComponent<PackFilterPickerTarget>();
      pickerTarget.Behavior = behavior;
      // The lambda holds all the arguments until the picker exists; it reads _content, which is
      // only assigned in InitializeFrame.
      pickerTarget.Setup(picker => picker._content.Initialize(picker, multiSelect, packsToPopup, selectedPackPredicate, callback, resetCallback));
      return pickerTarget;
    }

    protected internal override void InitializeFrame() {
      base.InitializeFrame();
      Interactable = true;
      // The background is transparent, so the instantiated content provides all the visuals.
      Background = Color.clear;
      _content = Object.Instantiate(R.Game.UI.PackFilterPicker.PackFilterPickerContent, ContentContainer);
    }

    protected override void Prepare() {
      // A transparent overlay tied to this popup is shown before the base class prepares it.
      Overlay.ShowFor(this, Color.clear, true);
      base.Prepare();
    }
  }
}
