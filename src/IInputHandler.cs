/*
 * Declares a bool-returning handler for one hotkey value.
 */
namespace QuateRel
{
    public interface IInputHandler
    {
        bool HandleInput(HotkeyValue hotkeyValue);
    }
}
