/*
 * Shows a labelled pair of current and next values, each filled from a callback. Initialize must
 * run first: it finds the child texts and stores both providers. Each later Invalidate call then
 * asks both providers again and writes their strings into the texts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI
{
	public class CompanyWindowInformationProgressionItem : MonoBehaviour, ICompanyWindowInvalidatableItem
	{
		private Text _currentValueText;

		private Text _nextValueText;

		private Func<string> _currentValueProvider;

		private Func<string> _nextValueProvider;

		public void Initialize(DisplayString header, Func<string> currentValueProvider, Func<string> nextValueProvider)
		{
			this.transform.Find<Text>("Header").text = ((string)header).ToUpper();
			_currentValueText = this.transform.Find<Text>("ValueContainer/CurrentValue");
			_nextValueText = this.transform.Find<Text>("ValueContainer/NextValue");
			_currentValueProvider = currentValueProvider;
			_nextValueProvider = nextValueProvider;
		}

		/// <summary>
		/// Both providers are read again on every call, so the texts show whatever they return now.
		/// </summary>
		public void Invalidate()
		{
			_currentValueText.text = _currentValueProvider();
			_nextValueText.text = _nextValueProvider();
		}
	}
}
