/*
 * Waits until its vehicle comes to rest, then waits DelayDuration of world time, then calls
 * DoDelayedAction. The end time is fixed once and saved, so a task loaded with a stored end time
 * waits only until that time. OnStop clears it, so the next run waits a full delay.
 */
using System.Collections;
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Tasks
{
    public abstract class VehicleTaskDelayedAction
    {
        #region Constructors

        public VehicleTaskDelayedAction(Vehicle vehicle)
        {
            _vehicle = vehicle;
        }

        #endregion

        #region Properties (incl. getters/setters)

        public float? Progress
        {
            get
            {
                if (!_endTime.HasValue)
                {
                    return null;
                }

                // For example, a delay of 10, an end time of 50 and a world time of 46 give 1 -
                // 4/10 = 0.6. The value is not clamped.
                return 1f - (_endTime.Value - TimeManager.Current.WorldTime) / DelayDuration;
            }
        }

        #endregion

        #region Public methods

        public void OnStop()
        {
            _endTime = null;
        }

        /// <summary>
        /// Reads a presence flag, then the end time only when the flag is set.
        /// </summary>
        public virtual void Read(StateBinaryReader reader)
        {
            var endTimeExists = reader.ReadBool();
            if (endTimeExists)
            {
                _endTime = reader.ReadFloat();
            }
        }

        public IEnumerator Run()
        {
            const float vehicleMovementThreshold = 0.001f;
            // Waits frame by frame while velocity is above 0.001.
            while (_vehicle.Velocity > vehicleMovementThreshold)
            {
                yield return null;
            }

            // Keeps an end time restored by Read instead of starting a new delay.
            _endTime ??= TimeManager.Current.WorldTime + DelayDuration;
            var localEndTime = _endTime.Value;
            var localTime = TimeManager.Current.WorldTime;

            // The remaining world-time span is waited with WaitForSeconds, which counts Unity's
            // scaled time.
            yield return new WaitForSeconds(localEndTime - localTime);
            DoDelayedAction();
        }

        public virtual void Write(StateBinaryWriter writer)
        {
            var endTimeExists = _endTime != null;
            writer.WriteBool(endTimeExists);
            if (endTimeExists)
            {
                writer.WriteFloat(_endTime.Value);
            }
        }

        #endregion

        #region Abstract methods

        protected abstract float DelayDuration { get; }

        protected abstract void DoDelayedAction();

        #endregion

        #region Fields

        private readonly Vehicle _vehicle;
        private float? _endTime;

        #endregion
    }
}
