/*
 * Base component for the pack list pages. A subclass calls InitializePage to create the content,
 * placeholder and list view, then AddItem for each entry, then InitializeHeader. ItemSource keeps
 * every added item plus a filtered list that the list view reads. Pack counts use all items
 * regardless of the filter. ToggleAllPacks changes per-save pack state, optionally updates the
 * persistent disabled-by-default list, and raises PackToggled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.AssetManagement;
using QuateRel.Serialization;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
	public abstract class GameSettingsWindowPacksPage : MonoBehaviour
	{
		/// <summary>
		/// Count, the indexer, Contains and IndexOf see only the filtered items, while OfType goes
		/// over all of them.
		/// </summary>
		private class ItemSource : IItemSource<GameSettingsWindowPacksPageItem>
		{
			private readonly List<GameSettingsWindowPacksPageItem> _all = new List<GameSettingsWindowPacksPageItem>();

			private readonly List<GameSettingsWindowPacksPageItem> _filtered = new List<GameSettingsWindowPacksPageItem>();

			public int Count => _filtered.Count;

			public GameSettingsWindowPacksPageItem this[int index] => _filtered[index];

			/// <summary>
			/// Appends to the full list only, so a new item is not visible until ApplyFilter runs.
			/// </summary>
			public void Add(GameSettingsWindowPacksPageItem item)
			{
				_all.Add(item);
			}

			public void ApplyFilter(string filter)
			{
				// Lowercased and sanitized before matching. A null or empty query keeps every
				// item.
				string query = filter?.ToLower().Sanitize();
				bool flag = string.IsNullOrEmpty(query);
				_filtered.Clear();
				_filtered.AddRange(flag ? _all : _all.Where((GameSettingsWindowPacksPageItem x) => x.Matches(query)));
			}

			public bool Contains(GameSettingsWindowPacksPageItem item)
			{
				return _filtered.Contains(item);
			}

			public int IndexOf(GameSettingsWindowPacksPageItem item)
			{
				return _filtered.IndexOf(item);
			}

			public IEnumerable<T> OfType<T>()
			{
				return _all.OfType<T>();
			}
		}

		private GameSettingsWindowPacksPageHeader _header;

		private ItemSource _items;

		private GameSettingsWindowPacksPageListView _listView;

		private RectTransform _placeholder;

		public abstract bool CanEditSettings { get; }

		public abstract bool CanToggle { get; }

		public abstract bool IsPersistent { get; }

		protected Transform Content { get; private set; }

		protected abstract bool HasFooter { get; }

		public RingAtlas PreviewAtlas { get; private set; }

		public event Action PackToggled;

		private void Awake()
		{
			// Created in Awake and disposed in OnDestroy, so it lives exactly as long as the page.
			PreviewAtlas = new RingAtlas(1024, 1024, 40, 40, 1);
		}

		private void OnDestroy()
		{
			PreviewAtlas.Dispose();
		}

		/// <summary>
		/// Filters first, then refreshes the list, then shows the placeholder when nothing matches.
		/// </summary>
		public void ApplyFilter(string filter)
		{
			_items.ApplyFilter(filter);
			_listView.RefreshItems(false);
			ShowPlaceholderNothingFound(_items.Count == 0);
		}

		private void ShowPlaceholderNothingFound(bool show)
		{
			_placeholder.SetActive(show);
			_listView.SetActive(!show);
		}

		public int GetPackCount()
		{
			return _items.OfType<GameSettingsWindowPacksPagePackItem>().Count();
		}

		public int GetToggledPackCount()
		{
			return _items.OfType<GameSettingsWindowPacksPagePackItem>().Count((GameSettingsWindowPacksPagePackItem x) => x.IsToggled());
		}

		public virtual WorldSettings GetWorldSettings()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Throws unless CanToggle is true. Each pack item is toggled for the save. When
		/// IsPersistent is true, enabling removes the id from the disabled-by-default set and
		/// disabling adds it; the set is written back once after the loop. PackToggled is raised
		/// once at the end.
		/// </summary>
		public void ToggleAllPacks(bool value)
		{
			if (!CanToggle)
			{
				throw new NotSupportedException();
			}
			// A HashSet keeps repeated add or remove calls from creating duplicate ids.
			HashSet<PackId> enumerable = new HashSet<PackId>(Manager<Settings>.Current.DisabledByDefaultPacks.Value);
			foreach (PackId id in _items.OfType<GameSettingsWindowPacksPagePackItem>().Select(x => x.PackId))
			{
				EnabledPacksPerSaveHelper.TogglePack(id, value);
				if (IsPersistent)
				{
					if (value)
					{
						enumerable.Remove(id);
					}
					else
					{
						enumerable.Add(id);
					}
				}
			}
			if (IsPersistent)
			{
				Manager<Settings>.Current.DisabledByDefaultPacks.Value = enumerable.ToList();
			}
			OnPackToggled();
		}

		internal void OnPackToggled()
		{
			this.PackToggled?.Invoke();
		}

		protected void AddItem(Pack pack)
		{
			// The base pack is never listed, so it is not counted either.
			if (pack is BasePack)
			{
				return;
			}
			_items.Add(new GameSettingsWindowPacksPagePackItem(this, pack));
			// Any added item hides the initial placeholder.
			TogglePlaceholder(placeholderVisible: false);
		}

		protected void AddItem(ExtendedSaveMetadata.SaveMetadataPack missingPack)
		{
			_items.Add(new GameSettingsWindowPacksPageMissingPackItem(missingPack));
			TogglePlaceholder(placeholderVisible: false);
		}

		protected void InitializeHeader()
		{
			// Missing-pack items do not count here. With no pack items there is no header, and the
			// placeholder keeps the text set in InitializePage.
			if (GetPackCount() == 0)
			{
				ApplyFilter(null);
				return;
			}
			// From here on, an empty filter result shows this text instead.
			_placeholder.Find<Text>("Text").text = S.NothingFound;
			_header = UnityEngine.Object.Instantiate(R.Game.UI.GameSettingsWindow.GameSettingsWindowPacksPageHeader, base.transform);
			_header.transform.SetAsFirstSibling();
			_header.Initialize(this);
			// Makes room at the top of the list once the header is present.
			_listView.PaddingTop = 14;
			ApplyFilter(null);
			// Index 1 places the separator directly after the header, which was moved to the first
			// position.
			UnityEngine.Object.Instantiate(R.UI.Separator, base.transform).transform.SetSiblingIndex(1);
		}

		protected void InitializePage()
		{
			Content = UnityEngine.Object.Instantiate(R.Game.UI.GameSettingsWindow.GameSettingsWindowPacksPage, base.transform).transform;
			_placeholder = Content.Find<RectTransform>("Placeholder");
			Content.Find<Text>("Placeholder/Text").text = S.SteamWorkshopDescription;
			// Without a footer the panel's bottom corners are enabled; with one, no corners are.
			Content.GetComponent<global::QuateRel.UI.Panel>().EnabledCorners = (HasFooter ? global::QuateRel.UI.PanelCorners.None : (global::QuateRel.UI.PanelCorners.BottomLeft | global::QuateRel.UI.PanelCorners.BottomRight));
			_items = new ItemSource();
			_listView = Content.Find<GameSettingsWindowPacksPageListView>("ListView");
			_listView.SetItemSource(_items);
			TogglePlaceholder(placeholderVisible: true);
		}

		private void TogglePlaceholder(bool placeholderVisible)
		{
			_placeholder.SetActive(placeholderVisible);
			_listView.SetActive(!placeholderVisible);
		}
	}
}
