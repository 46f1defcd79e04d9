/*
 * Once per frame, after the frame's rendering completes, asks the current UI manager to render,
 * for as long as this camera component runs.
 */
using System.Collections;
using UnityEngine;
using QuateRel.UI;

namespace QuateRel.Cameras
{
	[RequireComponent(typeof(Camera))]
	public class RenderUIBehaviour : MonoBehaviour
	{
		public IEnumerator Start()
		{
			var frameEnd = new WaitForEndOfFrame();
			while (true)
			{
				yield return frameEnd;
				UIManagerBehaviour.Current.Render();
			}
		}
	}
}
