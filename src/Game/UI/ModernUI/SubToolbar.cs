using UnityEngine;

namespace QuateRel.Game.UI.ModernUI
{
	/// <summary>
	/// The panel that holds the open category's buttons above the toolbar. The toolbar moves it
	/// over the clicked category and fades it in and out; this marks it in the prefab.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public class SubToolbar : MonoBehaviour
	{
	}
}
