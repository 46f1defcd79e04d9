/*
 * Holds the game's notifications in a list and derives UnreadCount and TopPriorityNotification
 * from it. Every change, whether a push, a read mark or a load, ends in Invalidate, which recounts
 * and raises the count and top events only for values that changed. Push raises NotificationPushed
 * after that. Write and Read store the list, saving each action by its type name followed by its
 * own data.
 */
using System;
using System.Collections.Generic;
using QuateRel.Serialization;
using QuateRel.UI;

namespace QuateRel.Notifications
{
    /// <summary>
    /// Keeps the notification log of the running game, newest last, and tracks which entries are
    /// still unread. The log is capped so old saves do not grow without end.
    /// </summary>
    public class NotificationManager : Manager<NotificationManager>, IStateSerializable
    {
        /// <summary>
        /// With 100 stored, pushing the 101st drops the oldest, at index 0.
        /// </summary>
        private const int MaxCount = 100;

        /// <summary>
        /// Ordered by push time with the oldest at index 0; both the cap and the tie rule in
        /// Invalidate depend on this order.
        /// </summary>
        private readonly List<Notification> _notifications = new List<Notification>();

        public event Action<Notification> NotificationPushed;

        public event Action TopPriorityNotificationChanged;

        public event Action UnreadCountChanged;

        /// <summary>
        /// The most urgent unread notification, the newest one among equals; null when all are
        /// read.
        /// </summary>
        public Notification TopPriorityNotification { get; private set; }

        public int UnreadCount { get; private set; }

        public ImmutableList<Notification> GetAll()
        {
            return _notifications.ToImmutableList();
        }

        public void MarkAllRead()
        {
            foreach (var notification in _notifications)
            {
                notification.Unread = false;
            }

            Invalidate();
        }

        public void MarkRead(Notification notification)
        {
            // A null or already-read notification returns at once, with no recount and no events.
            if (notification == null || !notification.Unread)
            {
                return;
            }

            notification.Unread = false;
            Invalidate();
        }

        public Notification Push(string title, string message, INotificationAction action, FontIcon? icon)
        {
            return Push(NotificationPriority.Default, title, message, action, icon);
        }

        public Notification Push(NotificationPriority priority, string title, string message, INotificationAction action, FontIcon? icon)
        {
            // Time is the game date from TimeManager at the moment of the push.
            var notification = new Notification(priority, title, message, action, icon, LazyManager<TimeManager>.Current.DateTime);
            // Add runs first, so handlers of NotificationPushed already see the new UnreadCount
            // and top entry.
            Add(notification);
            NotificationPushed?.Invoke(notification);
            return notification;
        }

        public Notification PushCritical(string title, string message, INotificationAction action, FontIcon? icon)
        {
            return Push(NotificationPriority.Critical, title, message, action, icon);
        }

        public Notification PushWarning(string title, string message, INotificationAction action, FontIcon? icon)
        {
            return Push(NotificationPriority.Warning, title, message, action, icon);
        }

        /// <summary>
        /// Layout: count, then per notification priority, title, message, unread flag, date ticks,
        /// icon presence and icon, and the action's type name (empty for none) followed by its own
        /// data.
        /// </summary>
        public void Read(StateBinaryReader reader)
        {
            // Cleared first so that loading replaces the log instead of appending to it.
            _notifications.Clear();
            var count = reader.ReadInt();
            for (var i = 0; i < count; i++)
            {
                var priority = (NotificationPriority)reader.ReadByte();
                var title = reader.ReadString();
                var message = reader.ReadString();
                var unread = reader.ReadBool();
                // Stored as ticks, so the date comes back exact, marked as UTC.
                var time = new DateTime(reader.ReadLong(), DateTimeKind.Utc);
                FontIcon? icon = null;
                if (reader.ReadBool())
                {
                    icon = reader.ReadFontIcon();
                }

                INotificationAction action = null;
                var actionTypeName = reader.ReadString();
                if (!string.IsNullOrEmpty(actionTypeName))
                {
                    // Passing true makes an unknown type name throw rather than return null. The
                    // type needs a parameterless constructor for CreateInstance.
                    var actionType = Type.GetType(actionTypeName, true);
                    action = (INotificationAction)Activator.CreateInstance(actionType);
                    // The action reads its data straight after its type name, so its Read must
                    // consume exactly what its Write wrote, or every later entry is read from the
                    // wrong place.
                    action.Read(reader);
                }

                // The initializer sets Unread after the constructor has set it to true.
                _notifications.Add(new Notification(priority, title, message, action, icon, time) { Unread = unread });
            }

            // One Invalidate after the whole list is loaded brings the count and the top entry in
            // line with it.
            Invalidate();
        }

        public void Write(StateBinaryWriter writer)
        {
            writer.WriteInt(_notifications.Count);
            foreach (var notification in _notifications)
            {
                writer.WriteByte((byte)notification.Priority);
                // A null title or message is written as empty, so after a load it comes back as an
                // empty string.
                writer.WriteString(notification.Title ?? string.Empty);
                writer.WriteString(notification.Message ?? string.Empty);
                writer.WriteBool(notification.Unread);
                writer.WriteLong(notification.Time.Ticks);
                writer.WriteBool(notification.Icon.HasValue);
                if (notification.Icon.HasValue)
                {
                    writer.WriteFontIcon(notification.Icon.Value);
                }

                // An empty string stands for no action, which tells Read to skip the action data.
                writer.WriteString(notification.Action == null ? string.Empty : notification.Action.GetType().AssemblyQualifiedName);
                notification.Action?.Write(writer);
            }
        }

        private void Add(Notification notification)
        {
            _notifications.Add(notification);
            while (_notifications.Count > MaxCount)
            {
                _notifications.RemoveAt(0);
            }

            Invalidate();
        }

        /// <summary>
        /// Recounts the unread entries and picks the top one, raising the events only on change.
        /// </summary>
        private void Invalidate()
        {
            var unreadCount = 0;
            Notification top = null;
            foreach (var notification in _notifications)
            {
                if (!notification.Unread)
                {
                    continue;
                }

                unreadCount++;
                // The >= lets a later entry of equal priority replace an earlier one, so the
                // newest wins ties, and a higher enum value counts as more urgent. Example: unread
                // Warning A, Critical B and Critical C give C.
                if (top == null || notification.Priority >= top.Priority)
                {
                    top = notification;
                }
            }

            if (unreadCount != UnreadCount)
            {
                UnreadCount = unreadCount;
                UnreadCountChanged?.Invoke();
            }

            // Compared by reference; when everything is read, top becomes null and the event is
            // raised once.
            if (top != TopPriorityNotification)
            {
                TopPriorityNotification = top;
                TopPriorityNotificationChanged?.Invoke();
            }
        }
    }
}
