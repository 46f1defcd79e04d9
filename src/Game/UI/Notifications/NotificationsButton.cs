/*
 * The notifications button shows the unread count, takes its colors from the top-priority
 * notification, and opens the log. Awake paints once, then follows the manager's
 * UnreadCountChanged and TopPriorityNotificationChanged events. A left click drops queued popups
 * and closes the current one without animation before opening the log. Any other click closes
 * popups with animation and marks everything read.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Notifications;
using QuateRel.UI;

namespace QuateRel.Game.UI.Notifications
{
	public class NotificationsButton : MonoBehaviour, IPointerClickHandler
	{
		public Text IconText;
		public Text CountText;
		public Panel Background;
		public Panel BackgroundHovered;

		public void Awake()
		{
			Tooltip.For(this, () => StringHelper.FormatWithHotkeyString(S.Notifications, Manager<Settings>.Current.NotificationsKey));
			OnUnreadCountChanged();
			OnTopPriorityNotificationChanged();

			Manager<NotificationManager>.Current.UnreadCountChanged += OnUnreadCountChanged;
			Manager<NotificationManager>.Current.TopPriorityNotificationChanged += OnTopPriorityNotificationChanged;
		}

		private void OnUnreadCountChanged()
		{
			int unreadCount = Manager<NotificationManager>.Current.UnreadCount;

			// At zero the count label is hidden rather than showing 0.
			if (unreadCount > 0)
			{
				CountText.text = unreadCount.ToString();
				CountText.SetActive(true);
			}
			else
			{
				CountText.SetActive(false);
			}
		}
		private void OnTopPriorityNotificationChanged()
		{
			var notification = Manager<NotificationManager>.Current.TopPriorityNotification;

			if (notification != null)
			{
				Background.color = notification.Color;
				BackgroundHovered.color = notification.Color;
				Background.BlurAmount = 0f;
				BackgroundHovered.BlurAmount = 0f;

				IconText.color = CountText.color = ColorHelper.GetContrastForegroundColor(notification.Color, 0.3f);
			}
			else
			{
				Background.color = Color.black;
				Background.BlurAmount = 0.5f;
				BackgroundHovered.color = Color.black;
				BackgroundHovered.BlurAmount = 0.35f;

				IconText.color = CountText.color = Color.white.WithAlpha(0.8f);
			}
		}
		public void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left)
			{
				Manager<NotificationPopupManager>.Current.Clear(true);
				GameUI.Current.NotificationLog.Open();
			}
			else
			{
				Manager<NotificationPopupManager>.Current.Clear(false);
				Manager<NotificationManager>.Current.MarkAllRead();
			}
		}

		public void Update()
		{
			Background.canvasRenderer.SetColor(GetCavasRendererColor());
		}

		/// <summary>
		/// While anything is unread, the renderer tint swings between white and 10% toward black.
		/// sin(time × 6) is mapped to [0, 1], giving a period of about 1.05 s.
		/// </summary>
		private static Color GetCavasRendererColor()
		{
			if (Manager<NotificationManager>.Current.UnreadCount > 0)
			{
				var tickColor = Color.Lerp(Color.white, Color.black, 0.1f);

				return Color.Lerp(Color.white, tickColor, Mathf.InverseLerp(-1f, 1f, Mathf.Sin(Time.unscaledTime * 6f)));
			}

			return Color.white;
		}
	}
}
