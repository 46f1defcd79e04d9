/*
 * Shows one uppercased line of text from a supplied provider, reading it on Initialize and again
 * in Update whenever TimeHelper.OncePerTime(1) allows.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Game.UI {
	public class VehicleWindowDetailsTabBodySubItem : MonoBehaviour {
		private Text _text;
		private Func<string> _textProvider;

		public void Initialize(Func<string> textProvider) {
			_text = GetComponent<Text>();
			_textProvider = textProvider;

			Invalidate();
		}

		public void Update() {
			if (TimeHelper.OncePerTime(1)) {
				Invalidate();
			}
		}

		private void Invalidate() {
			_text.text = _textProvider().ToUpper();
		}
	}
}
