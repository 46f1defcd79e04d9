using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// Marker beside a schedule row that lights up, pulsing, while the vehicle is carrying out
    /// that task; its tooltip tells the task's status. A station's order counts only while the
    /// vehicle is at that station's task.
    /// </summary>
    [RequireComponent(typeof(Graphic))]
    public class VehicleWindowScheduleTabCurrentTaskIndicator : MonoBehaviour
    {
        private Graphic _graphic;
        private ScheduleTask _task;

        public void Initialize(ScheduleTask task)
        {
            _task = task;
            _graphic = GetComponent<Graphic>();
            Tooltip.For(this, () => (string)_task.Status);
            Invalidate();
        }

        protected void Update()
        {
            if (_task != null)
            {
                Invalidate();
            }
        }

        private bool GetIsCurrent()
        {
            switch (_task)
            {
                case SubTask subTask:
                    return subTask.Vehicle.Schedule.CurrentTask == subTask.ParentTask && subTask.ParentTask.CurrentSubTask == subTask;
                default:
                    return _task.Vehicle.Schedule.CurrentTask == _task;
            }
        }

        private void Invalidate()
        {
            var isCurrent = GetIsCurrent();
            _graphic.enabled = isCurrent;
            if (isCurrent)
            {
                // Pulses between half and full opacity once a second, in unscaled time so it also
                // moves while the game is paused.
                var alpha = Mathf.Lerp(0.5f, 1f, (Mathf.Sin(Time.unscaledTime * Mathf.PI * 2f) + 1f) / 2f);
                _graphic.color = Company.Current.Color.WithAlpha(alpha);
            }
        }
    }
}
