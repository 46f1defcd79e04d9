/*
 * Abstract base for root-task property views; subclasses implement Initialize, which returns a
 * bool.
 */
using UnityEngine;
using QuateRel.Tracks.Tasks;

namespace QuateRel.Game.UI
{
    public abstract class VehicleWindowScheduleTabRootTaskPropertyView<T> : MonoBehaviour
        where T : RootTask
    {
        public abstract bool Initialize(T task, bool editMode);
    }
}
