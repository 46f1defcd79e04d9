/*
 * Total row whose amounts come from BudgetSettings.CalculateTotal over the company's previous and
 * current periods. Its configure checkbox switches configuring mode, and each change is reported
 * through ConfigureChecked for the window to apply to the item rows.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
	public class BudgetSummaryWindowTotalItem : BudgetSummaryWindowItem
	{
		private CheckBox _configureCheckbox;

		public bool IsConfiguring
		{
			get
			{
				return _configureCheckbox.IsChecked;
			}
			set
			{
				_configureCheckbox.IsChecked = value;
				// The setter raises the event even when the value is unchanged. This is what lets
				// the window's OnShow hide the item checkboxes every time.
				this.ConfigureChecked?.Invoke(value);
			}
		}

		public event Action<bool> ConfigureChecked;

		public void Initialize(bool isConfiguring)
		{
			// The totals are recomputed on every Invalidate, so they reflect exclusions changed
			// since the last refresh.
			Initialize(() => LazyManager<BudgetSettings>.Current.CalculateTotal(Company.Current.PreviousBudgetPeriod), () => LazyManager<BudgetSettings>.Current.CalculateTotal(Company.Current.CurrentBudgetPeriod));
			base.transform.Find<Text>("Block/Name").text = S.Total.ToUpper();
			_configureCheckbox = base.transform.Find<CheckBox>("Block/CheckBoxSetup");
			// The initial state is set directly, without raising ConfigureChecked.
			_configureCheckbox.IsChecked = isConfiguring;
			_configureCheckbox.Clicked += OnSetupChecked;
			Tooltip.For(_configureCheckbox, S.ConfigureBudgetTotalTooltip);
		}

		private void OnSetupChecked()
		{
			// Flips the checkbox itself, then notifies listeners with the new state.
			_configureCheckbox.IsChecked = !_configureCheckbox.IsChecked;
			this.ConfigureChecked?.Invoke(_configureCheckbox.IsChecked);
		}
	}
}
