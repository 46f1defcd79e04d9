/*
 * Shows a countdown: Show stores the time window and activates the object, and Update sets the
 * Image fill from world time.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.UI
{
	public class ResourceViewFiller : MonoBehaviour
	{
		public void Show(float startTime, float duration)
		{
			this._startTime = startTime;
			this._duration = duration;
			base.gameObject.SetActive(true);
		}

		private void Awake()
		{
			this._fillImage = base.GetComponent<Image>();
		}

		private void Update()
		{
			// With start 10, duration 4 and time 12, the fill is 0.5.
			this._fillImage.fillAmount = Mathf.InverseLerp(this._startTime + this._duration, this._startTime, LazyManager<TimeManager>.Current.WorldTime);
		}

		private float _duration;

		private Image _fillImage;

		private float _startTime;
	}
}
