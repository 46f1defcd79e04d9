/*
 * Base for the save and load windows: builds a scrolling list with one SaveLoadWindowItem row per
 * save and shows a placeholder text when the list is empty. Subclasses pick which saves appear
 * through GetAllMetadata and may add rows through AddItems. They also decide what a row click does
 * in OnItemClick. Rows call back into RemoveItem to delete their save.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Cities;
using QuateRel.Localization;
using QuateRel.Recipes;
using QuateRel.Researches;
using QuateRel.UI;
using QuateRel.Utils;
using QuateRel.Audio;
using QuateRel.UI.Windows;
using QuateRel.Serialization;
using QuateRel.AssetManagement;
using QuateRel.AssetManagement.UI;

namespace QuateRel.Game.UI
{
	public abstract class SaveLoadGameWindowBase : RichWindow
	{
		private Text _placeholder;

		protected Transform ItemsContainer {
			get;
			set;
		}

		internal void RemoveItem(SaveLoadWindowItem item)
		{
			// The save is removed from storage before its row is destroyed, at once, so the
			// placeholder's recheck counts the rows left.
			SaveManager.Remove(item.Metadata);

			item.DestroyGameObject(true);
			InvalidatePlaceholder();
		}

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();

			Draggable = false;
			Priority = 1001;

			var container = UnityEngine.Object.Instantiate(R.Game.UI.SaveLoadGameWindow.SaveLoadGameWindowContent, ContentContainer).transform;
			ItemsContainer = container.Find("Scroll/Viewport/Content");
			_placeholder = container.Find<Text>("Scroll/Viewport/Placeholder");
			_placeholder.GetComponent<Text>().text = S.NoSavesPlaceholder;
			// The list height follows the screen height the UI manager reports as available,
			// capped at 600.
			container.GetComponent<LayoutElement>().preferredHeight = Mathf.Min(600, UIManager.Current.GetAvailableScreenHeight(250));

			AddItems();
			// Must run after AddItems, because it counts the rows already in the container.
			InvalidatePlaceholder();
		}

		protected virtual void AddItems()
		{
			foreach (var metadata in GetAllMetadata())
			{
				// Each closure captures its own metadata, so every row reports its own save to
				// OnItemClick.
				AddItem(metadata, () => OnItemClick(metadata));
			}
		}

		protected virtual List<ExtendedSaveMetadata> GetAllMetadata()
		{
			return SaveManager.GetAllMetadata<ExtendedSaveMetadata>();
		}

		protected override void Prepare()
		{
			base.Prepare();
			
			Overlay.ShowFor(this, false);
		}

		protected abstract void OnItemClick(ExtendedSaveMetadata metadata);

		private void AddItem(ExtendedSaveMetadata saveMetadata, System.Action callback)
		{
			UnityEngine.Object.Instantiate(R.Game.UI.SaveLoadGameWindow.SaveLoadGameWindowItem, ItemsContainer)
				.Initialize(this, saveMetadata, callback);
		}

		private void InvalidatePlaceholder()
		{
			_placeholder.SetActive(ItemsContainer.childCount == 0);
		}
	}
}
