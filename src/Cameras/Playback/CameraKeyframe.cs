/*
 * One recorded camera pose plus the duration of the transition into it. CameraTimeline turns it
 * into curve keys at cumulative times.
 */
using UnityEngine;

namespace QuateRel.Cameras.Playback
{
	public struct CameraKeyframe
	{
		public int Id;
		public float TransitionDuration;

		public CameraProperty<Vector3> Position;
		public CameraProperty<Vector3> Rotation;
		public CameraProperty<float> FieldOfView;

		/// <summary>
		/// Id and TransitionDuration are ignored here, so two keyframes with the same pose match.
		/// Because CameraProperty equality also compares Ignored, the flags must match too.
		/// </summary>
		public static bool AreSame(CameraKeyframe keyframe1, CameraKeyframe keyframe2)
		{
			return
				keyframe1.Position == keyframe2.Position
				&& keyframe1.Rotation == keyframe2.Rotation
				&& keyframe1.FieldOfView == keyframe2.FieldOfView;
		}
	}
}
