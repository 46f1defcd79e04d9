/*
 * Runs the header row of a pack list page, which holds a search field, a switch that toggles all
 * packs at once and a "toggled / total" counter. Initialize must run before Update, because it
 * hooks the page's PackToggled event and looks up the controls. That event only marks the counter
 * dirty, and Update rebuilds the counter at most once per frame. Pages that cannot toggle hide the
 * counter and the switch.
 */
namespace QuateRel.Game.UI
{
  using QuateRel.UI;
  using QuateRel.UI.Controls;
  using UnityEngine;
  using UnityEngine.UI;

  public class GameSettingsWindowPacksPageHeader : MonoBehaviour
  {
    public void Initialize(GameSettingsWindowPacksPage page)
    {
      _page = page;
      _page.PackToggled += OnPackToggled;
      transform.Find<Text>("InputField/Placeholder").text = S.GameSettingsModsSearch;
      _inputField = transform.Find<InputField>("InputField");
      _inputField.onValueChanged.AddListener(FilterChanged);
      _packCountText = transform.Find<Text>("PackCountText");

      var toggleSwitch = transform.Find<ToggleSwitchGraphic>("Toggle");
      if (_page.CanToggle)
      {
        _toggledPackCount = _page.GetToggledPackCount();
        ToggleSwitch.For(toggleSwitch, IsToggled, Toggle);
        Tooltip.For(toggleSwitch, S.GameSettingsModsToggleAll);
        InvalidateCounter();
      }
      else
      {
        _packCountText.SetActive(false);
        toggleSwitch.SetActive(false);
      }
    }

    private void FilterChanged(string filter)
    {
      _page.ApplyFilter(filter);
    }

    private void InvalidateCounter()
    {
      _counterDirty = false;

      if (_page.CanToggle)
      {
        _toggledPackCount = _page.GetToggledPackCount();
        // The toggled count is greyed out. For example, 3 of 10 packs toggled shows a dim "3"
        // followed by " / 10".
        _packCountText.text = _toggledPackCount.ToString().Colorify(new Color(0f, 0f, 0f, 0.5f)) + " / " + _page.GetPackCount();
      }
    }

    private bool IsToggled()
    {
      // The switch reads as on whenever at least one pack is toggled, not only when all are.
      return _toggledPackCount > 0;
    }

    private void OnPackToggled()
    {
      _counterDirty = true;
    }

    private void Toggle(bool value)
    {
      _page.ToggleAllPacks(value);
      InvalidateCounter();
    }

    private void Update()
    {
      if (_counterDirty)
      {
        InvalidateCounter();
      }

      // This re-activates the search field every frame, so typed text keeps going to the filter.
      _inputField.ActivateInputField();
    }

    private bool _counterDirty;
    private InputField _inputField;
    private Text _packCountText;
    private GameSettingsWindowPacksPage _page;
    private int _toggledPackCount;
  }
}
