/*
 * Fills the pack filter popup. It wires the reset button, then creates one item per pack, sorted
 * by title. Each item asks selectedPackPredicate for its count and active flag. A click calls the
 * caller's callback and closes the picker unless multi-select is on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.AssetManagement;

namespace QuateRel.Game.UI {
  public class PackFilterPickerContent : MonoBehaviour {
    private RectTransform _itemsContainer;

    internal void Initialize(PackFilterPicker picker, bool allowMultiSelect, Func<List<Pack>> packsToPopup, Func<Pack, (int Count, bool IsActive)> selectedPackPredicate,
                             Action<Pack> callback, Action resetCallback) {
      _itemsContainer = transform.Find<ScrollRect>("ScrollView").content;
      transform.Find<Text>("ResetButton/Text").text = S.ResetFilter;

      // Reset runs the caller's reset and then closes the picker, even in multi-select mode.
      transform.Find<Button>("ResetButton").onClick.AddListener(() => {
                                                             resetCallback();
                                                             picker.Close();
                                                           });

      var packs = packsToPopup();
      // List.Sort reorders the list that packsToPopup returned in place, so a list the caller
      // keeps is reordered too.
      packs.Sort(AlphanumericComparers.PackByTitle);
      foreach (var pack in packs) {
        // pack is the foreach variable, so each lambda captures its own pack rather than the last
        // one in the list.
        InstantiateItem().Initialize(pack, () => selectedPackPredicate(pack), () => {
                                                                                callback(pack);
                                                                                if (!allowMultiSelect) picker.Close();
                                                                              });
      }
    }

    private PackFilterPickerItem InstantiateItem() => UnityEngine.Object.Instantiate(R.Game.UI.PackFilterPicker.PackFilterPickerItem, _itemsContainer);
  }
}
