/*
 * One row of a save list. Initialize fills the labels, screenshot, rules badge, warning icon and
 * buttons from a save's metadata, and stores the owning window and the click callback. The row
 * also owns per-save actions: toggling cloud sync, sharing, removing after confirmation, and, in
 * the load window only, editing the save's packs. Removal goes back through the owning window so
 * the list and its placeholder stay in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.AssetManagement;
using QuateRel.Serialization;
using QuateRel.UI;
using QuateRel.Localization;
using static QuateRel.UI.UIColors;
using QuateRel.Utils;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
	public class SaveLoadWindowItem : MonoBehaviour
	{
		public Panel CustomRulesPanel;
		public Text CustomRulesText;
		public Text DateText;
		public Text MoneyText;
		public Button MoreButton;

		public Text NameText;
		public Text PlaytimeText;
		public Panel ScreenshotPanel;
		public Text SizeText;
		public Button SyncButton;
		public Text SyncButtonText;
		public Transform Warning;

		private Action _callback;
		private SaveLoadGameWindowBase _window;

		public ExtendedSaveMetadata Metadata {
			get;
			set;
		}

		public void Initialize(SaveLoadGameWindowBase window, ExtendedSaveMetadata metadata, Action callback)
		{
			_window = window;
			Metadata = metadata;
			_callback = callback;

			NameText.text = metadata.GetDisplayName(S.Autosave);
			// Autosave rows are dimmed to half-transparent black.
			if (metadata.IsAutosave)
			{
				NameText.color = Color.black.WithAlpha(0.5f);
			}

			PlaytimeText.text = FormatPlaytime(metadata.Playtime);
			MoneyText.text = metadata.FormattedMoney;

			DateText.text = FormatDate(metadata.Date);
			SizeText.text = FormatSize(metadata.Size);
			SizeText.For(metadata.Filename);

			ScreenshotPanel.Texture = Helper.LoadTexture(metadata.Screenshot);
			// The panel turns white only when a screenshot texture loaded, so the image shows
			// untinted; otherwise the panel keeps its default color.
			if (ScreenshotPanel.Texture != null)
			{
				ScreenshotPanel.color = Color.white;
			}

			// The badge appears for cheating saves or for saves with any custom rule; cheating
			// takes the orange color over the separator color.
			if (CustomRulesPanel.SetActive(metadata.Cheater || metadata.CustomRules.Length > 0))
			{
				CustomRulesText.text = S.DifficultySettingsModes.ToUpper();
				CustomRulesPanel.color = metadata.Cheater ? UIColors.Colors.SolidOrange : Solid.Separator;
				CustomRulesPanel.For(() => GetCustomRulesTooltip(metadata));
			}

			SyncButton.onClick.AddListener(ToggleSync);
			// The tooltip is a lambda, so it reads the sync state when shown, after any toggles.
			SyncButton.For(() => Metadata.IsSyncEnabled ? S.DisableCloudSyncTooltip : S.EnableCloudSyncTooltip);
			MoreButton.For(PickerBehavior.OverlayToLeft, SetupMoreContextMenu);

			if (metadata.IsObsolete())
			{
				Warning.SetActive(true);
				Warning.For(S.SaveLoadWindowIncompatibleWarning);
			}
			else
			{
				Warning.SetActive(false);
			}

			InvalidateSyncButton();
		}

		public void OnClick()
		{
			_callback();
		}

		public void ToggleSync()
		{
			Metadata.ToggleSync();
			InvalidateSyncButton();
		}

		private void EditSaveMetadata()
		{
			List<PackId> availablePacks;
			List<ExtendedSaveMetadata.SaveMetadataPack> missingPacks;
			EditSaveMetadataWindow.GetPacksForSave(Metadata, out availablePacks, out missingPacks);
			EditSaveMetadataWindow.ShowForAll(Metadata, availablePacks, missingPacks);
		}

		private string FormatDate(DateTime date)
		{
			return date.ToString("g", LazyManager<LocaleManager>.Current.Locale.CultureInfo);
		}

		private string FormatPlaytime(float playtime)
		{
			var text = StringHelper.ToHoursMinutesString(playtime);
			return string.Format(S.Playtime, text);
		}

		private string FormatSize(long size)
		{
			// Bytes are converted to megabytes and rounded up, so 1,500,000 bytes (about 1.43)
			// shows as 2, and any nonzero size shows at least 1.
			return string.Format("{0}{1}", Mathf.CeilToInt(size / 1024f / 1024f), S.Mb.ToUpper());
		}

		private string GetCustomRulesTooltip(ExtendedSaveMetadata metadata)
		{
			var customRuleStrings = metadata.CustomRules.Select(x => {
				DisplayString key;
				// Uses the localized rule name when the locale has the key, otherwise the title
				// cached in the save.
				return Locale.Current.TryGetString(x.Key, out key) ? key : x.CachedTitle;
			}).ToList();
			if (metadata.Cheater)
			{
				// Cheats are listed first, then the rules, one per line.
				customRuleStrings.Insert(0, S.Cheats);
			}

			return StringHelper.JoinToString(customRuleStrings, "\n");
		}

		private void InvalidateSyncButton()
		{
			SyncButtonText.SetFontIcon(Metadata.IsSyncEnabled ? FontIcon.Ketizoloto(I.CloudSolid) : FontIcon.Ketizoloto(I.Cloud));
		}

		private void RemoveWithConfirmation()
		{
			var dialog = Dialog.Create();
			dialog.AddNegativeButton(S.Remove, () => _window.RemoveItem(this));
			dialog.AddButton(S.Cancel);
			dialog.Text = S.AreYouSure;
			dialog.Show();
		}

		private void SetupMoreContextMenu(QuateRel.UI.ContextMenu contextMenu)
		{
			// Pack editing is offered only in the load window.
			if (_window is LoadGameWindow)
			{
				contextMenu.AddItem(S.EditModsInSave, EditSaveMetadata);
			}

			contextMenu.AddItem(S.Share, () => StartCoroutine(StartSharingSave()));
			contextMenu.AddItem(S.Remove.ToString().Colorify(QuateRel.UI.UIColors.Popup.DestructiveActionText), RemoveWithConfirmation);
		}

		private IEnumerator StartSharingSave()
		{
			var fileNames = new[] {
				SaveManager.GetFullPath(Metadata.Filename),
			};

			// Passes the save's full path as the file to share, and the same path with a zip
			// extension as the first argument.
			return Utils.ShareFileHelper.Share(SaveManager.GetFullPath(Path.ChangeExtension(Metadata.Filename, "zip")), fileNames);
		}
	}
}
