/*
 * Tool lifecycle: Activate, per-update OnUpdate, and Deactivate returning a bool.
 */
namespace QuateRel.UI;

public interface ITool
{
    void Activate();

    bool OnUpdate();

    bool Deactivate(bool soft);
}
