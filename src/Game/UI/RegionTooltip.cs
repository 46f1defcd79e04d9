/*
 * Popup naming the region under it, with a fixed click hint set in Awake. Show and Close do
 * nothing when already in the requested state. Otherwise each stops the running fade coroutine
 * before starting its own, so show and hide animations never run together on the CanvasGroup.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	public class RegionTooltip : MonoBehaviour
	{
		public bool Visible { get; private set; }

		public Text Text;
		public CanvasGroup CanvasGroup;

		private Coroutine _coroutine;
		private Region _region;

		public void SetRegion(Region region)
		{
			// The text is rebuilt only when a different region is passed.
			if (_region != region)
			{
				Text.text = string.Format(S.RegionName, region.Name).ToUpper();
				_region = region;
			}
		}

		public void Show()
		{
			if (Visible)
			{
				return;
			}
			Visible = true;
			if (_coroutine != null)
			{
				StopCoroutine(_coroutine);
			}
			_coroutine = StartCoroutine(Animations.AnimatePopupShow(CanvasGroup));
		}

		public void Close()
		{
			if (!Visible)
			{
				return;
			}
			Visible = false;
			if (_coroutine != null)
			{
				StopCoroutine(_coroutine);
			}
			_coroutine = StartCoroutine(Animations.AnimatePopupHide(CanvasGroup));
		}

		private void Awake()
		{
			this.transform.Find<Text>("Body/Text").text = S.ClickToSeeInfo;
		}
	}
}
