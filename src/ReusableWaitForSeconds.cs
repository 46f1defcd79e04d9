/*
 * A yield instruction that can be reused: Wait resets the deadline on scaled Time.time and returns
 * itself.
 */
using UnityEngine;

namespace QuateRel
{
	public class ReusableWaitForSeconds : CustomYieldInstruction
	{
		private float _targetTime;

		public override bool keepWaiting => Time.time < _targetTime;

		public ReusableWaitForSeconds Wait(float seconds)
		{
			_targetTime = Time.time + seconds;
			return this;
		}
	}
}
