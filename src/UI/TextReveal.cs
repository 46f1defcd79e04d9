/*
 * Hover target that, when its text is clipped, opens a popup showing the full text at once. It
 * sets the inherited Delay to zero and installs CreatePopup as the factory, so PopupTarget's hover
 * logic decides when the popup opens and closes. The popup sits at the text's top-left corner,
 * shifted by an offset scaled with the UI. It copies the text's content and style over a
 * background of the chosen color and blur.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI.Controls;

namespace QuateRel.UI
{
	[RequireComponent(typeof(OverflowClipper))]
	[DefaultExecutionOrder(21)]
	public class TextReveal : PopupTarget
	{
		[SerializeField]
		private Color _backgroundColor = Color.white;

		[SerializeField]
		[Range(0, 1)]
		private float _backgroundBlurAmount;

		private OverflowClipper _overflowClipper;

		[SerializeField]
		private Text _targetText;

		public Color BackgroundColor
		{
			get => _backgroundColor;
			set => _backgroundColor = value;
		}

		public Text TargetText
		{
			get => _targetText;
			set => _targetText = value;
		}

		private OverflowClipper OverflowClipper
		{
			get
			{
				if (_overflowClipper == null)
				{
					_overflowClipper = GetComponent<OverflowClipper>();
				}
				return _overflowClipper;
			}
		}

		protected virtual void Awake()
		{
			Delay = 0;
			PopupFactory = CreatePopup;
		}

		protected virtual Popup CreatePopup()
		{
			// Returning null makes PopupTarget show nothing for this hover.
			if (TargetText == null || !OverflowClipper.IsOverflowing)
			{
				return null;
			}

			Vector3 offset = new Vector3(-20, 12) * UIManager.Current.Scale;
			Vector3 position = UIManager.Current.RectTransformCornerToScreenPoint(TargetText.rectTransform,
				RectTransformCorner.TopLeft) + offset;
			var popup = UIManager.Current.CreateFrame<TextRevealPopup>(position);
			popup.Initialize(TargetText, new PanelColor(_backgroundColor, _backgroundBlurAmount));
			return popup;
		}

		protected virtual void Reset()
		{
			TargetText = GetComponent<Text>();
		}
	}
}
