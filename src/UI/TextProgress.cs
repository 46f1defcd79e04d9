/*
 * Shows reported progress in a Text as a truncated whole percentage, e.g. 0.456 shows "45%", and
 * ignores reports once the Text is gone.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
	public class TextProgress : IProgress<float>
	{
		private Text _text;

		public TextProgress(Text text)
		{
			_text = text;
		}

		public void Report(float value)
		{
			if (_text)
			{
				_text.text = ((int)(value * 100f)).ToString() + "%";
			}
		}
	}
}
