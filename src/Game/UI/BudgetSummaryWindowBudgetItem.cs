/*
 * One budget row for a single BudgetItem, reading the previous and current amounts from the
 * company's budget periods. The row hides itself when its visibility predicate returns false. It
 * carries a checkbox, shown only in configuring mode, whose state mirrors whether BudgetSettings
 * excludes the item.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
	public class BudgetSummaryWindowBudgetItem : BudgetSummaryWindowItem
	{
		private BudgetItem _budgetItem;

		private CheckBox _checkBox;

		private Func<bool> _shouldBeVisible;

		public bool IsConfiguring
		{
			get
			{
				return _checkBox.gameObject.activeSelf;
			}
			set
			{
				_checkBox.gameObject.SetActive(value);
			}
		}

		public void Initialize(BudgetItem budgetItem, string name, Func<bool> shouldBeVisible)
		{
			// The lambdas capture budgetItem, so each Invalidate reads fresh values from the
			// company's current periods.
			Initialize(() => Company.Current.PreviousBudgetPeriod.Get(budgetItem), () => Company.Current.CurrentBudgetPeriod.Get(budgetItem));
			_budgetItem = budgetItem;
			base.transform.Find<Text>("Block/Name").text = name;
			_checkBox = base.transform.Find<CheckBox>("Block/CheckBox");
			// The checkbox starts checked when the item is counted, meaning it is not excluded.
			_checkBox.IsChecked = !LazyManager<BudgetSettings>.Current.IsExcluded(budgetItem);
			_checkBox.Clicked += OnChecked;
			_shouldBeVisible = shouldBeVisible;
			IsConfiguring = false;
		}

		public override void Invalidate()
		{
			bool flag = _shouldBeVisible();
			// Hidden rows skip the base refresh, so their cached values stay as last shown until
			// the row becomes visible again.
			base.transform.SetActive(flag);
			if (flag)
			{
				base.Invalidate();
			}
		}

		private void OnChecked()
		{
			// The click handler flips the checkbox itself, then stores exclusion as the inverse:
			// checked means counted.
			_checkBox.IsChecked = !_checkBox.IsChecked;
			LazyManager<BudgetSettings>.Current.Exclude(_budgetItem, !_checkBox.IsChecked);
		}
	}
}
