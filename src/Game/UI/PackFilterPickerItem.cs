/*
 * One row of the pack filter popup: the pack title, a count badge and a selected or deselected
 * marker. The badge and the marker are read through the value provider, so the row shows the
 * caller's current filter state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.AssetManagement;

namespace QuateRel.Game.UI {
  public class PackFilterPickerItem : MonoBehaviour {
    private Text _amountText;
    private Transform _deselected;
    private Transform _selected;
    private Func<(int Count, bool IsActive)> _valueProvider;

    public void Initialize(Pack pack, Func<(int Count, bool IsActive)> valueProvider, Action callback) {
      _valueProvider = valueProvider;
      transform.Find<Text>("Name").text = pack.Title;
      _amountText = transform.Find<Text>("Amount");
      _deselected = transform.Find("Deselected");
      _selected = transform.Find("Selected");
      InvalidateSelected();

      // After the callback changes the filter, only this row re-reads its provider; other rows
      // keep what they last showed.
      GetComponent<Button>().onClick.AddListener(() => {
                                                   callback();
                                                   InvalidateSelected();
                                                 });
    }

    private void InvalidateSelected() {
      var (count, isSelected) = _valueProvider();
      _selected.SetActive(isSelected);
      _deselected.SetActive(!isSelected);
      _amountText.text = count.ToString();
      // The count label is hidden when the count is zero or below.
      _amountText.SetActive(count > 0);
    }
  }
}
