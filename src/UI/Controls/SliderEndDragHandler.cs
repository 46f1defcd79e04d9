namespace QuateRel.UI.Controls
{
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;

	/// <summary>
	/// Triggers an event like <see cref="UnityEngine.UI.InputField">InputField.onEndEdit</see> when
	/// the pointer is released on the slider (including outside its bounds).
	///
	/// The event is named <c>OnDragEnded</c> just because there is already <c>Slider.onValueChanged</c>
	/// and ambiguity must be avoided.
	/// </summary>
	[RequireComponent(typeof(Slider))]
	public class SliderEndDragHandler : MonoBehaviour, IPointerUpHandler
	{
		private Slider _slider;

		public Slider.SliderEvent OnDragEnded;
		
		private void Awake()
		{
			_slider = GetComponent<Slider>();
		}

		/// <summary>
		/// Fires on any pointer release that began on the slider, including outside it and clicks
		/// with no drag.
		/// </summary>
		public void OnPointerUp(PointerEventData eventData)
		{
			OnDragEnded.Invoke(_slider.value);
		}
	}
}
