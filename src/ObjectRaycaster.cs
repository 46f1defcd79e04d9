/*
 * Finds components under the mouse cursor or along a given ray. OnUpdate casts a ray from the
 * mouse each frame and keeps up to 1024 hits in _raycastHits, with their count in _hitsCount. The
 * static Get methods then pick the nearest hit whose collider, a parent, or an ancestor Building
 * carries the requested type. DoRaycast with a screen point casts its own single ray instead.
 * DoRaycast with a Ray uses a separate buffer, so it does not overwrite the per-frame hits.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using QuateRel.Buildings;
using Object = UnityEngine.Object;

namespace QuateRel
{
	public class ObjectRaycaster : LazyManager<ObjectRaycaster>
	{
		private readonly RaycastHit[] _raycastHits = new RaycastHit[1024];
		private readonly RaycastHit[] _raycastHitsCustomPoint = new RaycastHit[1024];

		private int _hitsCount;

		public bool DoRaycast<T>(Ray ray, out RaycastHit hitInfo, float distance)
		{
			// Hits are checked in the order the query filled the buffer, and the first one whose
			// collider has T is returned.
			var count = Physics.RaycastNonAlloc(ray, _raycastHitsCustomPoint, distance);

			for (var i = 0; i < count; i++)
			{
				var hit = _raycastHitsCustomPoint[i];
				var component = hit.collider.GetComponent<T>();

				if (component != null)
				{
					hitInfo = hit;
					return true;
				}
			}

			hitInfo = default;
			return false;
		}

		[CanBeNull]
		public static T DoRaycast<T>(Vector3 screenPoint)
		{
			return Current.DoRaycastInternal<T>(screenPoint);
		}

		[CanBeNull]
		public static object Get(Type type, [CanBeNull] Func<Component, bool> predicate = null)
		{
			return Current.GetInternal(type, predicate);
		}

		[CanBeNull]
		public static T Get<T>([CanBeNull] Func<Component, bool> predicate = null)
		{
			return (T) Current.GetInternal(typeof(T), predicate);
		}

		[CanBeNull]
		private T DoRaycastInternal<T>(Vector3 screenPoint)
		{
			var camera = CameraController.Current.Camera;
			var ray = camera.ScreenPointToRay(screenPoint);

			// Physics.Raycast reports only the closest hit within 500 units, so an object behind a
			// collider that lacks T is not found.
			return Physics.Raycast(ray, out var hitInfo, 500) &&
			       hitInfo.collider.TryGetComponent<T>(out var target)
				? target
				: default;
		}

		[CanBeNull]
		private object GetInternal(Type type, Func<Component, bool> predicate)
		{
			var min = float.MaxValue;
			object output = null;

			for (var i = 0; i < _hitsCount; i++)
			{
				var hit = _raycastHits[i];

				// Keeps the closest accepted hit: a hit at 3 that follows one accepted at 5
				// replaces it, while a hit at 7 is skipped before any component lookup.
				if (hit.distance >= min)
				{
					continue;
				}

				var collider = hit.collider;

				// The hits were recorded in OnUpdate, so Unity's boolean test skips colliders
				// destroyed since then.
				if (!collider)
				{
					continue;
				}

				var component = collider.GetComponentInParent(type);

				if (component == null)
				{
					// When no collider parent carries the type, the search climbs the
					// Building.Parent chain from the collider's own Building and stops at the
					// first ancestor that has it.
					var building = collider.GetComponent<Building>();

					while (component == null &&
					       building?.Parent != null)
					{
						building = building.Parent;
						component = building.GetComponent(type);
					}
				}

				if (component == null)
				{
					continue;
				}

				if (predicate != null &&
				    !predicate(component))
				{
					continue;
				}

				output = component;
				min = hit.distance;
			}

			return output;
		}

		protected override void OnUpdate()
		{
			var camera = CameraController.Current.Camera;
			var ray = camera.ScreenPointToRay(Input.mousePosition);

			_hitsCount = Physics.RaycastNonAlloc(ray, _raycastHits, 500);
		}
	}
}
