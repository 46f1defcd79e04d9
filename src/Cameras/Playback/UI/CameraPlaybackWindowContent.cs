/*
 * The window's content view. It wires the header and footer buttons to the CameraPlaybackWindow
 * and shows one item per keyframe inside the scroll view. Every frame it reads the window's
 * IsPlaying flag to disable the add button during playback and to swap the play button's icon
 * glyph.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Cameras.Playback.UI
{
	public class CameraPlaybackWindowContent : MonoBehaviour
	{
		private ScrollRect _scrollView;
		private Text _playButtonText;
		private Button _addKeyframeButton;
		private Text _addKeyframeButtonText;
		private CameraPlaybackWindow _window;
		private bool _isPlaying;

		public void Initialize(CameraPlaybackWindow window)
		{
			_window = window;
			// These child paths must exist in the content prefab.
			_scrollView = transform.Find<ScrollRect>("ScrollView");

			var playButton = transform.Find<Button>("Header/PlayButton");
			playButton.onClick.AddListener(window.TogglePlayback);
			_playButtonText = playButton.transform.Find<Text>("Icon");

			var clearButton = transform.Find<Button>("Header/ClearButton");
			clearButton.onClick.AddListener(window.ClearWithConfirmation);

			_addKeyframeButton = transform.Find<Button>("Footer");
			_addKeyframeButton.onClick.AddListener(window.AddKeyframe);
			_addKeyframeButtonText = _addKeyframeButton.transform.Find<Text>("Text");
			transform.Find<Text>("Footer/Text").text = S.FreeCameraAddKeyframe;
		}

		public void FillKeyframeItems()
		{
			var keyframes = _window.Timeline.Keyframes;
			for (int i = 0; i < keyframes.Count; i++)
			{
				var keyframe = keyframes[i];
				AddKeyframeItem(keyframe, _window.ReadKeyframeScreenshot(keyframe.Id));
			}
		}

		public void AddKeyframeItem(CameraKeyframe keyframe, Texture2D screenshot)
		{
			// Items are appended in timeline order, which keeps each item's sibling index equal to
			// its keyframe index.
			var item = Instantiate(R.Game.UI.Playback.CameraPlaybackWindowKeyframeItem, _scrollView.content);
			item.Initialize(_window, keyframe, screenshot);
		}

		public void ScrollToEnd()
		{
			_scrollView.ScrollToEnd();
		}

		public void Clear()
		{
			_scrollView.content.Clear();
		}

		private void Update()
		{
			_addKeyframeButton.interactable = !_window.IsPlaying;

			// The label is faded by hand to 0.3 alpha while the button is disabled.
			_addKeyframeButtonText.canvasRenderer.SetAlpha(_addKeyframeButton.interactable ? 1f : 0.3f);

			// The icon text is rewritten only when the playing state changes, not every frame.
			if (_isPlaying != _window.IsPlaying)
			{
				_isPlaying = _window.IsPlaying;
				_playButtonText.text = _isPlaying ? "\uF04D" : "\uF04B";
			}
		}
	}
}
