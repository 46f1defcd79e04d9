/*
 * Bottom-left budget window that lists previous- and current-month amounts per budget item plus a
 * total, with loan figures and Borrow/Repay buttons in a footer. InitializeFrame builds the UI
 * from a prefab, adds the rows in a fixed order, and subscribes Invalidate to the company's money
 * changes and budget settings changes. OnUpdate also refreshes everything once per second, and
 * refreshes only the loan area when the multiple-mode key goes down or up. Holding that key
 * switches the buttons from one loan step to the largest count allowed. The total row's configure
 * checkbox shows or hides the per-item inclusion checkboxes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Game.UI
{
	public class BudgetSummaryWindow : Window
	{
		/// <summary>
		/// Holds every row, the budget items and the total, in display order, so Invalidate can
		/// refresh them together.
		/// </summary>
		private readonly List<BudgetSummaryWindowItem> _items = new List<BudgetSummaryWindowItem>();

		private Button _borrowButton;

		private Text _borrowButtonText;

		private Text _currentLoanText;

		private Transform _itemsContainer;

		private Text _maxLoanText;

		private Button _repayButton;

		private Text _repayButtonText;

		private BudgetSummaryWindowTotalItem _totalItem;

		public static BudgetSummaryWindow Create()
		{
			return UIManager.Current.CreateFrame<BudgetSummaryWindow>(Anchoring.BottomLeft, new Vector2(10f, 55f));
		}

		/// <summary>
		/// Closing only hides the window, so its rows and event subscriptions remain when it is
		/// shown again.
		/// </summary>
		public override void TryClose()
		{
			Hide();
		}

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			base.Draggable = false;
			Transform transform = UnityEngine.Object.Instantiate(R.Game.UI.BudgetSummaryWindow.BudgetSummaryWindowContent, base.Root).transform;
			_itemsContainer = transform.Find("Body/Items");
			transform.Find<Text>("Body/Header/BudgetItem").text = S.BudgetItem.ToUpper();
			transform.Find<Text>("Body/Header/Previous").text = S.PreviousMonth.ToUpper();
			transform.Find<Text>("Body/Header/Current").text = S.CurrentMonth.ToUpper();
			_currentLoanText = transform.Find<Text>("Footer/CurrentLoan");
			_maxLoanText = transform.Find<Text>("Footer/MaxLoan");
			_borrowButton = transform.Find<Button>("Footer/BorrowButton");
			// The count is recomputed from the key state at click time, not taken from the label
			// currently on screen.
			_borrowButton.onClick.AddListener(delegate
			{
				Company.Current.Borrow(GetBorrowCount(ShouldRepayOrBorrowMaximum()));
			});
			// Passed as a delegate, so the key name is read whenever the tooltip text is requested
			// rather than fixed here.
			Tooltip.For(_borrowButton, () => S.BudgetSummaryBorrowTooltip.Format(Manager<Settings>.Current.MultipleModeKey.Value.ToString().Boldify()));
			_borrowButtonText = _borrowButton.transform.Find<Text>("Text");
			_repayButton = transform.Find<Button>("Footer/RepayButton");
			_repayButton.onClick.AddListener(delegate
			{
				Company.Current.Repay(GetRepayCount(ShouldRepayOrBorrowMaximum()));
			});
			Tooltip.For(_repayButton, () => S.BudgetSummaryRepayTooltip.Format(Manager<Settings>.Current.MultipleModeKey.Value.ToString().Boldify()));
			_repayButtonText = _repayButton.transform.Find<Text>("Text");
			// The rows must exist before the first Invalidate, which fills every text and button
			// state before any event fires.
			AddItems();
			Invalidate();
			Company.Current.MoneyChanged += new Action(Invalidate);
			LazyManager<BudgetSettings>.Current.Changed += new Action(Invalidate);
		}

		protected override void OnShow()
		{
			// Setting this to false also raises ConfigureChecked, so the items' inclusion
			// checkboxes are hidden each time the window is shown.
			_totalItem.IsConfiguring = false;
		}

		protected override void OnUpdate()
		{
			// The periodic refresh catches changes that raise no event. Because Invalidate also
			// redoes the loan view, a key change in the same frame is covered by the else branch
			// being skipped.
			if (TimeHelper.OncePerTime(1.0, 0.0))
			{
				Invalidate();
			}
			else if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.MultipleModeKey) || LazyManager<InputManager>.Current.GetKeyUp(Manager<Settings>.Current.MultipleModeKey))
			{
				InvalidateLoanView();
			}
		}

		/// <summary>
		/// Gives the remaining loan capacity, capped at 1 when maximum is false. For example, with
		/// MaxLoanCount 10 and LoanCount 7 it returns 3 with maximum and 1 without. Callers treat a
		/// result of zero or less as not allowed.
		/// </summary>
		private static int GetBorrowCount(bool maximum)
		{
			int num = Company.Current.MaxLoanCount - Company.Current.LoanCount;
			if (!maximum)
			{
				return Mathf.Min(num, 1);
			}
			return num;
		}

		/// <summary>
		/// Never repays more than the current loan count. With maximum, the result is also limited
		/// to the number of whole loan steps the money covers, and infinite money removes that
		/// limit. For example, with 5 loans, Money 250000 and LoanStep 100000, it returns 2 with
		/// maximum and 1 without.
		/// </summary>
		private static int GetRepayCount(bool maximum)
		{
			Company current = Company.Current;
			return Mathf.Min(current.LoanCount, maximum ? (current.HasInfiniteMoney ? int.MaxValue : ((int)(current.Money / current.LoanStep))) : 1);
		}

		/// <summary>
		/// Each row reads its amounts from the company's budget periods, and its visibility
		/// predicate is checked on every Invalidate.
		/// </summary>
		private void AddItem(BudgetItem budgetItem, string name, Func<bool> shouldBeVisible)
		{
			BudgetSummaryWindowBudgetItem budgetSummaryWindowBudgetItem = UnityEngine.Object.Instantiate(R.Game.UI.BudgetSummaryWindow.BudgetSummaryWindowBudgetItem, _itemsContainer);
			budgetSummaryWindowBudgetItem.Initialize(budgetItem, name.ToUpper(), shouldBeVisible);
			budgetSummaryWindowBudgetItem.Invalidate();
			_items.Add(budgetSummaryWindowBudgetItem);
		}

		private void AddItems()
		{
			AddItem(BudgetItem.Buildings, S.BudgetItemBuildings, () => true);
			AddItem(BudgetItem.BuildingRunningCosts, S.BudgetItemBuildingRunningCosts, () => true);
			AddItem(BudgetItem.Vehicles, S.BudgetItemVehicles, () => true);
			AddItem(BudgetItem.VehicleRunningCosts, S.BudgetItemVehicleRunningCosts, () => true);
			AddItem(BudgetItem.Trade, S.BudgetItemTrade, () => true);
			AddItem(BudgetItem.PassengerTransportation, S.BudgetItemPassengersAndMail, () => true);
			AddItem(BudgetItem.Research, S.BudgetItemResearch, () => true);
			// The loan-interest row appears only while there are loans or while either month has
			// nonzero interest.
			AddItem(BudgetItem.LoanInterest, S.BudgetItemLoanInterest, () => Company.Current.LoanCount > 0 || Company.Current.PreviousBudgetPeriod.Get(BudgetItem.LoanInterest) != 0.0 || Company.Current.CurrentBudgetPeriod.Get(BudgetItem.LoanInterest) != 0.0);
			AddItem(BudgetItem.Other, S.BudgetItemOther, () => true);
			// The total row is added last, so it sits below the items in the container and is
			// refreshed after them.
			_totalItem = UnityEngine.Object.Instantiate(R.Game.UI.BudgetSummaryWindow.BudgetSummaryWindowTotalItem, _itemsContainer);
			_totalItem.ConfigureChecked += OnConfigureChecked;
			_totalItem.Initialize(false);
			_items.Add(_totalItem);
		}

		private void Invalidate()
		{
			foreach (BudgetSummaryWindowItem item in _items)
			{
				item.Invalidate();
			}
			InvalidateLoanView();
		}

		/// <summary>
		/// A button is interactable only when its count is positive and the company accepts that
		/// count. A disabled button's label fades to 0.3 alpha over 0.1 seconds. Labels show
		/// LoanStep times the count, so a zero count shows a zero amount.
		/// </summary>
		private void InvalidateLoanControls()
		{
			bool flag = ShouldRepayOrBorrowMaximum();
			int borrowCount = GetBorrowCount(flag);
			int repayCount = GetRepayCount(flag);
			bool flag2 = borrowCount > 0 && Company.Current.CanBorrow(borrowCount);
			bool flag3 = repayCount > 0 && Company.Current.CanRepay(repayCount);
			_borrowButton.interactable = flag2;
			_repayButton.interactable = flag3;
			_borrowButtonText.CrossFadeGraphicAlpha(flag2 ? 1f : 0.3f, 0.1f);
			_repayButtonText.CrossFadeGraphicAlpha(flag3 ? 1f : 0.3f, 0.1f);
			_borrowButtonText.text = string.Format(S.BorrowButton, UIFormat.Money.Format(Company.Current.LoanStep * borrowCount)).ToUpper();
			_repayButtonText.text = string.Format(S.RepayButton, UIFormat.Money.Format(Company.Current.LoanStep * repayCount)).ToUpper();
		}

		/// <summary>
		/// Also called on its own when the key changes, because the loan labels and buttons depend
		/// on the key state while the item rows do not.
		/// </summary>
		private void InvalidateLoanView()
		{
			_currentLoanText.text = string.Format(S.CurrentLoan, UIFormat.Money.Format(Company.Current.Loan)).ToUpper();
			_maxLoanText.text = string.Format(S.MaxLoan, UIFormat.Money.Format(Company.Current.MaxLoan));
			InvalidateLoanControls();
		}

		/// <summary>
		/// Only budget-item rows carry inclusion checkboxes; the type test skips the total row.
		/// </summary>
		private void OnConfigureChecked(bool isChecked)
		{
			foreach (BudgetSummaryWindowItem item in _items)
			{
				if (item is BudgetSummaryWindowBudgetItem budgetSummaryWindowBudgetItem)
				{
					budgetSummaryWindowBudgetItem.IsConfiguring = isChecked;
				}
			}
		}

		/// <summary>
		/// True while the multiple-mode key is held. It is read both when labels are refreshed and
		/// at click time.
		/// </summary>
		private bool ShouldRepayOrBorrowMaximum()
		{
			return LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.MultipleModeKey);
		}
	}
}
