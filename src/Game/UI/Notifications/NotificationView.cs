/*
 * Fills the icon, title and message texts from a notification and recolors them with a contrast
 * color for the notification's background, keeping each text's own alpha. A missing icon falls
 * back to the default value.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Notifications;
using QuateRel.UI;

namespace QuateRel.Game.UI.Notifications
{
	public class NotificationView : MonoBehaviour
	{
		public Text IconText;
		public Text TitleText;
		public Text MessageText;

		public Action<PointerEventData> OnClick { get; set; }

		public void Initialize(Notification notification)
		{
			IconText.SetFontIcon(notification.Icon ?? default);
			TitleText.text = notification.Title;
			MessageText.text = notification.Message;

			SetForegroundColor(ColorHelper.GetContrastForegroundColor(notification.Color, 0.3f));
		}

		private void SetForegroundColor(Color color)
		{
			IconText.color = color.WithAlpha(IconText.color.a);
			TitleText.color = color.WithAlpha(TitleText.color.a);
			MessageText.color = color.WithAlpha(MessageText.color.a);
		}
	}
}
