/*
 * One row in the keyframe list. It shows the thumbnail and transition duration and jumps the
 * camera to the keyframe on click. A context menu lets the user edit the duration or remove the
 * keyframe. Every action reads the row's current sibling index as the timeline index, so rows stay
 * matched after others are removed. The row holds its own copy of the keyframe, and duration edits
 * are pushed back through the window's MoveKeyframe.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Cameras.Playback.UI
{
	public class CameraPlaybackWindowKeyframeItem : MonoBehaviour
	{
		private CameraPlaybackWindow _window;
		/// <summary>
		/// This is a struct copy. Changes here reach the timeline only through MoveKeyframe.
		/// </summary>
		private CameraKeyframe _keyframe;
		private Panel _background;
		private Text _durationText;

		public void Initialize(CameraPlaybackWindow window, CameraKeyframe keyframe, Texture screenshot)
		{
			_window = window;
			_keyframe = keyframe;
			_background = transform.Find<Panel>("Background");
			// The index is read when clicked, not when the item is set up, so it reflects any
			// earlier removals.
			_background.GetComponent<Button>().onClick.AddListener(() => window.GoToKeyframe(transform.GetSiblingIndex()));
			_durationText = transform.Find<Text>("Duration");
			_durationText.text = GetFormattedDuration() + "s";

			QuateRel.UI.ContextMenu.For(_background, menu =>
			{
				menu.AddItem("Transition duration: " + GetFormattedDuration() + "s", ChangeTransitionDuration);
				menu.AddItem(S.Remove.ToString().Colorify(UIColors.Popup.DestructiveActionText), () =>
				{
					// The window removes the keyframe first, and then this row is destroyed, so
					// later rows shift down in step with the timeline.
					window.RemoveKeyframe(transform.GetSiblingIndex());
					this.DestroyGameObject();
				});
			});

			if (screenshot != null)
				transform.Find<Panel>("Background").Texture = screenshot;
		}

		private void ChangeTransitionDuration()
		{
			ShowEditPropertyDialog(
				"Duration of transition to this frame:",
				() => _keyframe.TransitionDuration,
				x =>
				{
					_keyframe.TransitionDuration = x;
					_durationText.text = _keyframe.TransitionDuration.ToShortestString(2) + "s";
				}
			);
		}

		private string GetFormattedDuration()
		{
			return _keyframe.TransitionDuration.ToShortestString(2);
		}

		private void ShowEditPropertyDialog(string message, Func<float> getter, Action<float> setter)
		{
			// Blank or unparsable input leaves everything unchanged. The invariant culture means a
			// decimal point is expected whatever the system locale.
			InputDialog.ShowFor(message, getter().ToString(CultureInfo.InvariantCulture), newValue =>
			{
				if (!string.IsNullOrWhiteSpace(newValue))
				{
					if (TryParse(newValue, out var result))
					{
						setter(result);
						// The edited copy replaces the timeline entry at this row's index, which
						// also saves the timeline.
						_window.MoveKeyframe(transform.GetSiblingIndex(), _keyframe);
					}
				}
			});
		}

		private static bool TryParse(string value, out float result)
		{
			// NumberStyles.Number accepts a leading sign and thousands separators, so negative
			// durations also parse.
			return float.TryParse(value,
				NumberStyles.Number,
				CultureInfo.InvariantCulture,
				out result
			);
		}
	}
}
