/*
 * Dims the area behind another frame. ShowFor creates the overlay on that frame's layer and
 * priority, optionally closes the frame on a pointer press, and closes the overlay when the
 * frame's Closed event fires. The overlay's CanvasGroup alpha starts at 0 and fades in and out
 * along a squared curve. The tint comes from an Image added at initialisation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuateRel.UI.Windows
{
	[RequireComponent(typeof(CanvasGroup))]
	public class Overlay : Frame, IPointerDownHandler, IEventSystemHandler
	{
		private Image _image;

		private System.Action _onClickCallback;

		public Color Color
		{
			get
			{
				return _image.color;
			}
			set
			{
				_image.color = value;
			}
		}

		public static Overlay ShowFor(Frame frame, Color color, bool closeOnClick = true)
		{
			Overlay overlay = ShowFor(frame, closeOnClick);
			overlay.Color = color;
			return overlay;
		}

		/// <summary>
		/// With closeOnClick false no callback is set, so presses on the overlay do nothing.
		/// </summary>
		public static Overlay ShowFor(Frame frame, bool closeOnClick = true)
		{
			Overlay overlay = UIManager.Current.CreateFrame<Overlay>();
			if (closeOnClick)
			{
				overlay.SetOnClickCallback(delegate
				{
					frame.Close();
				});
			}
			overlay.UILayer = frame.UILayer;
			overlay.Priority = frame.Priority;
			frame.Priority++;
			frame.Closed += delegate
			{
				overlay.Close();
			};
			overlay.Show();
			frame.Priority = overlay.Priority;
			return overlay;
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			_onClickCallback?.Invoke();
		}

		public void SetOnClickCallback(System.Action action)
		{
			_onClickCallback = action;
		}

		protected internal override IEnumerator AnimateHide()
		{
			CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
			// Alpha is 1 - t², so at t = 0.5 it is 0.75 and the fade speeds up toward the end.
			return CoroutineRunner.StartRepeat(0.1f, delegate(float t)
			{
				canvasGroup.alpha = 1f - t * t;
			});
		}

		protected internal override IEnumerator AnimateShow()
		{
			CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
			return CoroutineRunner.StartRepeat(0.15f, delegate(float t)
			{
				canvasGroup.alpha = t * t;
			});
		}

		protected internal override void InitializeFrame()
		{
			GetComponent<CanvasGroup>().alpha = 0f;
			_image = base.gameObject.AddComponent<Image>();
			Color = Color.black.WithAlpha(0.5f);
		}
	}
}
