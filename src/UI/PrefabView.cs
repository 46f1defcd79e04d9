/*
 * Base for prefab-built views, with helpers that find a component by child path and then set its
 * active state, color, click handler or text. A null or empty path targets this object's own
 * component instead of a child. The path-taking helpers return the component they found, so
 * callers can keep adjusting it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
	public abstract class PrefabView : MonoBehaviour
	{
		protected RectTransform Find(String path = null)
		{
			return Find<RectTransform>(path);
		}

		protected T Find<T>(String path = null) where T : Component
		{
			if (String.IsNullOrEmpty(path))
			{
				return gameObject.GetComponent<T>();
			}
			return transform.Find<T>(path);
		}

		protected bool SetActive(String path, Boolean value)
		{
			Component component;
			return SetActive(path, value, out component);
		}

		protected bool SetActive<T>(String path, Boolean value, out T component) where T : Component
		{
			return SetActive(component = Find<T>(path), value);
		}

		protected bool SetActive(String path, Boolean value, out Component component)
		{
			return SetActive(component = Find(path), value);
		}

		protected bool SetActive(Component component, Boolean value)
		{
			return component.SetActive(value);
		}

		protected void SetColor(Graphic graphic, Color color)
		{
			// RectangleGraphic keeps its fill in BackgroundColor, which it packs into the mesh
			// separately from Graphic.color, so that property is set instead.
			if (graphic is RectangleGraphic rectangle)
			{
				rectangle.BackgroundColor = color;
				return;
			}

			graphic.color = color;
		}

		protected Graphic SetColor(String path, Color color)
		{
			Graphic graphic = Find<Graphic>(path);
			SetColor(graphic, color);
			return graphic;
		}

		protected void SetOnClick(Button button, Action action)
		{
			// Old listeners are removed first, so calling this again replaces the handler rather
			// than adding another.
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() => action());
		}

		protected Button SetOnClick(String path, Action action)
		{
			Button button = Find<Button>(path);
			SetOnClick(button, action);
			return button;
		}

		protected Text SetText(String path, FontIcon icon, Color? color = null)
		{
			Text text = Find<Text>(path);
			SetText(text, icon, color);
			return text;
		}

		protected void SetText(Text text, FontIcon icon, Color? color = null)
		{
			text.SetFontIcon(icon);
			// A null color leaves the text's current color unchanged.
			if (color != null)
			{
				text.color = color.Value;
			}
		}

		protected void SetText(Text text, String value, Color? color = null)
		{
			text.text = value;
			if (color != null)
			{
				text.color = color.Value;
			}
		}

		protected Text SetText(String path, String value = null, Color? color = null)
		{
			Text text = Find<Text>(path);
			SetText(text, value, color);
			return text;
		}
	}
}
