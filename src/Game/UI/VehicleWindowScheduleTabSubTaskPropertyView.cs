/*
 * Abstract base whose Initialize takes a sub-task and the edit-mode flag and returns a bool.
 */
namespace QuateRel.Game.UI
{
  public abstract class VehicleWindowScheduleTabSubTaskPropertyView<T> : UnityEngine.MonoBehaviour where T : QuateRel.Tracks.Tasks.SubTask
  {
    public abstract bool Initialize(T task, bool editMode);
  }
}
