/*
 * Declares an action that can run, and that can be read from and written to binary state.
 */
using QuateRel.Serialization;

namespace QuateRel.Notifications
{
    public interface INotificationAction
    {
        void Act();

        void Read(StateBinaryReader reader);

        void Write(StateBinaryWriter writer);
    }
}
