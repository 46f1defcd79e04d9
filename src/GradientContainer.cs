/*
 * Holds one Gradient as an asset created from Unity's asset menu.
 */
using UnityEngine;

namespace QuateRel
{
	[CreateAssetMenu(menuName="GradientContainer")]
	public class GradientContainer : ScriptableObject
	{
		public Gradient Value;
	}
}
