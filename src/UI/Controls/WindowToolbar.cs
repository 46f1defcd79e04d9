/*
 * Builds a toolbar from a prefab holding button, toggle and toggle-group templates, plus left,
 * center and right layout containers. Each Add method clones a template into the chosen container,
 * activates it, applies the item background and sets icon, text and foreground color. Toggle
 * groups record their exclusivity and fixed width in a dictionary, so a group must come from
 * AddToggleGroup before AddToggle(ToggleGroup, ...) uses it. Toggles switch their foreground
 * between ForegroundActive and Foreground each time their value changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
	public class WindowToolbar : UIControl
	{
		public enum Alignment
		{
			Left,
			Center,
			Right,
		}

		/// <summary>
		/// Per-group options stored by AddToggleGroup and read by each AddToggle into that group.
		/// </summary>
		struct ToggleGroupSettings
		{
			public bool Exclusive;
			public float? FixedWidth;
		}

		private Dictionary<ToggleGroup, ToggleGroupSettings> _groups = new Dictionary<ToggleGroup, ToggleGroupSettings>();

		/// <summary>
		/// ItemBackground is applied only when an item is created. The foreground colors are also
		/// read each time a toggle's value changes.
		/// </summary>
		public PanelColor ItemBackground { get; set; } = new PanelColor(Color.white, 0.8f);
		public Color ForegroundActive { get; set; } = Colors.Light.Foreground;
		public Color Foreground { get; set; } = Colors.Dark.Foreground;

		protected internal override Transform Initialize()
		{
			return Instantiate(R.UI.WindowToolbar).transform;
		}

		public Button AddButton(Alignment alignment, FontIcon? icon, string text, Action action)
		{
			var button = Instantiate(FindButtonTemplate(), FindLayoutGroup(alignment).transform);
			button.gameObject.SetActive(true);

			// A null action leaves the button shown but non-interactable, instead of wiring an
			// empty handler.
			if (action != null)
			{
				button.onClick.AddListener(action.Invoke);
			}
			else
			{
				button.interactable = false;
			}

			ItemBackground.Apply(button.GetComponent<Panel>());

			var iconWithLabel = button.GetComponent<TextWithIconContainer>();
			iconWithLabel.Icon = icon;
			iconWithLabel.Text = text;
			iconWithLabel.SetForeground(Foreground);

			return button;
		}

		public Toggle AddToggle(ToggleGroup toggleGroup, FontIcon? icon, string text, Action<bool> action)
		{
			// The child count is read before adding, so it is the new toggle's index within the
			// group.
			var itemIndex = toggleGroup.transform.childCount;

			var toggle = AddToggleInternal(FindToggleTemplate(), toggleGroup.transform, icon, text, action);

			// The new toggle takes the Right corners and its predecessor keeps only its enabled
			// Left corners. With three toggles, the first ends with All & Left, the middle with
			// Right & Left and the last with Right.
			if (itemIndex == 0)
			{
				var position = toggle.GetComponent<Panel>();
				position.EnabledCorners = PanelCorners.All;
			}
			else
			{
				var prevPosition = toggleGroup.transform.GetChild(itemIndex - 1).GetComponent<Panel>();
				prevPosition.EnabledCorners &= PanelCorners.Left;

				var nextPosition = toggle.GetComponent<Panel>();
				nextPosition.EnabledCorners = PanelCorners.Right;
			}

			// The dictionary indexer throws KeyNotFoundException for a group not created by this
			// toolbar's AddToggleGroup.
			var settings = _groups[toggleGroup];
			if (settings.Exclusive)
			{
				// Only exclusive groups assign toggle.group, which lets the ToggleGroup keep one
				// toggle on at a time; otherwise the group is only a container.
				toggle.group = toggleGroup;
			}
			if (settings.FixedWidth.HasValue)
			{
				// Each toggle in the group gets the same preferred width.
				var layoutElement = toggle.gameObject.AddComponent<LayoutElement>();
				layoutElement.preferredWidth = settings.FixedWidth.Value;
			}

			return toggle;
		}

		public Toggle AddToggle(Alignment alignment, FontIcon? icon, string text, Action<bool> action)
		{
			// Toggles placed directly in an alignment container keep the template's corner
			// settings.
			var parent = FindLayoutGroup(alignment).transform;

			var toggle = AddToggleInternal(FindToggleTemplate(), parent, icon, text, action);

			return toggle;
		}

		public Text AddLabel(Alignment alignment, string label)
		{
			var parent = FindLayoutGroup(alignment).transform;

			// The font, size 13 and the current Foreground are set once, so later color changes do
			// not reach existing labels.
			var labelText = LayoutHelper.AddUIChild(parent, "Label").AddComponent<Text>();
			labelText.text = label;
			labelText.font = R.Fonts.OpenSans.OpenSansRegular;
			labelText.fontSize = 13;
			labelText.color = Foreground;

			return labelText;
		}

		public ToggleGroup AddToggleGroup(Alignment alignment, bool exclusive, float? fixedWidth = null)
		{
			var toggleGroup = Instantiate(FindToggleGroupTemplate(), FindLayoutGroup(alignment).transform);
			toggleGroup.gameObject.SetActive(true);

			_groups.Add(toggleGroup, new ToggleGroupSettings
			{
				Exclusive = exclusive,
				FixedWidth = fixedWidth
			});

			return toggleGroup;
		}

		private Toggle AddToggleInternal(Toggle template, Transform parent, FontIcon? icon, string text,
			Action<bool> action)
		{
			var toggle = Instantiate(template, parent);
			toggle.gameObject.SetActive(true);

			ItemBackground.Apply(toggle.GetComponent<Panel>());

			// The label color updates first, then the caller's action runs; a null action is
			// skipped.
			toggle.onValueChanged.AddListener(active =>
			{
				toggle.GetComponentInChildren<TextWithIconContainer>().SetForeground(active ? ForegroundActive : Foreground);
				action?.Invoke(active);
			});

			var iconWithLabel = toggle.GetComponent<TextWithIconContainer>();
			iconWithLabel.Icon = icon;
			iconWithLabel.Text = text;
			iconWithLabel.SetForeground(Foreground);

			return toggle;
		}

		private LayoutGroup FindLayoutGroup(Alignment alignment)
		{
			// Any value outside the three members throws ArgumentException.
			switch (alignment)
			{
				case Alignment.Left:
					return VisualRoot.Find("LeftButtons").GetComponent<LayoutGroup>();
				case Alignment.Center:
					return VisualRoot.Find("CenterButtons").GetComponent<LayoutGroup>();
				case Alignment.Right:
					return VisualRoot.Find("RightButtons").GetComponent<LayoutGroup>();
				default:
					throw new ArgumentException();
			}
		}

		/// <summary>
		/// Templates are looked up by child name on every call.
		/// </summary>
		private Button FindButtonTemplate()
		{
			return VisualRoot.Find("Button").GetComponent<Button>();
		}

		private Toggle FindToggleTemplate()
		{
			return VisualRoot.Find("Toggle").GetComponent<Toggle>();
		}

		private ToggleGroup FindToggleGroupTemplate()
		{
			return VisualRoot.Find("ToggleGroup").GetComponent<ToggleGroup>();
		}
	}
}
