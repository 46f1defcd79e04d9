/*
 * Builds the general page: company name, color, currency, city names, tutorial and seed rows, in
 * that order. Name and color branch on NewGame: for a new game they read and write the defaults in
 * Settings, and otherwise they use Company.Current directly. Currency and city-name choices write
 * the asset URI to both WorldSettings and Settings. SetupCompanyColor assigns _companyColorUpDown
 * before anything calls SetCompanyColor, which writes to that control.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Game.UI.Formatting;
using QuateRel.UI;
using QuateRel.UI.Windows;
using Color = UnityEngine.Color;
using ContextMenu = QuateRel.UI.ContextMenu;

namespace QuateRel.Game.UI
{
	public class GameSettingsWindowGeneralPage : GameSettingsWindowWorldSettingsPage
	{
		private const string DotSymbol = "\uf111";

		/// <summary>
		/// Created in SetupCompanyColor. SetCompanyColor later reads it to tint the shown glyph.
		/// </summary>
		private SettingsWindowUpDownItem _companyColorUpDown;

		/// <summary>
		/// The call order sets the order of the rows on the page.
		/// </summary>
		protected override void InitializeInternal(SettingsControl settingsControl)
		{
			SetupCompanyName(settingsControl);
			SetupCompanyColor(settingsControl);
			SetupCurrency(settingsControl);
			SetupNames(settingsControl);
			SetupTutorial(settingsControl);
			SetupSeed(settingsControl);
		}

		private void SetupCurrency(SettingsControl settingsControl)
		{
			// Resolves the current currency from its URI only to show its name as the initial
			// dropdown text.
			Currency currency = Manager<AssetLibrary>.Current.Get<Currency>(WorldSettings.CurrencyAssetUri);
			// Creates one option per currency id, sorted by the formatted name. The setter's
			// chained assignment stores the same URI in both WorldSettings and Settings.
			SettingsWindowDropdownItem.Option[] items = (from x in Manager<AssetLibrary>.Current.GetAllIds<Currency>().Select((int x) => new SettingsWindowDropdownItem.Option
				{
					Name = GetCurrencyName(Manager<AssetLibrary>.Current.Get<Currency>(x)),
					Setter = delegate
					{
						WorldSettings.CurrencyAssetUri = (Manager<Settings>.Current.CurrencyAssetUri.Value = Manager<AssetLibrary>.Current.GetAssetUri(x));
					}
				})
				orderby x.Name
				select x).ToArray();
			settingsControl.AddDropdown(S.Currency, null, GetCurrencyName(currency), items);
		}

		private void SetupCompanyColor(SettingsControl settingsControl)
		{
			SettingsWindowUpDownItem.Option[] companyColorOptions = GetCompanyColorOptions(Helper.PredefinedCompanyColors);
			// Every option shows the same glyph, so the chosen color is conveyed only by the value
			// text's color.
			_companyColorUpDown = settingsControl.AddUpDown(S.CompanyColor, null, "\uf111", companyColorOptions);
			_companyColorUpDown.Cycle = true;
			// The glyph is only drawn correctly with this font.
			_companyColorUpDown.ValueText.font = R.Fonts.FontAwesome5FreeSolid900;
			// Applies the stored or live color immediately so the glyph starts with the right
			// tint.
			SetCompanyColor(GetCompanyColor());
			// The right-click menu opens a color picker at the mouse, seeded from
			// DefaultCompanyColor. Every OnColorChanging event is routed through SetCompanyColor.
			ContextMenu.For(_companyColorUpDown, delegate(ContextMenu contextMenu)
			{
				contextMenu.AddItem("Custom…", delegate
				{
					SettingsWindowColorPickerPopup settingsWindowColorPickerPopup = UIManager.Current.CreateFrame<SettingsWindowColorPickerPopup>(Input.mousePosition);
					settingsWindowColorPickerPopup.Show();
					settingsWindowColorPickerPopup.ColorPicker.Color = Manager<Settings>.Current.DefaultCompanyColor.Value.FromHexString();
					settingsWindowColorPickerPopup.ColorPicker.OnColorChanging += SetCompanyColor;
				});
			});
		}

		/// <summary>
		/// One option per predefined color, all with identical labels. Choosing an option applies
		/// its captured color.
		/// </summary>
		private SettingsWindowUpDownItem.Option[] GetCompanyColorOptions(Color[] colors)
		{
			return (from x in colors
				select new SettingsWindowUpDownItem.Option("\uf111", delegate
				{
					SetCompanyColor(x);
				})).ToArray();
		}

		private void SetupCompanyName(SettingsControl settingsControl)
		{
			settingsControl.AddButton(S.CompanyName, null, GetCompanyName(), delegate(SettingsWindowButtonItem button)
			{
				InputDialog.ShowFor(S.ChooseName, GetCompanyName(), delegate(string newName)
				{
					// Blank or whitespace input is ignored, leaving both the button text and the
					// stored name unchanged.
					if (!string.IsNullOrWhiteSpace(newName))
					{
						button.ValueText.text = newName;
						SetCompanyName(newName);
					}
				});
			});
		}

		private string GetCompanyName()
		{
			if (!NewGame)
			{
				return Company.Current.Name;
			}
			return Manager<Settings>.Current.DefaultCompanyName.Value;
		}

		private void SetCompanyName(string name)
		{
			if (NewGame)
			{
				Manager<Settings>.Current.DefaultCompanyName.Value = name;
			}
			else
			{
				Company.Current.Name = name;
			}
		}

		private Color GetCompanyColor()
		{
			if (!NewGame)
			{
				return Company.Current.Color;
			}
			return Manager<Settings>.Current.DefaultCompanyColor.Value.FromHexString();
		}

		private void SetCompanyColor(Color color)
		{
			if (NewGame)
			{
				// Stored as a hex string via Color32. GetCompanyColor reads it back with
				// FromHexString.
				Manager<Settings>.Current.DefaultCompanyColor.Value = ((UnityEngine.Color32)color).ToHexString();
			}
			else
			{
				Company.Current.Color = color;
			}
			// Runs in both branches, so the glyph always matches the last color set.
			_companyColorUpDown.ValueText.color = color;
		}

		private void SetupNames(SettingsControl settingsControl)
		{
			NamesProvider.Names names = Manager<AssetLibrary>.Current.Get<NamesProvider.Names>(WorldSettings.NamesAssetUri);
			// For a new game, lists every names asset that is not Hidden, sorted by DisplayName.
			// For an existing game the option list is empty and the dropdown is made
			// non-interactable.
			SettingsWindowDropdownItem.Option[] items = (NewGame ? (from x in (from x in Manager<AssetLibrary>.Current.GetAllIds<NamesProvider.Names>().Select((int x) => new
				{
					id = x,
					names = Manager<AssetLibrary>.Current.Get<NamesProvider.Names>(x)
				})
				where !x.names.Hidden
				select x).Select(x => new SettingsWindowDropdownItem.Option
			{
				Name = x.names.DisplayName,
				Setter = delegate
				{
					WorldSettings.NamesAssetUri = (Manager<Settings>.Current.NamesAssetUri.Value = Manager<AssetLibrary>.Current.GetAssetUri(x.id));
				}
			})
				orderby x.Name
				select x).ToArray() : System.Array.Empty<SettingsWindowDropdownItem.Option>());
			settingsControl.AddDropdown(S.CityNames, S.CityNamesDescription, names.DisplayName, items).Interactable = NewGame;
		}

		private void SetupSeed(SettingsControl settingsControl)
		{
			// For a new game the button edits the seed, ignoring blank input. Otherwise it copies
			// the seed to the clipboard and shows a confirmation.
			SettingsWindowButtonItem settingsWindowButtonItem = settingsControl.AddButton(S.WorldSeed, S.WorldSeedDescription, WorldSettings.SeedString, delegate(SettingsWindowButtonItem button)
			{
				if (NewGame)
				{
					InputDialog.ShowFor(S.WorldSeed, WorldSettings.SeedString, delegate(string value)
					{
						if (!string.IsNullOrWhiteSpace(value))
						{
							WorldSettings.SeedString = value;
							button.ValueText.text = value;
						}
					});
				}
				else
				{
					Helper.SetClipboard(WorldSettings.SeedString);
					OverlayMessage.ShowStacked(S.CopiedToClipboard, 2f);
				}
			});
			if (!NewGame)
			{
				// Dims the seed text for an existing game, where it can only be copied.
				settingsWindowButtonItem.ValueText.color = settingsWindowButtonItem.ValueText.color.WithAlpha(0.3f);
			}
		}

		private void SetupTutorial(SettingsControl settingsControl)
		{
			if (NewGame)
			{
				// The toggle is bound directly to the StartWithTutorial setting and is shown only
				// for new games.
				settingsControl.AddToggle(S.NewGameSettingTutorial, null, Manager<Settings>.Current.StartWithTutorial);
			}
		}

		/// <summary>
		/// Formats the symbol followed by the display name in parentheses; for example "$" and
		/// "Dollar" give "$ (Dollar)".
		/// </summary>
		internal static string GetCurrencyName(Currency currency)
		{
			return currency.Symbol + " (" + currency.DisplayName + ")";
		}
	}
}
