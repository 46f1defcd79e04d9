/*
 * Routes the parameterless Apply to a typed overload, passing this object's component of type T.
 */
using UnityEngine;

namespace QuateRel.Styling.Setters
{
  public abstract class ComponentSetter<T> : ComponentSetter
  {
    protected abstract void Apply(T target);

    public override void Apply() => this.Apply(this.GetComponent<T>());
  }
}
