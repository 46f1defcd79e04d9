/*
 * A clickable toast for one notification, shown at the top center. CreateFor builds the frame,
 * fills the NotificationView created in InitializeFrame, and stores the action and lifetime.
 * OnShow then starts a realtime timer that closes the popup after that lifetime. Showing slides it
 * from y -17 to -44 while fading in. Hiding slides it back toward -17 while fading out, unless
 * CloseImmediately skipped the animation.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using QuateRel.Audio;
using QuateRel.Notifications;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI.Notifications
{
	public class NotificationPopup : Popup
	{
		private INotificationAction _action;
		private bool _closeImmediately;
		private float _lifetime;
		private Notification _notification;

		private NotificationView _notificationView;

		public static NotificationPopup CreateFor(Notification notification, float lifetime)
		{
			var popup = UIManager.Current.CreateFrame<NotificationPopup>(Anchoring.TopCenter);
			popup.Background = new PanelColor(notification.Color, 0f);
			popup._notification = notification;
			popup._action = notification.Action;
			popup._lifetime = lifetime;
			popup.Interactable = true;
			popup.MaxWidth = 400;
			popup._notificationView.Initialize(notification);

			return popup;
		}
		public void CloseImmediately()
		{
			_closeImmediately = true;
			Close();
		}
		protected internal override IEnumerator AnimateHide()
		{
			if (_closeImmediately)
			{
				yield break;
			}

			yield return null;

			float from = RectTransform.anchoredPosition.y;
			int to = -17;

			yield return CoroutineRunner.StartRepeat(0.5f, y =>
			{
				var cubedTime = y * y * y;

				CanvasGroup.alpha = 1f - cubedTime;
				RectTransform.anchoredPosition = new Vector2(0f, Mathf.Lerp(from, to, cubedTime));
			});
		}
		protected internal override IEnumerator AnimateShow()
		{
			yield return null;

			int from = -17;
			int to = -44;

			RectTransform.anchoredPosition = new Vector2(0f, from);

			yield return CoroutineRunner.StartRepeat(0.5f, y =>
			{
				// The expression reduces to y³, so the show starts slowly and speeds up. At y =
				// 0.5, progress is 0.125: alpha is 0.125, and the position is 12.5% of the way
				// from -17 to -44, about -20.4.
				float progress = 1f - (-y * y * y + 1f);

				CanvasGroup.alpha = progress;
				RectTransform.anchoredPosition = new Vector2(0f, Mathf.Lerp(from, to, progress));
			});
		}
		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();

			_notificationView = Instantiate(R.Game.UI.Notifications.NotificationView, ContentContainer);

			var clickableDecorator = ContentContainer.gameObject.AddComponent<ClickableDecorator>();
			clickableDecorator.OnClick += OnPointerClick;
		}
		protected override Vector2 ClampPositionToScreen(Rect rect, Vector2 screenSize)
		{
			return rect.position;
		}
		protected override void OnShow()
		{
			base.OnShow();

			StartCoroutine(Die());
		}

		private IEnumerator Die()
		{
			yield return new WaitForSecondsRealtime(_lifetime);

			Close();
		}
		/// <summary>
		/// A left click on a popup with an action runs it and closes without animation; any other
		/// click only closes with animation. In both cases the notification is marked read.
		/// </summary>
		private void OnPointerClick(PointerEventData eventData)
		{
			if (_action != null && eventData.button == PointerEventData.InputButton.Left)
			{
				_action.Act();

				CloseImmediately();
			}
			else
			{
				Close();
			}

			Manager<NotificationManager>.Current.MarkRead(_notification);
		}
	}
}
