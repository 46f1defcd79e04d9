/*
 * Helpers on Transform for creating, finding, clearing and reordering children. It also offers two
 * coroutines that animate position or uniform scale until their duration has passed or the
 * transform has been destroyed.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace QuateRel
{
	public static class TransformExtensions
	{
		public static GameObject AddChild(this Transform parent, string name)
		{
			GameObject gameObject = new GameObject(name);
			gameObject.transform.SetParent(parent, worldPositionStays: false);
			return gameObject;
		}

		public static IEnumerator AnimateBounce(this Transform transform, float duration, float g = 10f)
		{
			Vector3 position = transform.position;
			float startTime = Time.time;
			// With this starting speed, the arc returns to its start height at t = duration.
			// Example: duration 1 and g 10 give a speed of 5, a peak at 0.5, and a height of 5 − 5
			// = 0 at t = 1.
			float initialVelocity = duration * g / 2f;
			// The Unity bool conversion ends the loop once the transform has been destroyed.
			while ((bool)transform)
			{
				float delta = Time.time - startTime;
				transform.position = position + new Vector3(0f, initialVelocity * delta - g * delta * delta / 2f);
				yield return null;
				if (!(delta <= duration))
				{
					break;
				}
			}
		}

		public static IEnumerator AnimateScale(this Transform transform, float targetScale, float duration, float pow = 1f, bool affectedByTimeScale = false)
		{
			// Only x is read. The next line forces a non-uniform scale to become uniform before
			// animating.
			float sourceScale = transform.localScale.x;
			float startTime = (affectedByTimeScale ? Time.time : Time.unscaledTime);
			transform.localScale = Vector3.one * sourceScale;
			while ((bool)transform)
			{
				float delta = (affectedByTimeScale ? Time.time : Time.unscaledTime) - startTime;
				// A zero duration makes f 1, so the target scale is applied at once. On the last
				// frame f can pass 1, but Mathf.Lerp clamps its t, so the scale stays at the
				// target.
				float f = ((duration > 0f) ? (delta / duration) : 1f);
				float d = Mathf.Lerp(sourceScale, targetScale, Mathf.Pow(f, pow));
				transform.localScale = Vector3.one * d;
				yield return null;
				if (!(delta <= duration))
				{
					break;
				}
			}
		}

		public static void Clear(this Transform transform, bool immediate = false)
		{
			if (immediate)
			{
				// DestroyImmediate removes the child at once, which lowers childCount so the loop
				// ends.
				while (transform.childCount > 0)
				{
					UnityEngine.Object.DestroyImmediate(transform.GetChild(0).gameObject);
				}
				return;
			}
			// Destroy is deferred, so enumerating the children while destroying them is fine; they
			// disappear at the end of the frame.
			foreach (Transform item in transform)
			{
				UnityEngine.Object.Destroy(item.gameObject);
			}
		}

		public static T Find<T>(this Transform transform, string name) where T : Component
		{
			Transform child = transform.Find(name);
			if (child == null)
			{
				// A missing child and a missing component throw different messages, both naming
				// the parent/child path.
				throw new ArgumentException("Can't find " + transform.name + "/" + name + " transform.");
			}
			T component = child.GetComponent<T>();
			if (component == null)
			{
				throw new ArgumentException("Transform " + transform.name + "/" + name + " found, but it has no " + typeof(T).Name + " component attached.");
			}
			return component;
		}

		public static GameObject GetOrAddChild(this Transform parent, string name)
		{
			Transform child = parent.Find(name);
			if (child != null)
			{
				return child.gameObject;
			}
			return parent.AddChild(name);
		}

		/// <summary>
		/// The child drawn last, on top of its siblings; null when there are no children.
		/// </summary>
		public static Transform GetLastChild(this Transform transform)
		{
			return transform.childCount > 0 ? transform.GetChild(transform.childCount - 1) : null;
		}

		public static void SetAsSibling(this Transform transform, int index)
		{
			if (index < 0)
			{
				// A negative index counts from the end, so -1 means last. A root object counts the
				// root objects of the active scene.
				int siblingCount = ((transform.parent != null) ? transform.parent.childCount : SceneManager.GetActiveScene().GetRootGameObjects().Length);
				if (index < -siblingCount)
				{
					throw new IndexOutOfRangeException();
				}
				transform.SetSiblingIndex(siblingCount + index);
			}
			else
			{
				transform.SetSiblingIndex(index);
			}
		}
	}
}
