/*
 * One row of the notification log. It colors its background with the notification's color, places
 * a NotificationView at sibling index 2, and shows the upper-cased date in a faded contrast color.
 * Clicking runs the notification's action, if any, and closes the log.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Localization;
using QuateRel.Notifications;
using QuateRel.UI;

namespace QuateRel.Game.UI.Notifications
{
	public class NotificationLogItem : MonoBehaviour
	{
		public Graphic BackgroundGraphic;
		public Text TimeText;

		private Notification _notification;

		public void Initialize(Notification notification)
		{
			BackgroundGraphic.color = notification.Color;

			var notificationView = Instantiate(R.Game.UI.Notifications.NotificationView, transform);
			notificationView.transform.SetAsSibling(2);
			notificationView.Initialize(notification);

			TimeText.color = ColorHelper.GetContrastForegroundColor(notification.Color, 0.3f).WithAlpha(0.5f);
			TimeText.text = LazyManager<LocaleManager>.Current.Locale.FormatDate(notification.Time).ToUpper();

			_notification = notification;
		}
		public void OnClick()
		{
			_notification.Action?.Act();

			GameUI.Current.NotificationLog.Close();
		}
	}
}
