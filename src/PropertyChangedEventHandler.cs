/*
 * Generic delegate that receives a sender plus a property's old and new values.
 */
namespace QuateRel
{
    public delegate void PropertyChangedEventHandler<TSender, TValue>(TSender sender, TValue oldValue, TValue newValue);
}
