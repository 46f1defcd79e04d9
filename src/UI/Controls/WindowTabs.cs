/*
 * Manages a row of tab buttons, each bound to a content transform placed under a shared content
 * host. Selecting a tab sends blur and deselect to the old content, then recomputes every tab's
 * corners, colors, interactability and visibility. It then sends select and focus to the new
 * content, invokes SelectedIndexChanged and records the index in RestoreSelectedTabGroup. Window
 * show, focus, blur and close calls are forwarded to handlers in the selected tab's content.
 * Content that is not selected is either deactivated, or in Hide mode made transparent, kept from
 * blocking raycasts and moved under a zero-scaled container.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI.Controls.Views;

namespace QuateRel.UI.Controls
{
	public class WindowTabs : UIControl
	{
		/// <summary>
		/// Per-tab record. Index is the tab's position at creation and is what selection compares
		/// against; CanvasGroup is set only in Hide mode.
		/// </summary>
		private class Tab
		{
			public CanvasGroup CanvasGroup { get; set; }

			public Transform Content { get; set; }

			public TabContentHideMode HideMode { get; set; }

			public int Index { get; set; }

			public Transform Transform { get; set; }
		}

		private readonly bool _compact;
		private readonly Transform _contentContainer;
		/// <summary>
		/// A zero-scaled child of the content host. Hide-mode content is parked here, so it stays
		/// active but has no visible size.
		/// </summary>
		private readonly Transform _hiddenContentContainer;
		/// <summary>
		/// Starts at 0, so the first tab added becomes the selected one when InvalidateTabStates
		/// indexes _tabs with it.
		/// </summary>
		private int _selectedIndex;

		private readonly List<Tab> _tabs = new List<Tab>();
		private PanelColor _tabBackground = new PanelColor(Color.white, 0.8f);
		public Color TabForegroundActive { get; set; } = Colors.Light.Foreground;
		public Color TabForegroundInactive { get; set; } = Colors.Dark.Foreground;

		public WindowTabs(Transform contentHost, bool compact = false)
		{
			_contentContainer = contentHost;
			_hiddenContentContainer = _contentContainer.AddUIChild("_hiddenContent").transform;
			_hiddenContentContainer.localScale = Vector3.zero;
			_compact = compact;
		}

		public int Count => _tabs.Count;

		public int PaddingTop
		{
			get
			{
				var group = VisualRoot.GetComponent<HorizontalLayoutGroup>();
				return group.padding.top;
			}
			set
			{
				var group = VisualRoot.GetComponent<HorizontalLayoutGroup>();
				var padding = group.padding;
				padding.top = value;
				group.padding = padding;
			}
		}

		public RestoreSelectedTabGroup RestoreSelectedTabGroup { get; set; }

		public int SelectedIndex
		{
			get => _selectedIndex;
			// Setting the current value does nothing, so no events repeat. A different value goes
			// through SelectTab, and once tabs exist it must be within 0..Count-1 for the list
			// indexer.
			set
			{
				if (_selectedIndex != value)
				{
					SetSelectedIndex(value);
				}
			}
		}

		public Action<int> SelectedIndexChanged { get; set; }

		public PanelColor TabBackground
		{
			get => _tabBackground;
			// Restyles every existing tab; tabs added later read this value in CreateTab.
			set
			{
				_tabBackground = value;
				foreach (var tab in _tabs)
				{
					tab.Transform.GetComponent<Panel>().SetColorAndBlurAmount(value);
				}
			}
		}

		/// <summary>
		/// Indexes _tabs directly, which is why the lifecycle overrides check the tab count before
		/// raising events.
		/// </summary>
		private Transform SelectedTabContent => _tabs[_selectedIndex].Content;

		public void AddTab(string name, Transform content, TabContentHideMode hideMode = TabContentHideMode.Deactivate)
		{
			AddTabInternal(null, name, content, hideMode);
		}

		public void AddTab(FontIcon icon, string name, Transform content, TabContentHideMode hideMode = TabContentHideMode.Deactivate)
		{
			AddTabInternal(icon, name, content, hideMode);
		}

		/// <summary>
		/// The true argument also collects handlers on inactive descendants of the selected
		/// content; the pooled list is returned when the using block ends.
		/// </summary>
		public void RaiseTabBlurEvent()
		{
			using (var pooledComponents = PooledList<IWindowTabBlurHandler>.Take())
			{
				SelectedTabContent.GetComponentsInChildren(true, pooledComponents);

				foreach (var component in pooledComponents)
				{
					component.OnBlur();
				}
			}
		}

		public void RaiseTabDeselectEvent()
		{
			using (var pooledComponents = PooledList<IWindowTabDeselectHandler>.Take())
			{
				SelectedTabContent.GetComponentsInChildren(true, pooledComponents);

				foreach (var component in pooledComponents)
				{
					component.OnDeselect();
				}
			}
		}

		public void RaiseTabSelectEvent()
		{
			using (var pooledComponents = PooledList<IWindowTabSelectHandler>.Take())
			{
				SelectedTabContent.GetComponentsInChildren(true, pooledComponents);

				foreach (var component in pooledComponents)
				{
					component.OnSelect();
				}
			}
		}

		public void SetTabText(int index, string text)
		{
			_tabs[index].Transform.GetComponent<TextWithIconContainer>().Text = text;
		}

		internal override void OnBlur()
		{
			if (_tabs.Count > 0)
			{
				RaiseTabBlurEvent();
			}
		}

		/// <summary>
		/// Closing sends both blur and deselect to the current tab's content, the same pair
		/// SelectTab sends when leaving a tab.
		/// </summary>
		internal override void OnClose()
		{
			if (_tabs.Count > 0)
			{
				RaiseTabBlurEvent();
				RaiseTabDeselectEvent();
			}
		}

		internal override void OnFocus()
		{
			if (_tabs.Count > 0)
			{
				RaiseTabFocusEvent();
			}
		}

		internal override void OnShow()
		{
			// Restores the remembered tab if a group is set, otherwise reselects the current
			// index. Min clamps a stored index that is too large: a stored 4 with 3 tabs selects
			// 2. This always reaches SelectTab when tabs exist, so select and focus fire even when
			// the index is unchanged.
			SetSelectedIndex(Mathf.Min(RestoreSelectedTabGroup?.TabIndex ?? SelectedIndex, _tabs.Count - 1));
		}

		protected internal override Transform Initialize()
		{
			var visualRoot = Instantiate(R.UI.WindowTabs).transform;
			var tabGroup = visualRoot.GetComponent<HorizontalLayoutGroup>();
			tabGroup.childForceExpandWidth = !_compact;
			// Non-compact tabs stretch to share the width with no side padding, while compact tabs
			// get 14 on each side. The prefab's top padding is kept in both cases.
			tabGroup.padding = !_compact ? new RectOffset(0, 0, tabGroup.padding.top, 0) : new RectOffset(14, 14, tabGroup.padding.top, 0);
			return visualRoot;
		}

		private static void InvalidateInteractableState(Tab tab, bool active)
		{
			// The active tab is made non-interactable, and its disabled tint is full white so it
			// draws normally; inactive tabs' disabled tint drops to 0.09 alpha.
			Selectable selectable = tab.Transform.GetComponent<Button>();

			var colors = selectable.colors;
			colors.disabledColor = active ? Color.white.WithAlpha(1f) : Color.white.WithAlpha(0.09f);

			// Colors with fadeDuration 0 are applied before interactable changes, so that
			// transition snaps at once; the original colors, fade included, are then restored for
			// later changes.
			var acitveColors = colors;
			acitveColors.fadeDuration = 0;
			selectable.colors = acitveColors;
			selectable.interactable = !active;
			selectable.colors = colors;
		}

		private void AddTabInternal(FontIcon? icon, string name, Transform content, TabContentHideMode hideMode = TabContentHideMode.Deactivate)
		{
			var tab = CreateTab(name, content, hideMode);

			// The listener captures the Tab record, so a click selects by that tab's stored Index.
			tab.Transform.GetComponent<Button>().onClick.AddListener(() => SelectTab(tab));
			// LayoutElement treats -1 as unset, so compact tabs take their width from their
			// content; non-compact tabs get a nominal 1 and rely on the group's forced expansion.
			tab.Transform.GetComponent<LayoutElement>().preferredWidth = _compact ? -1 : 1;

			var textWithIcon = tab.Transform.GetComponent<TextWithIconContainer>();
			textWithIcon.Icon = icon;
			textWithIcon.Text = name;
			textWithIcon.SetForeground(TabForegroundInactive);

			// worldPositionStays is false, so the content keeps its local layout values under the
			// host.
			content.SetParent(_contentContainer, false);
		}

		private Tab CreateTab(string name, Transform content, TabContentHideMode hideMode)
		{
			// Clones the root's "Tab" child as a template into the same root, and activates the
			// clone only after its state has been applied.
			var tabTransform = Instantiate(VisualRoot.Find("Tab"), VisualRoot.transform);
			tabTransform.name = "Tab(" + name + ")";

			tabTransform.GetComponent<Panel>().SetColorAndBlurAmount(TabBackground);

			var tab = new Tab
			{
				Index = _tabs.Count,
				Transform = tabTransform,
				Content = content,
				HideMode = hideMode
			};

			if (hideMode == TabContentHideMode.Hide)
			{
				// Hide mode needs a CanvasGroup for alpha and raycast blocking; Deactivate mode
				// adds nothing to the content.
				tab.CanvasGroup = tab.Content.gameObject.AddComponent<CanvasGroup>();
			}

			_tabs.Add(tab);
			// Recomputes all tabs, because adding one changes which tab is last and so which
			// corners are rounded.
			InvalidateTabStates();

			tabTransform.SetActive(true);

			return tab;
		}

		private void InvalidateTabStates()
		{
			// Example with three tabs and the middle one selected: tab 0 gets TopLeft | TopRight,
			// tab 1 gets Top, tab 2 gets TopRight | TopLeft. Non-selected tabs round their outer
			// end and the side facing the selected tab.
			for (var i = 0; i < _tabs.Count; i++)
			{
				var active = i == SelectedIndex;
				var tab = _tabs[i];
				var panel = tab.Transform.GetComponent<Panel>();
				var tabIndex = tab.Index;

				if (active)
				{
					panel.EnabledCorners = PanelCorners.Top;
				}
				else
				{
					if (tabIndex == 0)
					{
						panel.EnabledCorners = PanelCorners.TopLeft;
					}
					else if (tabIndex == _tabs.Count - 1)
					{
						panel.EnabledCorners = PanelCorners.TopRight;
					}
					else
					{
						panel.EnabledCorners = PanelCorners.None;
					}

					if (tabIndex == SelectedIndex - 1)
					{
						panel.EnabledCorners |= PanelCorners.TopRight;
					}
					else if (tabIndex == SelectedIndex + 1)
					{
						panel.EnabledCorners |= PanelCorners.TopLeft;
					}
				}

				InvalidateInteractableState(tab, active);

				tab.Transform.GetComponent<TextWithIconContainer>().SetForeground(active ? TabForegroundActive : TabForegroundInactive);

				if (!active)
				{
					SetActiveState(tab, false);
				}
			}

			// All other content is hidden in the loop before the selected tab's content is shown.
			SetActiveState(_tabs[SelectedIndex], true);
		}

		private void RaiseTabFocusEvent()
		{
			using (var pooledComponents = PooledList<IWindowTabFocusHandler>.Take())
			{
				SelectedTabContent.GetComponentsInChildren(true, pooledComponents);

				foreach (var component in pooledComponents)
				{
					component.OnFocus();
				}
			}
		}

		/// <summary>
		/// Blur and deselect must run before _selectedIndex changes, because the Raise methods read
		/// SelectedTabContent. Clicking the already selected tab skips those two but still fires
		/// select, focus and the change callback.
		/// </summary>
		private void SelectTab(Tab tab)
		{
			if (_selectedIndex != tab.Index)
			{
				RaiseTabBlurEvent();
				RaiseTabDeselectEvent();
			}

			_selectedIndex = tab.Index;
			InvalidateTabStates();
			RaiseTabSelectEvent();
			RaiseTabFocusEvent();

			SelectedIndexChanged?.Invoke(_selectedIndex);

			// Stores the index so that OnShow can restore this tab later.
			if (RestoreSelectedTabGroup != null)
			{
				RestoreSelectedTabGroup.TabIndex = _selectedIndex;
			}
		}

		private void SetActiveState(Tab tab, bool active)
		{
			if (tab.HideMode == TabContentHideMode.Deactivate)
			{
				tab.Content.SetActive(active);
			}
			else
			{
				// Hide mode keeps the content active. Alpha 0 and no raycast blocking hide it from
				// view and input, and it moves between the visible host and the zero-scaled
				// container.
				tab.CanvasGroup.alpha = active ? 1 : 0;
				tab.CanvasGroup.blocksRaycasts = active;
				tab.Content.SetParent(active ? _contentContainer : _hiddenContentContainer, false);
			}
		}

		private void SetSelectedIndex(int index)
		{
			// Without tabs this does nothing, which keeps OnShow's Min result of -1 from reaching
			// the indexer.
			if (_tabs.Count == 0)
			{
				return;
			}

			var tab = _tabs[index];
			SelectTab(tab);
		}
	}
}
