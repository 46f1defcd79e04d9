/*
 * Base for editor-time styling components: Apply can be run from the context menu and runs again
 * whenever the inspector validates values.
 */
using UnityEngine;
using QuateRel.Utils;

namespace QuateRel.Styling.Setters
{
  [DisallowMultipleComponent]
  [HideFromR]
  public abstract class ComponentSetter : MonoBehaviour
  {
    [ContextMenu("Apply")]
    public abstract void Apply();

    public void OnValidate() => this.Apply();
  }
}
