/*
 * A settings row that steps through a fixed list of named options with less and more buttons,
 * running the chosen option's setter and showing its name. Initialize supplies the list and the
 * first displayed text. Less and More find the current index, and ApplyOption runs the setter and
 * records the selection. Until an option has been applied, the current index comes from matching
 * option names against the shown text. Cycle makes both ends wrap around.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI
{
	public class SettingsWindowUpDownItem : MonoBehaviour, ISettingsWindowFilterableItem
	{
		public UnityEngine.UI.Text DescriptionText;

		public UnityEngine.UI.Button LessButton;

		public UnityEngine.UI.Button MoreButton;

		public UnityEngine.UI.Text NameText;

		public UnityEngine.UI.Text ValueText;

		private bool _interactable = true;

		private int? _fixedWidth;

		private LayoutElement _layoutElement;

		private Option[] _options;

		private Option? _selectedOption;

		public bool Cycle
		{
			get;
			set;
		}

		public int? FixedWidth
		{
			set
			{
				if (_fixedWidth == value)
				{
					return;
				}
				if (value.HasValue)
				{
					if (_layoutElement == null)
					{
						// The LayoutElement is added to the value text the first time a width is
						// set, and setting null destroys it.
						_layoutElement = base.transform.Find<Text>("Row1/Component/ValueContainer/Value").gameObject.AddComponent<LayoutElement>();
					}
					_layoutElement.preferredWidth = value.Value;
				}
				else if (_layoutElement != null)
				{
					UnityEngine.Object.Destroy(_layoutElement);
				}
				_fixedWidth = value;
			}
		}

		public bool Interactable
		{
			get
			{
				return _interactable;
			}
			set
			{
				if (_interactable != value)
				{
					_interactable = value;
					LessButton.interactable = value;
					MoreButton.interactable = value;
					// The value text is dimmed to alpha 0.3 when disabled and shown at 0.7 when
					// enabled.
					ValueText.color = ValueText.color.WithAlpha(Interactable ? 0.7f : 0.3f);
				}
			}
		}

		public string GetFilterString()
		{
			string text = NameText.text;
			// Initialize hides the description when none is given, so a hidden description is left
			// out of the filter text.
			if (DescriptionText.gameObject.activeSelf)
			{
				text += DescriptionText.text;
			}
			return text;
		}

		public void Initialize(string name, string description, string value, Option[] options)
		{
			NameText.text = name;
			if (description != null)
			{
				DescriptionText.text = description;
			}
			else
			{
				DescriptionText.SetActive(false);
			}
			ValueText.text = value;
			_options = options;
		}

		public void Less()
		{
			int indexOfCurrentOption = GetIndexOfCurrentOption();
			// An index of -1 means the shown text matches no option, and both Less and More then
			// jump to the last option. With Cycle off at index 0, nothing happens.
			if (indexOfCurrentOption == -1 || (indexOfCurrentOption == 0 && Cycle))
			{
				ApplyOption(_options.Last());
			}
			else if (indexOfCurrentOption > 0)
			{
				ApplyOption(_options[indexOfCurrentOption - 1]);
			}
		}

		public void More()
		{
			int indexOfCurrentOption = GetIndexOfCurrentOption();
			if (indexOfCurrentOption == -1)
			{
				ApplyOption(_options.Last());
			}
			else if (indexOfCurrentOption < _options.Length - 1)
			{
				ApplyOption(_options[indexOfCurrentOption + 1]);
			}
			else if (Cycle)
			{
				ApplyOption(_options.First());
			}
		}

		private void ApplyOption(Option option)
		{
			option.Setter();
			ValueText.text = option.Name;
			_selectedOption = option;
		}

		private int GetIndexOfCurrentOption()
		{
			for (int i = 0; i < _options.Length; i++)
			{
				// Once an option has been applied, it is matched by Equals on both name and
				// setter, so two options with the same name stay distinct.
				if (_selectedOption.HasValue)
				{
					if (_options[i].Equals(_selectedOption.Value))
					{
						return i;
					}
				}
				else if (_options[i].Name == ValueText.text)
				{
					return i;
				}
			}
			return -1;
		}

		public struct Option
		{
			public Option(string name, Action setter)
			{
				Name = name;
				Setter = setter;
			}

			public string Name
			{
				get;
				set;
			}

			public Action Setter
			{
				get;
				set;
			}

			public override bool Equals(object obj)
			{
				if (!(obj is Option))
				{
					return false;
				}
				Option other = (Option)obj;
				// Delegates compare equal when they have the same target and method list.
				return Name == other.Name && EqualityComparer<Action>.Default.Equals(Setter, other.Setter);
			}

			public override int GetHashCode()
			{
				unchecked
				{
					int hashCode = 409671900;
					hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Name);
					return hashCode * -1521134295 + EqualityComparer<Action>.Default.GetHashCode(Setter);
				}
			}
		}
	}
}
