/*
 * Generic get and set pair for a state value of type T.
 */
namespace QuateRel.Buildings
{
    public interface IStateProvider<T>
    {
        T GetState();

        void SetState(T state);
    }
}
