// Stand-in for the Unity engine: RectTransformUtility, converting between screen points and RectTransform space.
// With no camera (a screen-space overlay canvas) world space is screen space.
namespace UnityEngine {
	public static class RectTransformUtility {
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) {
			if (cam == null) {
				return new Vector2(worldPoint.x, worldPoint.y);
			}
			return cam.WorldToScreenPoint(worldPoint);
		}

		/// <summary>
		/// Where a screen point falls in the rect's local space, on the rect's plane. False when the
		/// camera's ray through the point misses that plane.
		/// </summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
			localPoint = Vector2.zero;
			if (rect == null) {
				return false;
			}
			Vector3 worldPoint;
			if (cam == null) {
				worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
			} else {
				Ray ray = cam.ScreenPointToRay(screenPoint);
				Plane plane = new Plane(rect.rotation * Vector3.back, rect.position);
				if (!plane.Raycast(ray, out float distance)) {
					return false;
				}
				worldPoint = ray.GetPoint(distance);
			}
			localPoint = rect.InverseTransformPoint(worldPoint);
			return true;
		}

		/// <summary>Whether the rect holds the screen point; a rect scaled to nothing (a hidden element) holds none.</summary>
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam) {
			return rect != null && rect.lossyScale.x != 0f && rect.lossyScale.y != 0f && ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 localPoint) && rect.rect.Contains(localPoint);
		}
	}
}
