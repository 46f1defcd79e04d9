/*
 * Drives a global "white mode" shader amount. Callers turn it on and off with Request and Release,
 * and the count of open requests decides whether it is active. Each update moves the amount toward
 * 1 when active and toward 0 otherwise, then pushes the keywords and the float to shaders. Icon
 * rendering temporarily zeroes the amount and restores it afterwards.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace QuateRel
{
	public class WhiteMode : LazyManager<WhiteMode>
	{
		private static readonly int _whiteModeAmountPropertyId = Shader.PropertyToID("_WhiteModeAmount");

		/// <summary>
		/// This is the eased amount before the settings multiplier. GetAmount applies that
		/// multiplier.
		/// </summary>
		private float _amount;

		/// <summary>
		/// Each Request must be matched by a Release. The effect stays active while any request is
		/// open.
		/// </summary>
		private int _counter;

		private GlobalKeyword _offKeyword = GlobalKeyword.Create("WHITE_MODE_OFF");

		private GlobalKeyword _onKeyword = GlobalKeyword.Create("WHITE_MODE_ON");

		private float _restoreAmount;

		public bool IsActive
		{
			get
			{
				return this._counter > 0;
			}
		}

		public float GetAmount()
		{
			if (this._amount == 0f)
			{
				return 0f;
			}
			// If ReduceWhiteMode is set, the multiplier is 0, so shaders receive 0 even while the
			// internal amount is rising.
			return this._amount * GetAmountMultiplier();
		}

		public void Release()
		{
			if (this._counter == 0)
			{
				// An extra Release throws instead of letting the counter go below zero.
				throw new InvalidOperationException("Can't release since counter already reached zero.");
			}
			this._counter--;
		}

		public void Request()
		{
			this._counter++;
		}

		public void SetKeywords(bool value)
		{
			Shader.SetKeyword(ref this._onKeyword, value);
			Shader.SetKeyword(ref this._offKeyword, !value);
		}

		internal void OnAfterIconRender()
		{
			this.SetAmount(this._restoreAmount);
		}

		internal void OnBeforeIconRender()
		{
			// The current amount is saved so OnAfterIconRender can restore it. Calls must come in
			// before/after pairs.
			this._restoreAmount = this._amount;
			this.Reset();
		}

		protected override void OnDeinitialize()
		{
			this.Reset();
		}

		protected override void OnInitialize()
		{
			this.Reset();
		}

		protected override void OnUpdate()
		{
			// The step is unscaledDeltaTime / 0.1, so a full change from 0 to 1 takes 0.1 s of
			// real time. For example, at 60 fps each step is about 0.167, so it takes about 6
			// frames.
			this.SetAmount(Mathf.MoveTowards(this._amount, this.IsActive ? 1f : 0f, Time.unscaledDeltaTime / 0.1f));
		}

		private static float GetAmountMultiplier()
		{
			return (!Manager<Settings>.Current.ReduceWhiteMode.Value) ? 1f : 0f;
		}

		private void Reset()
		{
			this.SetAmount(0f);
		}

		private void SetAmount(float amount)
		{
			this._amount = amount;
			// The keywords follow the internal amount, not the multiplied one, so the "on" keyword
			// stays set while the amount is above zero even if ReduceWhiteMode sends 0.
			this.SetKeywords(this._amount > 0f);
			Shader.SetGlobalFloat(_whiteModeAmountPropertyId, this.GetAmount());
		}
	}
}
