/*
 * Exposes one read-only flag that reports whether cancellation was requested.
 */
namespace QuateRel
{
    public interface ICancelToken
    {
        bool CancelRequested { get; }
    }
}
