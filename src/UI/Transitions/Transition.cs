/*
 * Base class for two-direction UI transitions. Each direction first stops whatever is running in a
 * shared CoroutineGroup and then starts the subclass's routine in it, so a new call replaces the
 * current one.
 */
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;

namespace QuateRel.UI.Transitions
{
  public abstract class Transition
  {
    [NotNull]
    private CoroutineGroup _asyncGroup { get; } = new CoroutineGroup();

    public Coroutine GoForward()
    {
      // IsActive changes at once, before the animation runs. It shows the requested direction, not
      // whether the animation has finished.
      IsActive = true;
      _asyncGroup.Stop();
      // Returns the started Coroutine so callers can yield on it. The group is passed to the
      // routine so the subclass can run its inner routines in the same group.
      return _asyncGroup.Run(ExecuteForwardRoutine(_asyncGroup));
    }

    public Coroutine GoBackward()
    {
      IsActive = false;
      _asyncGroup.Stop();
      return _asyncGroup.Run(ExecuteBackwardRoutine(_asyncGroup));
    }

    public bool IsActive { get; private set; }

    [NotNull]
    protected abstract IEnumerator ExecuteForwardRoutine(CoroutineGroup asyncGroup);

    [NotNull]
    protected abstract IEnumerator ExecuteBackwardRoutine(CoroutineGroup asyncGroup);
  }
}
