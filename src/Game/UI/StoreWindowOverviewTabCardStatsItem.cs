/*
 * Shows one uppercase label and a value taken from a supplied function. Initialize must store the
 * function before OnSelect or Update call Invalidate. The value is pulled again on tab select and
 * whenever TimeHelper.OncePerTime returns true.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
	public class StoreWindowOverviewTabCardStatsItem : MonoBehaviour, IWindowTabSelectHandler
	{
		private Func<string> _valueProvider;

		private Text _valueText;

		public void Initialize(DisplayString label, Func<string> valueProvider)
		{
			transform.Find<Text>("Label").text = label.ToUpper();
			_valueText = transform.Find<Text>("Value");
			_valueProvider = valueProvider;
		}

		public void Invalidate()
		{
			_valueText.text = _valueProvider().ToUpper();
		}

		public void OnSelect()
		{
			Invalidate();
		}

		private void Update()
		{
			if (TimeHelper.OncePerTime())
			{
				Invalidate();
			}
		}
	}
}
