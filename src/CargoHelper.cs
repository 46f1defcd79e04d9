/*
 * Answers routing questions from a vehicle's schedule. CanTransferTo asks whether any stop at a
 * station unloads, optionally into one unit. IsLastBoardingStation asks whether, going forward
 * from the current task, the target station comes before the source station appears again. Both
 * look only at station tasks.
 */
using UnityEngine;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;

namespace QuateRel
{
  public static class CargoHelper
  {
    public static bool CanTransferTo(Vehicle vehicle, VehicleStation destination, VehicleUnit vehicleUnit = null)
    {
      var tasks = vehicle.Schedule.GetTasks();
      for (var i = 0; i < tasks.Count; i++)
      {
        if (tasks[i] is VehicleStationTask vehicleStationTask && vehicleStationTask.Destination.Location.VehicleStation == destination)
        {
          var subTasks = vehicleStationTask.GetSubTasks();
          for (var j = 0; j < subTasks.Count; j++)
          {
            if (subTasks[j] is UnloadTask unloadTask)
            {
              var targetUnits = unloadTask.GetTargetUnits();
              if (targetUnits.Count > 0)
              {
                // With no unit given, any unload task that has target units counts.
                if (vehicleUnit == null || targetUnits.Contains(vehicleUnit))
                {
                  return true;
                }
              }
            }
          }
        }
      }
      return false;
    }

    public static bool IsLastBoardingStation(Vehicle vehicle, VehicleStation sourceStation, VehicleStation targetStation)
    {
      var schedule = vehicle.Schedule;
      var schedulerTaskIndex = schedule.TaskIndex;
      // A negative index means there is no current task to walk forward from.
      if (schedulerTaskIndex < 0)
      {
        return false;
      }
      var isInversed = schedule.TraverseOrderInversed;
      var tasks = schedule.GetTasks();
      // Back-and-forth visits the end tasks once per cycle, so 4 tasks give 6 steps. Max keeps 1
      // task at 1 step. The loop checks the next tasksCount - 1 tasks after the current one.
      var tasksCount = schedule.TraverseOrder == VehicleScheduleTraverseOrder.BackAndForth ? Mathf.Max(tasks.Count * 2 - 2, tasks.Count) : tasks.Count;
      for (var i = 0; i < tasksCount - 1; i++)
      {
        // isInversed is passed by ref so that direction changes carry over between steps.
        schedulerTaskIndex = schedule.GetNextTaskIndex(schedulerTaskIndex, ref isInversed);
        if (tasks[schedulerTaskIndex] is VehicleStationTask vehicleStationTask)
        {
          var vehicleStation = vehicleStationTask.Destination.Location.VehicleStation;
          if (vehicleStation == sourceStation)
          {
            return false;
          }
          if (vehicleStation == targetStation)
          {
            return true;
          }
        }
      }
      return false;
    }
  }
}
