/*
 * Byte-backed priorities from Default at 0 through Critical at 2.
 */
namespace QuateRel.Notifications
{
    public enum NotificationPriority : byte
    {
        Default,
        Warning,
        Critical,
    }
}
