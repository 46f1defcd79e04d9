/*
 * Declares a single argument-free Invalidate method.
 */
namespace QuateRel.Game.UI
{
    public interface ICompanyWindowInvalidatableItem
    {
        void Invalidate();
    }
}
