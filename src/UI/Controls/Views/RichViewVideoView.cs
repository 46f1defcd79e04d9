/*
 * Shows a video inside a UI layout and reports a height that fits the video's shape. Setup waits
 * until Awake has run and Initialize has passed a video; whichever comes last starts it. Setup
 * points the VideoPlayer at the file and prepares it. On success it sizes a render texture to the
 * video, plays into it, rebuilds the layout and fades the panel in. On error it shows a
 * placeholder and fades to a muted color.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace QuateRel.UI.Controls.Views;

public class RichViewVideoView : MonoBehaviour, ILayoutElement {
	/// <summary>
	/// Together with _video, this flag lets the two entry points run setup only after both have
	/// happened.
	/// </summary>
	private bool _awaken;

	private Panel _panel;

	private Graphic _placeholder;

	private VideoPlayer _player;

	/// <summary>
	/// Created by this component when preparation finishes and destroyed in OnDestroy.
	/// </summary>
	private RenderTexture _texture;

	private RichView.Video _video;

	/// <summary>
	/// A value of -1 means this element doesn't supply that layout input, so preferredHeight is the
	/// only size it reports.
	/// </summary>
	public float flexibleHeight => -1f;

	public float flexibleWidth => -1f;

	public int layoutPriority => 1;

	public float minHeight => -1f;

	public float minWidth => -1f;

	public float preferredHeight { get; private set; }

	public float preferredWidth => -1f;

	public void CalculateLayoutInputHorizontal() {
	}

	public void CalculateLayoutInputVertical() {
		float width = ((RectTransform)base.transform).rect.width;
		// Before the video is prepared, a 16:9 ratio is assumed. For a 1920×1080 video the ratio
		// is 1080/1920 = 0.5625, so a width of 400 gives a height of 225.
		float num = (_player.isPrepared ? ((float)_texture.height / (float)_texture.width) : 0.5625f);
		preferredHeight = num * width;
	}

	public void Initialize(RichView.Video video) {
		_video = video;
		if (_awaken) {
			InitializeInternal();
		}
	}

	private void Awake() {
		_awaken = true;
		if (_video != null) {
			InitializeInternal();
		}
	}

	/// <summary>
	/// On success the panel fades to white over 0.1 s. On failure the placeholder is shown, the
	/// panel fades to the separator color over 0.2 s, and the placeholder darkens to 0.2 alpha
	/// black.
	/// </summary>
	private IEnumerator FadeIn(bool success) {
		_placeholder.SetActive(!success);
		Color targetColor = (success ? Color.white : (Color)UIColors.Solid.Separator);
		return CoroutineRunner.StartRepeat(success ? 0.1f : 0.2f, delegate (float t) {
			_panel.color = targetColor.WithAlpha(t);
			if (!success) {
				_placeholder.color = Color.black.WithAlpha(t * 0.2f);
			}
		}, null);
	}

	private void InitializeInternal() {
		_panel = base.transform.GetComponent<Panel>();
		_placeholder = base.transform.Find<Graphic>("Placeholder");
		_player = base.transform.GetComponent<VideoPlayer>();
		// Handlers are attached before Prepare is called, so completion or an error can't be
		// missed.
		_player.prepareCompleted += OnPlayerPrepareCompleted;
		_player.errorReceived += OnPayerErrorReceived;
		_player.url = _video.Filename;
		_player.Prepare();
	}

	private void OnDestroy() {
		if (_texture != null) {
			Object.Destroy(_texture);
			_texture = null;
		}
	}

	private void OnPayerErrorReceived(VideoPlayer source, string message) {
		StartCoroutine(FadeIn(success: false));
	}

	private void OnPlayerPrepareCompleted(VideoPlayer source) {
		// Only the prepare handler is removed; the error handler stays attached for playback
		// errors.
		_player.prepareCompleted -= OnPlayerPrepareCompleted;
		// The texture uses the video's own pixel size with a 16-bit depth buffer.
		_texture = new RenderTexture((int)_player.width, (int)_player.height, 16);
		_panel.Texture = _texture;
		_player.targetTexture = _texture;
		_player.Play();
		// The rebuild makes CalculateLayoutInputVertical run again, switching from the assumed
		// ratio to the real one.
		LayoutRebuilder.MarkLayoutForRebuild((RectTransform)base.transform);
		StartCoroutine(FadeIn(success: true));
	}
}
