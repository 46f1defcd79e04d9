/*
 * Input module that reports which object the given pointer's last raycast hit, or null when that
 * pointer has no event data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace QuateRel.UI
{
	public class StandaloneInputModuleEx : StandaloneInputModule
	{
		public GameObject GetGameObjectUnderPointer(int pointerId = -1)
		{
			PointerEventData data = GetLastPointerEventData(pointerId);
			if (data == null)
			{
				return null;
			}
			return data.pointerCurrentRaycast.gameObject;
		}
	}
}
