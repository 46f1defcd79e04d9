/*
 * Lists manual saves, with a leading row for creating a new one, and writes the running game into
 * a save. The target is either a new named save or, after an overwrite confirmation, an existing
 * save's file. Both paths cast the current scene controller to GameController and close the window
 * after saving.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Serialization;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
	public class SaveGameWindow : SaveLoadGameWindowBase
	{
		public static SaveLoadGameWindowBase Create()
		{
			return UIManager.Current.CreateFrame<SaveGameWindow>(Anchoring.Center);
		}

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();

			Title = S.SaveGame;
		}

		protected override void AddItems()
		{
			// Added before base.AddItems so the create-new row comes first in the container.
			var item = UnityEngine.Object.Instantiate(R.Game.UI.SaveLoadGameWindow.SaveLoadGameWindowItemAdd, ItemsContainer);
			item.transform.Find<Button>("Button").onClick.AddListener(OnAddButtonClick);
			item.transform.Find<Text>("Container/Text").text = S.CreateNewGameSave.ToUpper();

			base.AddItems();
		}

		protected override List<ExtendedSaveMetadata> GetAllMetadata()
		{
			// Autosaves are left out, so they never appear as overwrite targets.
			return base.GetAllMetadata().Where(x => !x.IsAutosave).ToList();
		}

		protected override void OnItemClick(ExtendedSaveMetadata metadata)
		{
			SaveGame(metadata);
		}

		private void OnAddButtonClick()
		{
			var dialog = SaveDialog.ShowFor(SaveManager.GetSuggestedSaveName(), saveDialog => {
				var name = saveDialog.InputFieldValue.Trim();
				// Input is trimmed, so a name made only of spaces saves nothing. The cloud sync
				// choice is stored only together with an accepted name.
				if (!string.IsNullOrEmpty(name))
				{
					Manager<Settings>.Current.CloudSync.Value = saveDialog.EnableCloudSync;
					SaveGame(name);
				}
			});
			dialog.AddButton(S.Cancel);
			dialog.Show();
		}

		private void SaveGame(string name)
		{
			((GameController) SceneControl.SceneController.Current).Save(name);
			Close();
		}

		private void SaveGame(ExtendedSaveMetadata metadata)
		{
			Dialog.ShowConfirmation(S.OverwriteSaveConfirmation.Format($"<b>{metadata.Name}</b>"), () => {
				((GameController) SceneControl.SceneController.Current).Save(metadata.Name, metadata.Filename);
				Close();
			});
		}
	}
}
