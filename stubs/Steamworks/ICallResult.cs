// Stand-in for the Steamworks.NET API: what CallbackDispatcher needs of a CallResult<T> of any T.
namespace Steamworks
{
    internal interface ICallResult
    {
        void Deliver(object result);
    }
}
