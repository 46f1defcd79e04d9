// Stand-in for the Unity engine: the UI's canvas update step. At every Canvas.willRenderCanvases (once a frame and on
// Canvas.ForceUpdateCanvases) it marks the layout groups whose children changed, rebuilds the marked layouts, then
// sends the UI components their transform messages.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	internal static class CanvasUpdate {
		static CanvasUpdate() {
			Canvas.willRenderCanvases += Run;
		}

		/// <summary>Subscribes the update (the first call runs the static constructor).</summary>
		internal static void Ensure() {
		}

		private static void Run() {
			LayoutGroup.MarkGroupsWithChangedChildren();
			LayoutRebuilder.RebuildMarked();
			UIBehaviour.SendTransformMessages();
		}
	}
}
