/*
 * Drag handle for sub-task rows that supplies the sub-task placeholder and applies a move between
 * indexes. For a vehicle on a route, it repeats the move on the station task at the same schedule
 * index in every vehicle of that route; otherwise only the parent task changes.
 */
namespace QuateRel.Game.UI
{
  public class VehicleWindowScheduleTabSubTaskGripHandle : VehicleWindowScheduleTabGripHandle<QuateRel.Tracks.Tasks.SubTask>
  {
    protected override UnityEngine.Component InstantiatePlaceholder(UnityEngine.Transform parent)
    {
      return UnityEngine.Object.Instantiate(R.Game.UI.VehicleWindow.ScheduleTab.VehicleWindowScheduleTabSubTaskPlaceholder, parent);
    }

    protected override void MoveTaskInSchedule(QuateRel.Tracks.Tasks.SubTask task, int oldIndex, int newIndex)
    {
      if (task.Vehicle.Route != null)
      {
        int index = task.ParentTask.GetIndex();
        ImmutableList<QuateRel.Tracks.Vehicle> vehicles = task.Vehicle.Route.Vehicles;

        for (int index1 = 0; index1 < vehicles.Count; ++index1)
          ((QuateRel.Tracks.Tasks.VehicleStationTask) vehicles[index1].Schedule.GetTasks()[index]).MoveSubTask(oldIndex, newIndex);
      }
      else
      {
        task.ParentTask.MoveSubTask(oldIndex, newIndex);
      }
    }
  }
}
