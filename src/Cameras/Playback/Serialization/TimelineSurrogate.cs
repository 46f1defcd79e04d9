/*
 * The shape of timeline.json: the keyframe list, read and written with Json.NET.
 */
using System.Collections.Generic;

namespace QuateRel.Cameras.Playback.Serialization
{
	public class TimelineSurrogate
	{
		public List<CameraKeyframe> Keyframes { get; set; }
	}
}
