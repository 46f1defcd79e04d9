/*
 * Style that applies itself to a target of type T.
 */
namespace QuateRel.UI;

public interface IUIStyle<T>
{
    void Apply(T target);
}
