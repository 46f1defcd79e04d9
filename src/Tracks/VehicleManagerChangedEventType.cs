/*
 * Kinds of vehicle manager change event; Added shares value 0 with Bought.
 */
namespace QuateRel.Tracks;

public enum VehicleManagerChangedEventType
{
    Bought,
    Edited,
    Removed,
    StorageChanged,
    LiveryNameChanged,
    IsEnabledChanged,
    IsLostChanged,
    RootScheduleChanged,
    Added = Bought
}
