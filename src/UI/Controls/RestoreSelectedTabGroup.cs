/*
 * Keeps a shared tab index with a counter; the index resets to zero once the counter drops back to
 * zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
	public class RestoreSelectedTabGroup
	{
		internal int TabIndex { get; set; }

		private int _counter;

		internal void IncreaseCounter()
		{
			_counter++;
		}

		internal void DecreaseCounter()
		{
			_counter--;

			if (_counter == 0)
			{
				TabIndex = 0;
			}
		}
	}
}
