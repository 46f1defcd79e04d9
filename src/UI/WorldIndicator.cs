using UnityEngine;
using QuateRel.Game.UI;

namespace QuateRel.UI
{
	/// <summary>
	/// Indicator pinned to a point of the world. Each late update it follows its world point on
	/// screen, grows in and out as IsVisible changes, fades with the camera's distance and
	/// refreshes its content when marked dirty, at most once per InvalidateContentInterval.
	/// </summary>
	public abstract class WorldIndicator : Indicator
	{
		/// <summary>
		/// Beyond RangeFadeStart world units from the camera the indicator fades, and past
		/// RangeFadeEnd it is gone.
		/// </summary>
		private const float RangeFadeStart = 250f;
		private const float RangeFadeEnd = 300f;

		/// <summary>
		/// A flash lasts FlashDuration seconds and pulses FlashPulses times.
		/// </summary>
		private const float FlashDuration = 1.5f;
		private const int FlashPulses = 3;

		private CanvasGroup _canvasGroup;
		private bool _canvasGroupSearched;
		private bool _contentDirty = true;
		private float _depth;
		private float _flashEndTime = float.MinValue;
		private float _nextInvalidateContentTime;
		private float _range = 1f;
		private float _visibility;
		private bool _visibilityTarget;

		public override float Depth => _depth;

		public override bool IsActive => gameObject.activeSelf;

		public abstract bool IsVisible { get; }

		/// <summary>
		/// The world point in UI units, as UIManager.WorldToScreenPoint gives it; z is the depth in
		/// front of the camera.
		/// </summary>
		public Vector3 ScreenPosition { get; private set; }

		/// <summary>
		/// Minimum time in seconds between two content refreshes; 0 refreshes on the next late
		/// update after MarkContentDirty.
		/// </summary>
		protected float InvalidateContentInterval { get; set; }

		/// <summary>
		/// True while growing in or shrinking out.
		/// </summary>
		protected bool IsAnimating => _visibilityTarget ? _visibility < 1f : _visibility > 0f;

		protected virtual AnimationDuration IsVisibleAnimationDuration => new AnimationDuration(0f);

		/// <summary>
		/// Rounds the screen position to whole pixels so text stays sharp; moving markers turn it
		/// off for smooth motion.
		/// </summary>
		protected virtual bool RoundPosition => true;

		/// <summary>
		/// Makes an on-map badge label on the BadgeLabel prefab and registers it on the labels
		/// layer. The caller fills in its badges.
		/// </summary>
		public static T Create<T>() where T : LabelIndicator
		{
			var badgeLabel = Object.Instantiate(R.Game.UI.BadgeLabel);
			var indicator = badgeLabel.gameObject.AddComponent<T>();
			indicator.name = typeof(T).Name;
			Manager<IndicatorManager>.Current.AddIndicator(indicator, Manager<IndicatorHelper>.Current.LabelsLayer);
			return indicator;
		}

		/// <summary>
		/// Draws the eye to the marker, for example after the camera jumped to its place: it
		/// shows even where it would be hidden and pulses for a moment.
		/// </summary>
		public void Flash()
		{
			_flashEndTime = Time.unscaledTime + FlashDuration;
		}

		/// <summary>
		/// Asks for a content refresh; several calls before the refresh cost one InvalidateContent.
		/// </summary>
		public void MarkContentDirty()
		{
			_contentDirty = true;
		}

		/// <summary>
		/// t runs from 0 (hidden) to 1 (shown); by default the marker grows from its pivot.
		/// </summary>
		protected virtual void ApplyIsVisibleAnimation(float t)
		{
			transform.localScale = Vector3.one * t;
		}

		/// <summary>
		/// t is 1 near the camera and drops to 0 far away; by default it is the alpha of the
		/// marker's CanvasGroup, when it has one.
		/// </summary>
		protected virtual void ApplyRangeAnimation(float t)
		{
			if (!_canvasGroupSearched)
			{
				_canvasGroup = GetComponent<CanvasGroup>();
				_canvasGroupSearched = true;
			}
			if (_canvasGroup != null)
			{
				_canvasGroup.alpha = t;
			}
		}

		protected virtual Vector2 GetScreenOffset()
		{
			return Vector2.zero;
		}

		protected abstract Vector3 GetWorldPosition();

		/// <summary>
		/// Redraws the marker's content; called on a late update after MarkContentDirty while the
		/// marker is shown. The base marker has no content, so it only clears the dirty flag.
		/// </summary>
		protected virtual void InvalidateContent()
		{
			_contentDirty = false;
		}

		/// <summary>
		/// Called when the marker is shown or hidden; the base turns its game object on or off.
		/// </summary>
		protected virtual void OnSetActive(bool active)
		{
			gameObject.SetActive(active);
		}

		internal override void OnLateUpdate()
		{
			base.OnLateUpdate();

			var worldPosition = GetWorldPosition();
			var screenPosition = UIManager.Current.WorldToScreenPoint(worldPosition);
			ScreenPosition = screenPosition;
			// A point behind the camera would be mirrored onto the screen, so it is never shown.
			var inFront = screenPosition.z > 0f;
			var flashing = Time.unscaledTime < _flashEndTime;
			// IsVisible is read even while flashing, since some markers renew hover state in it.
			_visibilityTarget = inFront && (IsVisible || flashing);

			AnimateVisibility();

			var active = _visibility > 0f;
			if (active != gameObject.activeSelf)
			{
				OnSetActive(active);
			}
			if (!active)
			{
				return;
			}

			_depth = screenPosition.z;
			Vector2 position = (Vector2)screenPosition + GetScreenOffset();
			if (RoundPosition)
			{
				// Rounded in screen pixels, not UI units, so a scaled UI still lands on whole
				// pixels.
				var scale = UIManager.Current.Scale;
				position = new Vector2(Mathf.Round(position.x * scale) / scale, Mathf.Round(position.y * scale) / scale);
			}
			RectTransform.anchoredPosition = position;

			ApplyIsVisibleAnimation(_visibility);
			if (flashing)
			{
				// Grows by up to a third and back, FlashPulses times over the flash.
				var t = 1f - (_flashEndTime - Time.unscaledTime) / FlashDuration;
				transform.localScale *= 1f + Mathf.Abs(Mathf.Sin(t * FlashPulses * Mathf.PI)) / 3f;
			}

			var distance = Vector3.Distance(CameraController.Current.Camera.transform.position, worldPosition);
			var range = 1f - Mathf.InverseLerp(RangeFadeStart, RangeFadeEnd, distance);
			if (range != _range)
			{
				_range = range;
				ApplyRangeAnimation(range);
			}

			if (_contentDirty && Time.unscaledTime >= _nextInvalidateContentTime)
			{
				_contentDirty = false;
				_nextInvalidateContentTime = Time.unscaledTime + InvalidateContentInterval;
				InvalidateContent();
			}
		}

		/// <summary>
		/// Moves the visibility towards its target at the show or hide speed, in unscaled time so
		/// markers animate while the game is paused. A zero duration jumps at once.
		/// </summary>
		private void AnimateVisibility()
		{
			var duration = IsVisibleAnimationDuration;
			if (_visibilityTarget)
			{
				_visibility = duration.Show > 0f ? Mathf.Min(1f, _visibility + Time.unscaledDeltaTime / duration.Show) : 1f;
			}
			else
			{
				_visibility = duration.Hide > 0f ? Mathf.Max(0f, _visibility - Time.unscaledDeltaTime / duration.Hide) : 0f;
			}
		}
	}
}
