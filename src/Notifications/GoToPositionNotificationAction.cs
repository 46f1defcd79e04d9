/*
 * Holds a world position that Act sends, with 70, to the camera helper's go-to attempt, and that
 * Read and Write carry through binary state as one Vector3.
 */
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel.Notifications
{
	public class GoToPositionNotificationAction : INotificationAction
	{
		private Vector3 _position;

		public GoToPositionNotificationAction(Vector3 position)
		{
			_position = position;
		}

		/// <summary>
		/// Leaves the position at Vector3 zero until Read assigns it.
		/// </summary>
		public GoToPositionNotificationAction()
		{
		}

		public virtual void Act()
		{
			GameCameraViewHelper.TryGoTo(_position, 70f);
		}

		public virtual void Read(StateBinaryReader reader)
		{
			_position = reader.ReadVector3();
		}

		public virtual void Write(StateBinaryWriter writer)
		{
			writer.WriteVector3(_position);
		}
	}
}
