/*
 * Holds one notification's fixed data plus a read flag. Only Unread can change after construction,
 * and Color is worked out from Priority on each access.
 */
using System;
using UnityEngine;
using QuateRel.UI;

namespace QuateRel.Notifications
{
    /// <summary>
    /// One message in the notification log. Its colour follows its priority, and Time is the game
    /// date at which it was pushed.
    /// </summary>
    public class Notification
    {
        public Notification(NotificationPriority priority, string title, string message, INotificationAction action, FontIcon? icon, DateTime time)
        {
            Priority = priority;
            Title = title;
            Message = message;
            Action = action;
            Icon = icon;
            Time = time;
            // New notifications start unread; the manager's Read overrides this with the saved
            // flag through the internal setter.
            Unread = true;
        }

        public INotificationAction Action { get; }

        public Color Color => GetColor(Priority);

        public FontIcon? Icon { get; }

        public string Message { get; }

        public NotificationPriority Priority { get; }

        public DateTime Time { get; }

        public string Title { get; }

        /// <summary>
        /// The setter is internal so NotificationManager can mark entries read and restore the
        /// saved flag.
        /// </summary>
        public bool Unread { get; internal set; }

        private static Color GetColor(NotificationPriority priority)
        {
            switch (priority)
            {
                case NotificationPriority.Critical:
                    return GameColors.ErrorColor;
                case NotificationPriority.Warning:
                    return GameColors.WarningColor;
                // Default and any priority without its own case share one fixed colour.
                default:
                    return ColorHelper.FromHexString("2f80ed");
            }
        }
    }
}
