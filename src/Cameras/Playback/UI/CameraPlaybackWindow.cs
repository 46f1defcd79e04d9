/*
 * A window that edits and plays a free-camera keyframe timeline. Keyframes are taken from the
 * camera's current pose. Each one gets a thumbnail saved by its Id, and the whole list is written
 * to timeline.json under the persistent data Playback folder after every edit. A LineRenderer
 * traces the sampled position curve. While the window is playing, OnUpdate advances the timeline
 * every frame. Keyframe items in the content list are kept in the same order as the timeline, so a
 * sibling index doubles as the keyframe index. Game autosave is turned off from Initialize until
 * OnClose.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using QuateRel.UI.Windows;
using QuateRel.Cameras.Playback.Serialization;

namespace QuateRel.Cameras.Playback.UI
{
	public class CameraPlaybackWindow : RichWindow
	{
		/// <summary>
		/// The same settings are used for both Load and Save, so saved files read back the same
		/// way.
		/// </summary>
		private JsonSerializerSettings _jsonSerializerSettings;
		/// <summary>
		/// The preview path through keyframe positions. It is hidden during playback and while
		/// screenshots are taken.
		/// </summary>
		private LineRenderer _pathRenderer;
		private CameraPlaybackWindowContent _content;
		private HotkeyPanelItem _playbackSpeedHotkey;

		public FreeCameraView CameraView { get; private set; }
		public Camera Camera { get; private set; }
		public CameraTimeline Timeline { get; private set; }
		public bool IsPlaying { get; private set; }

		/// <summary>
		/// Load fills _content and redraws _pathRenderer, so the objects created in InitializeFrame
		/// must already exist when this runs.
		/// </summary>
		public void Initialize(FreeCameraView cameraView)
		{
			CameraView = cameraView;
			Camera = cameraView.Camera;
			Timeline = new CameraTimeline(Camera);
			InvalidateHotkeysUI();

			_jsonSerializerSettings = JsonHelper.GetDefaultSettings();
			Load();

			((GameController)SceneController.Current).SuppressAutosave = true;
		}

		public void AddKeyframe()
		{
			var cameraTransform = Camera.transform;
			var position = cameraTransform.position;
			var rotation = cameraTransform.eulerAngles;

			// The Id is one more than the largest existing Id, not the count, so Ids stay unique
			// after removals. For example, Ids 1, 2 and 5 give 6. This matters because thumbnails
			// are stored by Id.
			CameraKeyframe keyframe = new CameraKeyframe
			{
				Id = Timeline.Keyframes.Count <= 0 ? 1 : Timeline.Keyframes.ToList().Max(x => x.Id) + 1,
				TransitionDuration = GetAutoTransitionDuration(position),
				Position = position,
				Rotation = rotation,
				FieldOfView = Camera.fieldOfView,
			};

			// Pressing the add key again without moving the camera adds nothing. AreSame ignores
			// Id and TransitionDuration, so only the pose is compared.
			if (Timeline.Keyframes.Count > 0)
			{
				if (CameraKeyframe.AreSame(Timeline.Keyframes[Timeline.Keyframes.Count - 1], keyframe))
					return;
			}

			Timeline.Add(keyframe);
			var screenshot = TakeScreenshot(keyframe.Id);
			_content.AddKeyframeItem(keyframe, screenshot);
			// Forcing a layout pass first lets the scroll view see the new item before scrolling
			// to the end.
			Canvas.ForceUpdateCanvases();
			_content.ScrollToEnd();
			InvalidatePathRenderer();
			Save();
		}

		public void MoveKeyframe(int index, CameraKeyframe keyframe)
		{
			// This replaces the keyframe at the index. It does not reorder the list.
			Timeline.Move(index, keyframe);
			Save();
		}

		public void RemoveKeyframe(int index)
		{
			RemoveKeyframeInternal(index);
			InvalidatePathRenderer();
			Save();
		}

		public void GoToKeyframe(int index)
		{
			// Jumping is blocked during playback because the timeline drives the camera every
			// frame.
			if (IsPlaying)
				return;

			var keyframe = Timeline.Keyframes[index];
			CameraView.SetPositionAndRotation(keyframe.Position, keyframe.Rotation);
		}

		/// <summary>
		/// The timeline entry and its thumbnail file are removed together. File.Delete does not
		/// throw when the file is absent.
		/// </summary>
		private void RemoveKeyframeInternal(int index)
		{
			var keyframe = Timeline.Keyframes[index];
			Timeline.Remove(index);
			File.Delete(GetScreenshotPath(keyframe.Id));
		}

		private Texture2D TakeScreenshot(int id)
		{
			// The path line is switched off around the capture so it does not appear in the
			// thumbnail.
			_pathRenderer.SetActive(false);
			var screenshot = Helper.TakeScreenshot(60, 40);
			_pathRenderer.SetActive(true);
			WriteKeyframeScreenshot(id, screenshot);
			return screenshot;
		}

		private void WriteKeyframeScreenshot(int id, Texture2D screenshot)
		{
			var path = GetScreenshotPath(id);
			var directoryPath = Path.GetDirectoryName(path);
			if (!Directory.Exists(directoryPath))
				Directory.CreateDirectory(directoryPath);
			File.WriteAllBytes(path, screenshot.EncodeToPNG());
		}

		/// <summary>
		/// Returns null when no thumbnail file exists. LoadImage resizes the 1x1 placeholder
		/// texture to the stored image.
		/// </summary>
		public Texture2D ReadKeyframeScreenshot(int id)
		{
			var path = GetScreenshotPath(id);
			if (File.Exists(path))
			{
				var texture = new Texture2D(1, 1);
				texture.LoadImage(File.ReadAllBytes(path));
				texture.wrapMode = TextureWrapMode.Clamp;
				return texture;
			}
			return null;
		}

		/// <summary>
		/// Starting needs at least one keyframe. Both starting and stopping set the position to 0,
		/// and that Seek moves the camera to the timeline's start pose.
		/// </summary>
		public void TogglePlayback()
		{
			if (!IsPlaying)
			{
				if (Timeline.Keyframes.Count > 0)
				{
					IsPlaying = true;
					_pathRenderer.SetActive(false);
					Timeline.PlaybackPosition = 0;
					InvalidateHotkeysUI();
				}
			}
			else
			{
				_pathRenderer.SetActive(true);
				IsPlaying = false;
				Timeline.PlaybackPosition = 0;
				InvalidateHotkeysUI();
			}
		}

		/// <summary>
		/// ClearKeyframes is passed as the confirm callback. Playback is stopped right away,
		/// whether or not the clear is confirmed.
		/// </summary>
		public void ClearWithConfirmation()
		{
			Dialog.ShowConfirmation(ClearKeyframes);
			if (IsPlaying)
				TogglePlayback();
		}

		private void ClearKeyframes()
		{
			// Removing from the end keeps the indices still to be visited valid.
			for (int i = Timeline.Keyframes.Count - 1; i >= 0; i--)
				RemoveKeyframeInternal(i);

			_content.Clear();
			InvalidatePathRenderer();
			Save();
		}

		private static string GetScreenshotPath(int id)
		{
			return GetFullSavePath($"thumbs/{id}.png");
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();

			// The toggle key is checked every frame. The add-keyframe key only works while not
			// playing.
			UpdatePlaybackControls();

			if (IsPlaying)
			{
				UpdatePlayback();
			}
			else if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.CameraPlaybackAddKeyframeKey))
			{
				AddKeyframe();
			}
		}

		/// <summary>
		/// Distance divided by 20, with a minimum of 0.5 s. For example, 30 units away gives 1.5 s,
		/// and 4 units gives 0.2, raised to 0.5. The first keyframe gets 0.
		/// </summary>
		private float GetAutoTransitionDuration(Vector3 position)
		{
			var keyframes = Timeline.Keyframes;

			if (keyframes.Count == 0)
				return 0;

			return Mathf.Max(0.5f, Vector3.Distance(position, keyframes[keyframes.Count - 1].Position) / 20);
		}

		/// <summary>
		/// Each press changes Scale by 0.2 with no bounds. Scale can reach 0, which freezes
		/// playback, or go negative, which plays backwards.
		/// </summary>
		private void UpdatePlayback()
		{
			if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.CameraPlaybackSlowDownKey))
			{
				Timeline.Scale -= 0.2f;
				InvalidatePlaybackSpeedHotkeyText();
			}
			if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.CameraPlaybackResetSpeedKey))
			{
				Timeline.Scale = 1;
				InvalidatePlaybackSpeedHotkeyText();
			}
			if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.CameraPlaybackSpeedUpKey))
			{
				Timeline.Scale += 0.2f;
				InvalidatePlaybackSpeedHotkeyText();
			}

			Timeline.NextFrame();
		}

		private void InvalidatePlaybackSpeedHotkeyText()
		{
			// _playbackSpeedHotkey is only set when the panel is built in the playing state, so it
			// is null before the first playback.
			if (_playbackSpeedHotkey != null)
				_playbackSpeedHotkey.SetCaption($"{S.FreeCameraPlaybackSpeedHotkey}: {Timeline.Scale.ToShortestString(2)}x");
		}

		public void InvalidateHotkeysUI()
		{
			// The whole panel is rebuilt, and the speed entry appears only while playing.
			LazyManager<HotkeyPanel>.Current.Clear();

			if (IsPlaying)
			{
				LazyManager<HotkeyPanel>.Current.Add(S.ToggleUIHotkey)
					.AddKey(Manager<Settings>.Current.ToggleUIKey);

				_playbackSpeedHotkey = LazyManager<HotkeyPanel>.Current.Add(S.FreeCameraPlaybackSpeedHotkey)
					.AddKey(Manager<Settings>.Current.CameraPlaybackSlowDownKey)
					.AddKey(Manager<Settings>.Current.CameraPlaybackResetSpeedKey)
					.AddKey(Manager<Settings>.Current.CameraPlaybackSpeedUpKey);

				LazyManager<HotkeyPanel>.Current.Add(S.FreeCameraTogglePlaybackHotkey)
					.AddKey(Manager<Settings>.Current.CameraPlaybackToggleKey);
			}
			else
			{
				LazyManager<HotkeyPanel>.Current.Add(S.ToggleUIHotkey)
					.AddKey(Manager<Settings>.Current.ToggleUIKey);
				
				LazyManager<HotkeyPanel>.Current.Add(S.FreeCameraAddKeyframe)
					.AddKey(Manager<Settings>.Current.CameraPlaybackAddKeyframeKey);
				
				LazyManager<HotkeyPanel>.Current.Add(S.FreeCameraTogglePlaybackHotkey)
					.AddKey(Manager<Settings>.Current.CameraPlaybackToggleKey);
			}

			InvalidatePlaybackSpeedHotkeyText();
		}

		private void UpdatePlaybackControls()
		{
			if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.CameraPlaybackToggleKey))
				TogglePlayback();
		}

		private void InvalidatePathRenderer()
		{
			// At least two keyframes are needed for a line.
			if (Timeline.Keyframes.Count < 2)
			{
				_pathRenderer.positionCount = 0;
				return;
			}

			const int pathSmoothness = 100;

			// Samples 100 evenly spaced times from 0 up to, but not including, Duration. For
			// example, Duration 5 gives a step of 0.05 and a last sample at 4.95.
			_pathRenderer.positionCount = pathSmoothness;
			for (int i = 0; i < pathSmoothness; i++)
				_pathRenderer.SetPosition(i, Timeline.EvaluatePosition(Timeline.Duration / pathSmoothness * i));
		}

		private void Load()
		{
			var path = GetFullSavePath("timeline.json");

			// A missing file leaves the timeline empty.
			if (!File.Exists(path))
				return;

			var json = File.ReadAllText(path);
			var timelineSurrogate = JsonConvert.DeserializeObject<TimelineSurrogate>(json, _jsonSerializerSettings);

			foreach (var keyframe in timelineSurrogate.Keyframes)
				Timeline.Add(keyframe);

			// Items are built from the timeline after all keys are added, and each thumbnail is
			// read back by keyframe Id.
			_content.FillKeyframeItems();
			InvalidatePathRenderer();
		}

		public void Save()
		{
			// The full list is written on every call, overwriting the previous file.
			var surrogate = new TimelineSurrogate { Keyframes = Timeline.Keyframes.ToList() };
			var json = JsonConvert.SerializeObject(surrogate, _jsonSerializerSettings);
			File.WriteAllText(GetFullSavePath("timeline.json"), json);
		}

		public static string GetFullSavePath(string filename)
		{
			// The Playback folder is created on demand on every call. Thumbnails go in a thumbs
			// subfolder, which WriteKeyframeScreenshot creates.
			var directoryPath = Path.Combine(Application.persistentDataPath, $"Playback").Replace('\\', '/');
			if (!Directory.Exists(directoryPath))
				Directory.CreateDirectory(directoryPath);
			return Path.Combine(directoryPath, filename);
		}

		protected internal override bool ShouldUpdateWhenHidden => true;

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();

			Title = S.FreeCameraEditor;
			Width = 408;

			_content = Instantiate(R.Game.UI.Playback.CameraPlaybackWindowContent, ContentContainer);
			_content.Initialize(this);

			// The path renderer is instantiated on its own rather than under the window, so
			// OnClose destroys it explicitly.
			_pathRenderer = Instantiate(R.Game.UI.Playback.CameraPlaybackPathRenderer);
		}

		protected internal override void OnClose()
		{
			base.OnClose();
			_pathRenderer.DestroyGameObject();

			((GameController)SceneController.Current).SuppressAutosave = false;
		}
	}
}
