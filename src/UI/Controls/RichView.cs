/*
 * Builds a vertical stack of views from mixed content objects. Every Add overload funnels into
 * InstantiateView, which picks a prefab by the content's runtime type, instantiates it under this
 * transform and initializes it with the content. Anything unmatched, strings included, becomes a
 * text view showing its ToString result. The nested classes are plain data holders describing that
 * content, and Image and Video resolve a file path from a URI through the asset library when they
 * are constructed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI.Controls.Views;

namespace QuateRel.UI.Controls
{
	/// <summary>
	/// A self-populating <see cref="VerticalLayoutGroup"/> derivative.
	/// This control accepts heterogenous children (<see cref="Button"/>, <see cref="ButtonGroup"/>, etc.)
	/// and properly populates itself with <see cref="UnityEngine.GameObject">GameObjects</see>.
	/// </summary>
	public class RichView : VerticalLayoutGroup
	{
		protected RichView()
		{
			// Ten units between children and no forced height expansion, so each child view keeps
			// its own preferred height.
			m_Spacing = 10;
			m_ChildForceExpandHeight = false;
		}

		/// <summary>
		/// Each element is added in order, and each one becomes one child view.
		/// </summary>
		public void Add(params object[] contents)
		{
			foreach (var content in contents)
			{
				Add(content);
			}
		}

		public void Add(IEnumerable<object> contents)
		{
			foreach (var content in contents)
			{
				Add(content);
			}
		}

		public void Add(object content)
		{
			InstantiateView(content, transform);
		}

		public void Clear()
		{
			transform.Clear();
		}

		/// <summary>
		/// The switch matches on the runtime type of the content, so the generic parameter T plays
		/// no part in choosing the view.
		/// </summary>
		protected virtual void InstantiateView<T>(T content, Transform transform)
		{
			switch (content)
			{
				case Tip tip:
					Instantiate(R.UI.RichView.RichViewTipView, transform).Initialize(tip);
					break;
				case TipGroup tipGroup:
					Instantiate(R.UI.RichView.RichViewTipGroupView, transform).Initialize(tipGroup);
					break;
				case UnorderedList unorderedList:
					Instantiate(R.UI.RichView.RichViewUnorderedListView, transform).Initialize(unorderedList);
					break;
				case Image image:
					Instantiate(R.UI.RichView.RichViewImageView, transform).Initialize(image);
					break;
				case Video video:
					Instantiate(R.UI.RichView.RichViewVideoView, transform).Initialize(video);
					break;
				case Button button:
					// A single button is initialized with all panel corners, whereas a ButtonGroup
					// passes its whole list to its own view.
					Instantiate(R.UI.RichView.RichViewButtonView, transform).Initialize(button, PanelCorners.All);
					break;
				case ButtonGroup buttonGroup:
					Instantiate(R.UI.RichView.RichViewButtonGroupView, transform).Initialize(buttonGroup);
					break;
				case Header header:
					Instantiate(R.UI.RichView.RichViewHeaderView, transform).Initialize(header);
					break;
				default:
					// Fallback for strings and every unmatched type: the view shows whatever
					// ToString returns.
					Instantiate(R.UI.RichView.RichViewStringView, transform).text = content.ToString();
					break;
			}
		}

		public class Tip
		{
			/// <summary>
			/// Text is required, so a null text throws here, while the type can be any TipType
			/// value.
			/// </summary>
			public Tip(TipType type, string text)
			{
				if (text == null)
					throw new ArgumentNullException(nameof(text));

				Type = type;
				Text = text;
			}

			public string Text { get; }

			public TipType Type { get; }

		}

		public enum TipType
		{
			Tip,
			Warning
		}

		public class TipGroup
		{
			/// <summary>
			/// Delegates to the enumerable constructor, which copies the tips into Tips.
			/// </summary>
			public TipGroup(params Tip[] tips) : this(tips.AsEnumerable())
			{
			}

			public List<Tip> Tips { get; } = new();

			public TipGroup(IEnumerable<Tip> tips)
			{
				// Tips is already created by its field initializer before this body runs, so
				// AddRange has a list to fill.
				Tips.AddRange(tips);
			}

			public void Add(Tip button)
			{
				Tips.Add(button);
			}

			public void Add(IEnumerable<Tip> tips)
			{
				Tips.AddRange(tips);
			}
		}

		public class UnorderedList
		{
			/// <summary>
			/// Chains through the enumerable constructor to the full one, leaving Header null.
			/// </summary>
			public UnorderedList(params string[] items) : this(items.AsEnumerable())
			{
			}

			public UnorderedList(IEnumerable<string> items) : this(null, items)
			{
			}

			public UnorderedList(string header, IEnumerable<string> items)
			{
				if (items == null)
					throw new ArgumentNullException(nameof(items));

				Header = header;
				// Stores the given sequence itself rather than a copy.
				Items = items;
			}

			public IEnumerable<string> Items { get; }

			public string Header { get; }
		}

		public class Image
		{
			public Image(string uri)
			{
				// Resolves the URI to an asset id and then to that asset's file path during
				// construction, so the asset library must be reachable when the object is created.
				var filename = Manager<AssetLibrary>.Current.GetAssetInfo(
					Manager<AssetLibrary>.Current.GetAssetId(uri)).FilePath;

				Filename = filename;
			}

			public string Filename { get; }
		}

		public class Video
		{
			public Video(string uri)
			{
				Filename = Manager<AssetLibrary>.Current.GetAssetInfo(
					Manager<AssetLibrary>.Current.GetAssetId(uri)).FilePath;
			}

			public string Filename { get; }
		}

		public class ButtonGroup
		{
			public ButtonGroup(params Button[] buttons) : this(buttons.AsEnumerable())
			{
			}

			public List<Button> Buttons { get; } = new();

			public ButtonGroup(IEnumerable<Button> buttons)
			{
				Buttons.AddRange(buttons);
			}

			public void Add(Button button)
			{
				Buttons.Add(button);
			}

			public void Add(IEnumerable<Button> buttons)
			{
				Buttons.AddRange(buttons);
			}
		}

		public class Header
		{
			public Header(string text)
			{
				Text = text;
			}

			public string Text { get; }
		}

		public class Button
		{
			public Button(string text, Action action)
			{
				Initialize(text, null, null, action);
			}

			public Button(string text, FontIcon icon, Action action)
			{
				Initialize(text, icon, null, action);
			}

			public Button(string text, FontIcon icon, Color iconColor, Action action)
			{
				Initialize(text, icon, iconColor, action);
			}

			/// <summary>
			/// Shared by all three constructors; the shorter ones leave Icon and IconColor null, so
			/// a view can tell whether either was supplied.
			/// </summary>
			private void Initialize(string text, FontIcon? icon, Color? iconColor, Action action)
			{
				Action = action;
				Icon = icon;
				Text = text;
				IconColor = iconColor;
			}

			public Action Action { get; private set; }

			public FontIcon? Icon { get; private set; }

			public Color? IconColor { get; private set; }

			public string Text { get; private set; }
		}
	}
}
