/*
 * Creates the SettingsControl for the page's content area and wires a search bar to a HiddenInput.
 * Text changes filter the rows and tint the query red when no row is left. The display text drives
 * the label and shows the bar only while it is not empty. The Clear button empties the input.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
  public class SettingsPage : PrefabView
  {
    public SettingsControl Initialize()
    {
      var settingsControl = new SettingsControl(Find("ScrollView/Viewport/Content"));

      InitializeSearchBar(settingsControl);

      return settingsControl;
    }

    private void InitializeSearchBar(SettingsControl settingsControl)
    {
      RectTransform searchBar = Find("SearchBar");

      var queryText = SetText("SearchBar/Query/Text");

      var hiddenInput = Find<HiddenInput>();

      hiddenInput.TextChanged += s =>
      {
        bool hasResults = settingsControl.Filter(s) > 0;
        // Tints the query half-transparent black when some rows match and half-transparent red
        // when none do.
        queryText.color = (hasResults ? Color.black : Color.red).WithAlpha(.5f);
      };

      hiddenInput.DisplayTextChanged += s =>
      {
        queryText.text = s;
        searchBar.SetActive(s.Length > 0);
      };

      // The bar starts hidden until the first display text arrives.
      searchBar.SetActive(false);

      SetOnClick("SearchBar/Clear", () => hiddenInput.Clear());
    }
  }
}
