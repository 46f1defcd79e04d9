/*
 * A station subtask that only waits. It forwards Run, progress, save and load, and stop to a
 * WaitTaskDelayedAction and exposes that action's Delay. Changing Delay while running restarts the
 * task, and through OnStop the action's end time is cleared, so the new delay counts from the
 * start.
 */
using System;
using System.Collections;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Tasks
{
    public class WaitTask : SubTask
    {
        #region Constructors

        public WaitTask(VehicleStationTask parentTask)
            : base(parentTask)
        {
            _action = new WaitTaskDelayedAction(Vehicle);
        }

        #endregion

        #region Properties (incl. getters/setters)

        public float Delay
        {
            get => _action.Delay;
            set
            {
                // Only a real change restarts a running task.
                if (_action.Delay != value)
                {
                    _action.Delay = value;
                    if (IsStarted)
                    {
                        Restart();
                    }
                }
            }
        }

        public override float? Progress => _action.Progress;

        public override DisplayString Status => S.TaskWaitStatus;

        #endregion

        #region Overridden methods

        internal override int GetVersion()
        {
            // The version depends only on Delay.
            return HashCode.Combine(Delay);
        }

        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            _action.Read(reader);
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            _action.Write(writer);
        }

        protected override void CopyFrom(SubTask original)
        {
            base.CopyFrom(original);

            var task = (WaitTask)original;
            // A clone is not started, so setting Delay here causes no restart.
            Delay = task.Delay;
        }

        protected override void OnStop()
        {
            base.OnStop();
            _action.OnStop();
        }

        protected override IEnumerator Run()
        {
            yield return _action.Run();
        }

        #endregion

        #region Fields

        private readonly WaitTaskDelayedAction _action;

        #endregion
    }
}
