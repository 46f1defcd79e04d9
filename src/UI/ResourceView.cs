/*
 * Fills a reusable resource row. Show turns each optional part (icon glyph, text, image, value,
 * tooltip, click action) on or off depending on whether its argument is null. The ShowDays,
 * ShowItem and ShowPrice helpers format their data into a single Show call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Game.UI;
using QuateRel.UI;

namespace QuateRel.UI
{
	public class ResourceView : MonoBehaviour
	{
		/// <summary>
		/// Looks up the Background child on first access and caches it.
		/// </summary>
		public Graphic Background
		{
			get
			{
				if (this._background == null)
				{
					this._background = base.transform.Find<Graphic>("Background");
				}
				return this._background;
			}
		}
		public Panel ValueContainer { get; private set; }

		public void Show(string icon, string text, RawSprite? image, string value, string tooltip, Action onClick)
		{
			base.gameObject.SetActive(true);
			Button component = base.transform.GetComponent<Button>();
			component.interactable = (onClick != null);
			// Clearing first stops handlers from earlier Show calls piling up on a reused view.
			// With no action, the button is also made non-interactable.
			component.onClick.RemoveAllListeners();
			if (onClick != null)
			{
				component.onClick.AddListener(delegate()
				{
					onClick();
				});
			}
			Text text2 = base.transform.Find<Text>("Icon");
			if (icon != null)
			{
				text2.gameObject.SetActive(true);
				text2.text = icon;
			}
			else
			{
				text2.gameObject.SetActive(false);
			}
			Text text3 = base.transform.Find<Text>("Text");
			if (text != null)
			{
				text3.gameObject.SetActive(true);
				text3.text = text;
			}
			else
			{
				text3.gameObject.SetActive(false);
			}
			RawImage rawImage = base.transform.Find<RawImage>("Image");
			if (image != null)
			{
				rawImage.gameObject.SetActive(true);
				rawImage.SetSpriteAndResizeHorizontally(image.Value);
			}
			else
			{
				rawImage.gameObject.SetActive(false);
			}
			// Assigned on each Show, so the property stays null until the first call.
			this.ValueContainer = base.transform.Find<Panel>("ValueContainer");
			if (value != null)
			{
				Text text4 = base.transform.Find<Text>("ValueContainer/Value");
				text4.text = value;
				this.ValueContainer.gameObject.SetActive(true);
			}
			else
			{
				this.ValueContainer.gameObject.SetActive(false);
			}
			TooltipTarget component2 = base.GetComponent<TooltipTarget>();
			component2.Text = tooltip;
			component2.MaxTooltipWidth = null;
			// The lifetime fill is hidden on every Show; call ShowLifetime afterwards to bring it
			// back.
			base.transform.Find<RectTransform>("SpawnFill").gameObject.SetActive(false);
		}

		public void ShowDays(float time)
		{
			// CeilToInt rounds partial days up, so 2.1 shows as "3d". The same text serves as both
			// the value and the tooltip.
			string text = string.Format("{0}d", Mathf.CeilToInt(time));
			this.Show("\uf017", null, null, text, text, null);
		}

		public void ShowItem(Item item)
		{
			this.Show(null, null, new RawSprite?(LazyManager<IconRenderer>.Current.GetRawItemIcon(item)), null, item.DisplayName, null);
		}

		public void ShowItem(Item item, int count)
		{
			// The compact count becomes the value, and FormatCountString builds the tooltip from
			// the item's name. The next overloads let a caller substitute the name, falling back
			// to DisplayName when it is null.
			this.Show(null, null, new RawSprite?(LazyManager<IconRenderer>.Current.GetRawItemIcon(item)), count.Simplify(), StringHelper.FormatCountString(item.DisplayName, count), null);
		}

		public void ShowItem(Item item, string name, int count)
		{
			this.Show(null, null, new RawSprite?(LazyManager<IconRenderer>.Current.GetRawItemIcon(item)), count.Simplify(), StringHelper.FormatCountString(name ?? item.DisplayName, count), null);
		}

		public void ShowItem(Item item, string name, int count, Action onClick)
		{
			this.Show(null, null, new RawSprite?(LazyManager<IconRenderer>.Current.GetRawItemIcon(item)), count.Simplify(), StringHelper.FormatCountString(name ?? item.DisplayName, count), onClick);
		}

		public void ShowLifetime(float startTime, float duration)
		{
			base.transform.Find<ResourceViewFiller>("SpawnFill").Show(startTime, duration);
		}

		public void ShowPrice(double price)
		{
			this.Show(null, UIFormat.Money.Symbol, null, UIFormat.Money.SimplifyFormat(price), UIFormat.Money.Format(price), null);
		}

		private Graphic _background;
	}
}
