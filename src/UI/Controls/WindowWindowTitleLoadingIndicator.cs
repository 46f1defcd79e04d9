/*
 * Spins 180 degrees per second around Z on unscaled time, so pausing the time scale does not stop
 * it.
 */
using UnityEngine;

namespace QuateRel.UI.Controls
{
	public class WindowWindowTitleLoadingIndicator : MonoBehaviour
	{
		private void Update()
		{
			transform.eulerAngles += new Vector3(0, 0, -180 * Time.unscaledDeltaTime);
		}
	}
}
