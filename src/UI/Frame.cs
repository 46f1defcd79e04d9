/*
 * Base UI frame component, plus Frame<T> and Window<T> shortcuts that forward creation to
 * UIManager.Current. A frame caches its manager, RectTransform and Canvas in OnSpawn, so that must
 * run before anything that uses them. Show and Hide flip visibility, toggle the GraphicRaycaster
 * and run the AnimateShow or AnimateHide coroutine; Hide deactivates the object when its animation
 * ends. The frame owns a list of UIControls and passes show, focus, blur, update, late update and
 * close calls on to them, with per-frame calls reaching only active controls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
	public static class Frame<T>
		where T : Frame
	{
		public static T Create()
		{
			return UIManager.Current.CreateFrame<T>();
		}

		public static T Create(Vector2 screenPosition)
		{
			return UIManager.Current.CreateFrame<T>(screenPosition);
		}

		public static T Create(Vector2 screenPosition, Vector2 pivot)
		{
			return UIManager.Current.CreateFrame<T>(screenPosition, pivot);
		}

		public static T Create(Anchoring anchoring)
		{
			return UIManager.Current.CreateFrame<T>(anchoring);
		}

		public static T Create(Anchoring anchoring, Vector2 offset)
		{
			return UIManager.Current.CreateFrame<T>(anchoring, offset);
		}
	}

	public static class Window<T>
		where T : Windows.Window
	{
		public static T Create(Vector2 screenPosition)
		{
			return UIManager.Current.CreateFrame<T>(screenPosition);
		}

		public static T Create(Vector2 screenPosition, Vector2 pivot)
		{
			return UIManager.Current.CreateFrame<T>(screenPosition, pivot);
		}

		public static T Create(Anchoring anchoring)
		{
			return UIManager.Current.CreateFrame<T>(anchoring);
		}

		public static T Create(Anchoring anchoring, Vector2 offset)
		{
			return UIManager.Current.CreateFrame<T>(anchoring, offset);
		}

		/// <summary>
		/// The only shortcut that goes through CreateWindow; it is also the parameterless form,
		/// placing the window by the given fit strategy.
		/// </summary>
		public static T Create(FitWindowStrategy fitStrategy = FitWindowStrategy.Tile)
		{
			return UIManager.Current.CreateWindow<T>(fitStrategy);
		}
	}

	[RequireComponent(typeof(Canvas))]
	[RequireComponent(typeof(GraphicRaycaster))]
	[UsedImplicitly]
	public abstract class Frame : MonoBehaviour, ICanvasRaycastFilter
	{
		public const int DefaultUILayer = 1;

		/// <summary>
		/// Only one animation runs at a time: Show and Hide stop the previous one before starting
		/// theirs, and each clears this when it finishes.
		/// </summary>
		private Coroutine _animationCoroutine;
		private bool _isVisible;
		private bool _prepared;
		/// <summary>
		/// Last seen sizeDelta, compared in UpdateInternal to detect resizing; it starts at zero,
		/// so the first update fires OnSizeChanged for any non-zero size.
		/// </summary>
		private Vector2 _size;

		internal List<UIControl> Controls { get; private set; } = new List<UIControl>();
		private bool _interactable = true;

		public event Action Closed;
		public event Action Hidden;
		public event Action<bool> VisibilityChanged;

		public BatchBreakBehavior BreakBatch { get; set; }

		/// <summary>
		/// Setting this changes the raycaster at once; Show re-applies it, while Hide and OnClose
		/// turn the raycaster off whatever this holds.
		/// </summary>
		public bool Interactable
		{
			get => _interactable;
			set
			{
				_interactable = value;

				GetComponent<GraphicRaycaster>().enabled = value;
			}
		}

		public bool IsClosing { get; private set; }

		public bool IsVisible
		{
			get => _isVisible;
			private set
			{
				// VisibilityChanged fires only when Helper.Set reports that the stored value
				// changed.
				if (Helper.Set(ref _isVisible, value))
				{
					VisibilityChanged?.Invoke(value);
				}
			}
		}

		public int Priority { get; set; }
		public RectTransform RectTransform { get; private set; }

		protected internal virtual bool ShouldUpdateWhenHidden => false;

		protected Canvas Canvas { get; private set; }

		protected virtual bool IsAnimating => _animationCoroutine != null;

		protected virtual bool PreventDeactivationOnHide => false;

		protected UIManager UIManager { get; private set; }

		public int UILayer { get; set; } = DefaultUILayer;

		/// <summary>
		/// Attaches a control under host, which must be a descendant of this frame. Frame and Host
		/// are set before Initialize builds the visual root, the root is parented with
		/// worldPositionStays false so it keeps its local layout, and only then does OnInitialize
		/// run. Null arguments or a control already hosted throw.
		/// </summary>
		public void AddControl(UIControl control, Transform host)
		{
			if (control == null || host == null)
			{
				throw new ArgumentNullException();
			}

			if (control.Host != null)
			{
				throw new InvalidOperationException("Control is already added to some frame.");
			}

			if (!host.IsChildOf(transform))
			{
				throw new InvalidOperationException("Given transform is not a child of provided frame.");
			}

			control.Frame = this;
			control.Host = host;

			control.VisualRoot = control.Initialize();
			{
				control.VisualRoot.SetParent(host, false);
			}
			control.OnInitialize();

			Controls.Add(control);

			// A control added while the frame is already visible missed Show's loop, so it is
			// shown here.
			if (IsVisible)
			{
				control.OnShow();
			}
		}

		public void ApplyStyle<T>(IUIStyle<T> style)
			where T : Frame
		{
			style.Apply((T)this);
		}

		public void Close()
		{
			if (IsClosing)
			{
				return;
			}

			UIManager.Detach(this);
		}

		public virtual void Hide()
		{
			if (!IsVisible)
			{
				return;
			}

			IsVisible = false;

			SetGraphicRaycasterEnabled(false);

			OnHide();
			Hidden?.Invoke();

			// Stops an unfinished show animation so it cannot run alongside the hide animation.
			if (_animationCoroutine != null)
			{
				StopCoroutine(_animationCoroutine);
			}
			_animationCoroutine = StartCoroutine(HideInternal());
		}

		/// <summary>
		/// Raycasts are accepted only while the manager's layer mask includes this frame's UILayer;
		/// the position and camera are not used.
		/// </summary>
		bool ICanvasRaycastFilter.IsRaycastLocationValid(Vector2 sp, Camera eventCamera) =>
			UIManager.CheckLayerMask(UILayer);

		public void LateUpdateInternal()
		{
			OnLateUpdate();
			foreach (var control in Controls)
			{
				if (control.IsActive())
				{
					control.OnLateUpdate();
				}
			}
		}

		public virtual void Show()
		{
			if (IsVisible)
			{
				return;
			}

			// Stops a pending hide animation, otherwise HideInternal could deactivate the object
			// after it has been shown again.
			if (_animationCoroutine != null)
			{
				StopCoroutine(_animationCoroutine);
				_animationCoroutine = null;
			}

			UIManager.Current.Attach(this);

			// Prepare and the scroll inversion run once per frame instance; inverting on every
			// Show would flip the sensitivity back. Inactive ScrollRects are included.
			if (!_prepared)
			{
				Prepare();
				_prepared = true;

				if (Manager<Settings>.Current.InvertScrollDirection)
				{
					var scrollRects = transform.GetComponentsInChildren<ScrollRect>(true);
					foreach (var scrollRect in scrollRects)
					{
						scrollRect.scrollSensitivity = -scrollRect.scrollSensitivity;
					}
				}
			}

			// The object is activated before StartCoroutine because Unity cannot start coroutines
			// on an inactive GameObject.
			gameObject.SetActive(true);
			_animationCoroutine = StartCoroutine(ShowInternal());

			OnShow();
			foreach (var control in Controls)
			{
				control.OnShow();
			}

			SetGraphicRaycasterEnabled(Interactable);

			// IsVisible is set last, so VisibilityChanged handlers run after OnShow and every
			// control's OnShow.
			IsVisible = true;
		}

		internal void CloseControls()
		{
			foreach (var control in Controls)
			{
				control.OnClose();
			}
		}

		internal virtual void OnBlur()
		{
			foreach (var control in Controls)
			{
				control.OnBlur();
			}
		}

		internal virtual void OnFocus()
		{
			foreach (var control in Controls)
			{
				control.OnFocus();
			}
		}

		internal void RaiseClosedEvent()
		{
			Closed?.Invoke();
		}

		internal void UpdateInternal()
		{
			if (RectTransform.sizeDelta != _size)
			{
				_size = RectTransform.sizeDelta;
				OnSizeChanged();
			}

			OnUpdate();
			foreach (var control in Controls)
			{
				if (control.IsActive())
				{
					control.OnUpdate();
				}
			}
		}

		protected internal virtual IEnumerator AnimateHide()
		{
			yield return null;
		}

		protected internal virtual IEnumerator AnimateShow()
		{
			yield return null;
		}

		protected internal void DestroyControl(UIControl control, bool immediate = false)
		{
			if (control == null)
			{
				throw new ArgumentNullException();
			}

			// The control leaves the list before OnDestroy runs; a control not in this frame
			// throws and is left untouched.
			var removed = Controls.Remove(control);
			if (!removed)
			{
				throw new InvalidOperationException("This window does not contain such control.");
			}

			control.OnDestroy();
			control.VisualRoot.DestroyGameObject(immediate);
		}

		protected internal virtual void InitializeFrame()
		{
		}

		/// <summary>
		/// Marks the frame as closing, which turns later Close calls into no-ops, marks it
		/// invisible without animating, and notifies every IFrameCloseHandler in its hierarchy,
		/// inactive ones included, through a pooled list released at the end of the using block.
		/// </summary>
		protected internal virtual void OnClose()
		{
			IsClosing = true;
			IsVisible = false;
			SetGraphicRaycasterEnabled(false);
			using (var components = PooledList<IFrameCloseHandler>.Take())
			{
				gameObject.GetComponentsInChildren(true, components);

				foreach (var component in components)
				{
					component.OnFrameClose();
				}
			}
		}

		protected internal virtual void OnScreenSizeChanged()
		{
		}

		protected internal virtual void OnSpawn(UIManager manager)
		{
			UIManager = manager;
			RectTransform = GetComponent<RectTransform>();
			Canvas = GetComponent<Canvas>();
		}

		protected virtual void OnHide()
		{
		}

		protected virtual void OnLateUpdate()
		{
		}

		protected virtual void OnShow()
		{
		}

		protected virtual void OnSizeChanged()
		{
		}

		protected virtual void OnUpdate()
		{
		}

		protected virtual void Prepare()
		{
		}

		private IEnumerator HideInternal()
		{
			yield return AnimateHide();

			_animationCoroutine = null;

			if (!PreventDeactivationOnHide)
			{
				gameObject.SetActive(false);
			}
		}

		private void SetGraphicRaycasterEnabled(bool enabled)
		{
			if (TryGetComponent<GraphicRaycaster>(out var graphicRaycaster))
			{
				graphicRaycaster.enabled = enabled;
			}
		}

		private IEnumerator ShowInternal()
		{
			yield return AnimateShow();

			_animationCoroutine = null;
		}
	}
}
