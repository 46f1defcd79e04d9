/*
 * Builds UI fade and scale coroutines, each handing a duration and a progress callback to
 * CoroutineRunner.StartRepeat. GetAnimationTimescale divides every duration, so the debug slowdown
 * makes them ten times longer.
 */
using System.Collections;
using UnityEngine;

namespace QuateRel.UI
{
	public static class Animations
	{
		public static IEnumerator AnimateWindowShowHide(AnimateShowHideDirection direction, AnimateShowHideStartBehavior startBehavior, CanvasGroup canvasGroup, Transform transform)
		{
			// FromCurrent resumes from the present alpha; otherwise Show starts at 0 and Hide at
			// 1.
			float from = ((startBehavior == AnimateShowHideStartBehavior.FromCurrent) ? canvasGroup.alpha : ((direction == AnimateShowHideDirection.Show) ? 0f : 1f));
			int to = ((direction == AnimateShowHideDirection.Show) ? 1 : 0);
			float duration = ((direction == AnimateShowHideDirection.Show) ? 0.15f : 0.1f);
			return AnimateWindowScaleAndAlpha(canvasGroup, transform, duration, from, to);
		}

		public static IEnumerator AnimatePopupShow(CanvasGroup canvasGroup)
		{
			float from = canvasGroup.alpha;
			// The duration is scaled by the remaining distance: from alpha 0.6 it runs 0.15 × 0.4
			// = 0.06 s.
			return CoroutineRunner.StartRepeat(0.15f / GetAnimationTimescale() * (1f - from), delegate(float t)
			{
				canvasGroup.alpha = from + t * (1f - from);
			}, null);
		}

		public static IEnumerator AnimatePopupHide(CanvasGroup canvasGroup)
		{
			float from = canvasGroup.alpha;
			return CoroutineRunner.StartRepeat(0.1f / GetAnimationTimescale() * from, delegate(float t)
			{
				canvasGroup.alpha = (1f - t) * from;
			}, null);
		}

		public static IEnumerator AnimateWindowScaleAndAlpha(CanvasGroup canvasGroup, Transform transform, float duration, float from, float to)
		{
			return CoroutineRunner.StartRepeat(duration / GetAnimationTimescale(), delegate(float t)
			{
				bool flag = to > from;
				float time = Mathf.Lerp(from, to, t);
				// Alpha equals time squared in either direction. At time 0.5, alpha is 0.25 and
				// scale is 0.95, with scale running from 0.9 to 1.
				canvasGroup.alpha = (flag ? (1f - (-time * time + 1f)) : (time * time));
				transform.localScale = Vector3.one * (0.9f + time * 0.1f);
			}, null);
		}

		public static float GetAnimationTimescale()
		{
			if (!DebugSettings.SlowDownUIAnimations)
			{
				return 1f;
			}
			return 0.1f;
		}
	}
}
