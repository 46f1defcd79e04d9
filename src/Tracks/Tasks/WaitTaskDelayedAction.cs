/*
 * A delayed action whose length is the configurable Delay, 10 by default, and whose action does
 * nothing. It only makes the task wait until the vehicle stops and the delay has passed.
 */
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Tasks
{
    public class WaitTaskDelayedAction : VehicleTaskDelayedAction
    {
        #region Constructors

        public WaitTaskDelayedAction(Vehicle vehicle) : base(vehicle)
        {
        }

        #endregion

        #region Properties (incl. getters/setters)

        protected override float DelayDuration => Delay;

        public float Delay { get; set; } = 10f;

        #endregion

        #region Overridden methods

        /// <summary>
        /// Delay comes after the base end time, matching Write.
        /// </summary>
        public override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            Delay = reader.ReadFloat();
        }

        public override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            writer.WriteFloat(Delay);
        }

        protected override void DoDelayedAction()
        {
        }

        #endregion
    }
}
