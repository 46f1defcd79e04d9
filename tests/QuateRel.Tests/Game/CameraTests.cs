using System.Collections.Generic;
using System.Linq;
using QuateRel.Cameras.Playback.UI;
using QuateRel.Game.UI;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using UnityEngine;
using Xunit;

namespace QuateRel.Tests.Game
{
	[Collection("Engine")]
	public class CameraTests
	{
		private static void Press(params KeyCode[] keys)
		{
			foreach (KeyCode key in keys)
			{
				HeadlessHost.HoldKey(key);
			}
			HeadlessHost.RunFrame(1f / 60f);
		}

		private static void Hold(KeyCode key, int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				Press(key);
			}
		}

		private static Vector3 CameraPosition => CameraController.Current.Camera.transform.position;

		[Fact]
		public void ABookmarkReturnsTheCameraAndAPlayedTimelinePassesThroughEachKeyframe()
		{
			Engine.NewGame("mouse");
			// the mouse off the screen's edge, which scrolls the camera
			HeadlessHost.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f));
			Engine.RunFrames(() => GameCameraView.Current.IsTargetReached(), 600);

			// Ctrl+Shift+1 sets bookmark 1, Shift+1 goes back to it.
			Vector3 set = CameraPosition;
			Press(KeyCode.LeftControl, KeyCode.LeftShift, KeyCode.Alpha1);
			Hold(KeyCode.D, 30);
			Engine.RunFrames(() => GameCameraView.Current.IsTargetReached(), 600);
			Assert.True(Vector3.Distance(set, CameraPosition) > 5f);
			Press(KeyCode.LeftShift, KeyCode.Alpha1);
			Engine.RunFrames(() => GameCameraView.Current.IsTargetReached(), 600);
			Assert.True(Vector3.Distance(set, CameraPosition) < 0.1f, "back at " + CameraPosition + ", set at " + set);

			// The free camera (F10), its editor (Ctrl+F10), a keyframe (V) at three places.
			Press(KeyCode.F10);
			Assert.IsType<FreeCameraView>(CameraController.Current.View);
			Press(KeyCode.LeftControl, KeyCode.F10);
			CameraPlaybackWindow window = Object.FindObjectOfType<CameraPlaybackWindow>();
			var keyframes = new List<Vector3>();
			for (int i = 0; i < 3; i++)
			{
				Hold(KeyCode.W, 20);
				Press(KeyCode.V);
				keyframes.Add(CameraPosition);
			}
			Assert.Equal(3, window.Timeline.Keyframes.Count);

			// Played (Return) once round, the camera comes to each keyframe's place.
			Press(KeyCode.Return);
			Assert.True(window.IsPlaying);
			var passed = new List<Vector3>();
			for (int i = 0; i < 60 * window.Timeline.Duration; i++)
			{
				HeadlessHost.RunFrame(1f / 60f);
				passed.Add(CameraPosition);
			}
			foreach (Vector3 keyframe in keyframes)
			{
				Assert.True(passed.Min(x => Vector3.Distance(x, keyframe)) < 0.05f, "never at " + keyframe);
			}

			// Left and opened again, the window reads the timeline it saved.
			Press(KeyCode.Return);
			Press(KeyCode.F10);
			Press(KeyCode.F10);
			Press(KeyCode.LeftControl, KeyCode.F10);
			window = Object.FindObjectOfType<CameraPlaybackWindow>();
			Assert.Equal(keyframes, window.Timeline.Keyframes.Select(x => (Vector3)x.Position));
		}
	}
}
