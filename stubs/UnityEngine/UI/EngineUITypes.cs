// Stand-in for the Unity engine: the UnityEngine-namespace types that only the UI uses (text enums, RectOffset,
// CanvasGroup, ICanvasRaycastFilter, DrivenRectTransformTracker).

namespace UnityEngine {
	public enum TextAnchor {
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public enum TextAlignment {
		Left,
		Center,
		Right
	}

	public enum FontStyle {
		Normal,
		Bold
	}

	public enum HorizontalWrapMode {
		Wrap,
		Overflow
	}

	public enum VerticalWrapMode {
		Truncate,
		Overflow
	}

	/// <summary>Padding on the four sides of a rect, in pixels.</summary>
	public class RectOffset {
		public RectOffset() {
		}

		public RectOffset(int left, int right, int top, int bottom) {
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}

		public int left { get; set; }

		public int right { get; set; }

		public int top { get; set; }

		public int bottom { get; set; }

		public int horizontal => left + right;

		public int vertical => top + bottom;
	}

	/// <summary>Fades and disables the UI below it as data: alpha, interactable, blocksRaycasts.</summary>
	public sealed class CanvasGroup : Behaviour {
		public float alpha { get; set; } = 1f;

		public bool interactable { get; set; } = true;

		public bool blocksRaycasts { get; set; } = true;

		public bool ignoreParentGroups { get; set; }
	}

	public interface ICanvasRaycastFilter {
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}

	[System.Flags]
	public enum DrivenTransformProperties {
		AnchorMinX = 1 << 4,
		AnchorMaxX = 1 << 6,
		SizeDeltaX = 1 << 12,
		SizeDeltaY = 1 << 13,
		PivotX = 1 << 14
	}

	/// <summary>
	/// Records which RectTransform properties a component drives; in the editor that locks them against
	/// editing. There is no editor here, so it does nothing.
	/// </summary>
	public struct DrivenRectTransformTracker {
		public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties) {
		}

		public void Clear() {
		}
	}
}
