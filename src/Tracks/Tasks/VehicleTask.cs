/*
 * Base lifecycle for a task that runs as a coroutine on its vehicle. Start requires a task that is
 * not started: it marks it started, calls OnStart and launches Run through RunWrapper. RunWrapper
 * sets IsCompleted and calls OnCompleted when Run finishes. Stop requires a started task: it halts
 * the coroutine, calls OnStop and then clears the completed and cancelled flags. Cancel and
 * Restart are built from these two methods.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Tasks
{
    public abstract class VehicleTask
    {
        #region Constructors

        protected VehicleTask(Vehicle vehicle)
        {
            Vehicle = vehicle;
        }

        #endregion

        #region Properties (incl. getters/setters)

        public bool IsCancelled { get; private set; }

        public bool IsCompleted { get; private set; }

        public bool IsStarted { get; private set; }

        public virtual float? Progress => null;

        public virtual DisplayString Status => null;

        public Vehicle Vehicle { get; }

        public virtual string Warning => null;

        #endregion

        #region Public methods

        internal void Cancel()
        {
            ThrowIfNotStarted();

            // The flag is set before Stop, so OnStop can see IsCancelled as true. Stop clears it
            // afterwards.
            IsCancelled = true;
            Stop();
        }

        internal void Restart()
        {
            ThrowIfNotStarted();

            Stop();
            Start();
        }

        internal void Start()
        {
            ThrowIfStarted();
            // Set before OnStart and the coroutine, so they already see a started task.
            IsStarted = true;

            OnStart();
            _coroutine = Vehicle.StartCoroutine(RunWrapper());
        }

        internal void Stop()
        {
            ThrowIfNotStarted();
            if (_coroutine != null)
            {
                Vehicle.StopCoroutine(_coroutine);
            }

            _coroutine = null;
            IsStarted = false;

            OnStop();
            // Cleared after OnStop, so overrides can still read the finished run's flags.
            IsCompleted = IsCancelled = false;
        }

        internal void ThrowIfTaskFromAnotherVehicle(Vehicle vehicle)
        {
            if (Vehicle != vehicle)
            {
                throw new InvalidOperationException("Task does not belong to this vehicle.");
            }
        }

        #endregion

        #region Overridable methods

        protected internal virtual void OnAdd()
        {
        }

        protected internal virtual void OnRemove()
        {
        }

        protected internal virtual void Read(StateBinaryReader reader)
        {
        }

        protected internal virtual void Write(StateBinaryWriter writer)
        {
        }

        protected virtual void OnCompleted()
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStop()
        {
        }

        #endregion

        #region Abstract methods

        protected abstract IEnumerator Run();

        #endregion

        #region Others

        /// <summary>
        /// CallerMemberName inserts the calling method's name, giving messages such as "Can't Stop
        /// while task is not started."
        /// </summary>
        protected void ThrowIfNotStarted([CallerMemberName] string callerMemberName = null)
        {
            if (!IsStarted)
            {
                throw new InvalidOperationException("Can't " + callerMemberName + " while task is not started.");
            }
        }

        protected void ThrowIfStarted([CallerMemberName] string callerMemberName = null)
        {
            if (IsStarted)
            {
                throw new InvalidOperationException("Can't " + callerMemberName + " while task is started.");
            }
        }

        /// <summary>
        /// Completion is recorded only when Run's enumerator finishes. Stopping earlier skips these
        /// lines.
        /// </summary>
        private IEnumerator RunWrapper()
        {
            yield return Run();
            IsCompleted = true;
            OnCompleted();
        }

        #endregion

        #region Fields

        private Coroutine _coroutine;

        #endregion
    }
}
