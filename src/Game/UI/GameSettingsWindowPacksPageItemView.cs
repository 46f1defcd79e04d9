/*
 * One reusable row view that shows either an installed pack or a pack missing from a save. SetItem
 * picks the layout by item type, and the click handlers cast _item back to the type that layout
 * was built for. Both branches set every control, so a view can take another item later without
 * keeping stale state. Pack rows offer a details thumbnail, a settings button and a toggle.
 * Missing rows show a missing marker and, for Steam packs only, links to the workshop.
 */
namespace QuateRel.Game.UI
{
  using Modding;
  using QuateRel.UI;
  using QuateRel.UI.Controls;
  using UnityEngine;
  using UnityEngine.UI;

  public class GameSettingsWindowPacksPageItemView : ListItemView<GameSettingsWindowPacksPageItem>
  {
    public override void SetItem(GameSettingsWindowPacksPageItem item)
    {
      _item = item;

      switch (item)
      {
        case GameSettingsWindowPacksPagePackItem packItem:
          SetPackItem(packItem);
          break;

        case GameSettingsWindowPacksPageMissingPackItem missingPackItem:
          SetMissingPackItem(missingPackItem);
          break;

        default:
          // Any item type other than these two is treated as a programming error.
          throw new System.InvalidOperationException();
      }
    }

    protected void Awake()
    {
      // The panel and the button are components on the same "Thumb" object.
      _thumbPanel = transform.Find <Panel>("Thumb");
      _thumbButton = transform.Find<Button>("Thumb");
      _thumbButton.onClick.AddListener(OnThumbClick);
      _thumbPlaceholder = transform.Find("Thumb/Placeholder");
      _thumbMissing = transform.Find("Thumb/Missing");
      Tooltip.For(_thumbMissing, S.PackMissing);

      _titleText = transform.Find<Text>("Title/Text");

      _settingsButton = transform.Find<Button>("SettingsButton");
      _settingsButton.onClick.AddListener(OnSettingsButtonClicked);

      _toggleSwitchGraphic = transform.Find<ToggleSwitchGraphic>("Toggle");
      _toggleSwitchButton = transform.Find<Button>("Toggle");

      _goToWorkshopButton = transform.Find<Button>("GoToWorkshopButton");
      _goToWorkshopButton.onClick.AddListener(OnMissingButtonClicked);
    }

    /// <summary>
    /// The toggle is only bound in SetPackItem, so _item is a pack item whenever this runs.
    /// </summary>
    private bool IsToggled()
    {
      return ((GameSettingsWindowPacksPagePackItem) _item).IsToggled();
    }

    /// <summary>
    /// The workshop button is only shown for missing Steam packs, so this cast holds.
    /// </summary>
    private void OnMissingButtonClicked()
    {
      ((GameSettingsWindowPacksPageMissingPackItem) _item).ShowInWorkshop();
    }

    /// <summary>
    /// The settings button is hidden for missing packs, so only pack items reach here.
    /// </summary>
    private void OnSettingsButtonClicked()
    {
      ((GameSettingsWindowPacksPagePackItem) _item).ShowSettings();
    }

    /// <summary>
    /// Other item types do nothing here. A missing non-Steam pack never gets here anyway, because
    /// its thumb is not interactable.
    /// </summary>
    private void OnThumbClick()
    {
      switch (_item)
      {
        case GameSettingsWindowPacksPagePackItem packItem:
          packItem.ShowDetails();
          break;

        case GameSettingsWindowPacksPageMissingPackItem missingPackItem:
          missingPackItem.ShowInWorkshop();
          break;
      }
    }

    private void SetMissingPackItem(GameSettingsWindowPacksPageMissingPackItem missingPackItem)
    {
      // Only Steam packs can be opened in the workshop, so other missing packs get an inert
      // thumbnail.
      _thumbButton.interactable = missingPackItem.IsSteamPack();
      _thumbPlaceholder.SetActive(false);
      // Clearing the color and texture blanks any preview left over from an earlier pack item.
      _thumbPanel.color = Color.clear;
      _thumbPanel.Texture = null;
      _thumbMissing.SetActive(true);
      _titleText.text = missingPackItem.GetTitle();
      _settingsButton.SetActive(false);
      _toggleSwitchButton.SetActive(false);
      _goToWorkshopButton.SetActive(missingPackItem.IsSteamPack());
    }

    private void SetPackItem(GameSettingsWindowPacksPagePackItem packItem)
    {
      _thumbButton.interactable = true;
      var hasPreview = packItem.HasPreview();
      // The placeholder shows only when the pack has no preview image.
      _thumbPlaceholder.SetActive(!hasPreview);
      _thumbPanel.color = Color.white;
      var sprite = packItem.GetSprite();
      _thumbPanel.Texture = sprite.Texture;
      _thumbPanel.UVRect = sprite.UVRect;

      _thumbMissing.SetActive(false);
      _titleText.text = packItem.GetTitle();
      _settingsButton.SetActive(packItem.HasSettings());
      // A pack can be visible but locked. It is toggleable on this page, yet the switch is greyed
      // out when interactable is false.
      if (packItem.CanToggle(out var interactable))
      {
        _toggleSwitchButton.SetActive(true);
        _toggleSwitchButton.interactable = interactable;
        // The switch is rebound each time, so its getter and setter follow whichever item is
        // currently assigned.
        ToggleSwitch.For(_toggleSwitchGraphic, IsToggled, Toggle);
      }
      else
      {
        _toggleSwitchButton.SetActive(false);
      }

      _goToWorkshopButton.SetActive(false);
    }

    private void Toggle(bool value)
    {
      ((GameSettingsWindowPacksPagePackItem) _item).Toggle(value);
    }

    private GameSettingsWindowPacksPageItem _item;
    private Button _goToWorkshopButton;
    private Button _settingsButton;
    private Button _thumbButton;
    private Transform _thumbMissing;
    private Panel _thumbPanel;
    private Transform _thumbPlaceholder;
    private Text _titleText;
    private Button _toggleSwitchButton;
    private ToggleSwitchGraphic _toggleSwitchGraphic;
  }
}
