/*
 * Shows the current game speed as three glyph texts. The first keeps whatever it was given in the
 * scene, while the second and third switch to the solid symbol as speed rises. Medium fills one of
 * them and fast fills both.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI.ModernUI
{
	public class TimeScaleButton : MonoBehaviour
	{
		private static readonly string CaretRightSymbol = "\uE92C";
		private static readonly string CaretRightSolidSymbol = "\uE92D";

		public Button Button;

		public Text TimeScale1Text;

		public Text TimeScale2Text;

		public Text TimeScale3Text;


		public void Invalidate(TimeControls.TimeScale timeScale)
		{
			switch (timeScale)
			{
				case TimeControls.TimeScale.Turtle:
					TimeScale2Text.text = CaretRightSymbol;
					TimeScale3Text.text = CaretRightSymbol;
					break;
				case TimeControls.TimeScale.Llama:
					TimeScale2Text.text = CaretRightSolidSymbol;
					TimeScale3Text.text = CaretRightSymbol;
					break;
				case TimeControls.TimeScale.Cheetah:
					TimeScale2Text.text = CaretRightSolidSymbol;
					TimeScale3Text.text = CaretRightSolidSymbol;
					break;
			}
			
			AnimateScale(TimeScale1Text.transform);
			AnimateScale(TimeScale2Text.transform);
			AnimateScale(TimeScale3Text.transform);
		}

		private void AnimateScale(Transform transform)
		{
			// Each text jumps to 1.75 times its size, and a coroutine scales it back toward 1
			// (second argument 0.2), which gives a pop on every speed change.
			transform.localScale = Vector3.one * 1.75f;
			StartCoroutine(transform.AnimateScale(1, 0.2f));
		}
	}
}
