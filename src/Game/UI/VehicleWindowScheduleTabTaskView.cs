/*
 * Base for schedule-tab task rows: each row exposes its owning schedule tab and its task, plus a
 * settable Dragging flag.
 */
using UnityEngine;
using QuateRel.Tracks.Tasks;

namespace QuateRel.Game.UI
{
    public abstract class VehicleWindowScheduleTabTaskView<T> : MonoBehaviour where T : ScheduleTask
    {
        public abstract VehicleWindowScheduleTab ScheduleTab { get; }

        public abstract T Task { get; }

        public bool Dragging { get; set; }
    }
}
