/*
 * Checks a company's loan and money rules under fixed world settings. Loans come in whole
 * LoanSteps up to MaxLoanCount; borrowing raises money and loan alike, and repaying needs the
 * money on hand. AddMoney books each amount under a budget item, and MoneyChanged fires only when
 * singleEvent asks for it.
 */
using System;
using UnityEngine;
using Xunit;

namespace QuateRel.Tests.Economy {
	[Collection("Engine")]
	public class CompanyTests {
		[Fact]
		public void LoansGoInStepsUpToTheLimitAndRepayingNeedsTheMoney() {
			var previous = WorldSettings.Current;
			// The loan limit depends on the world settings, which are put back in finally so other
			// tests keep theirs.
			WorldSettings.Initialize(new WorldSettings { LoanDifficulty = Difficulty.Normal });
			try {
				var company = new Company(1, "Test", Color.red, 0);
				var step = company.LoanStep;
				Assert.Equal(10, company.MaxLoanCount);
				Assert.False(company.CanBorrow(0));
				Assert.False(company.CanBorrow(11));
				company.Borrow(10);
				Assert.Equal((10 * step, 10 * step), (company.Money, company.Loan));
				Assert.Throws<InvalidOperationException>(() => company.Borrow(1));

				// Money becomes 10 steps less 9 steps less 1, one short of a step, so a single
				// step can't be repaid; the added 1 then makes it exactly one step.
				company.AddMoney(-(9 * step + 1), BudgetItem.Vehicles);
				Assert.False(company.CanRepay(1));
				Assert.False(company.HasEnoughMoney(step));
				Assert.True(company.HasEnoughMoney(0));
				company.AddMoney(1, BudgetItem.Trade);
				company.Repay(1);
				Assert.Equal((0d, 9 * step), (company.Money, company.Loan));
				Assert.False(company.CanRepay(10));
			} finally {
				WorldSettings.Initialize(previous);
			}
		}

		[Fact]
		public void MoneyIsBookedUnderItsItemAndTheExpenseFlagFixesTheSign() {
			var company = new Company(1, "Test", Color.red, 100);
			var changes = 0;
			company.MoneyChanged += () => changes++;
			// Trace from 100: the expense flag makes 30 a cost (70), false makes -5 income (75),
			// -10 stays a cost (65) and NaN changes nothing, so Vehicles is -40 and Trade is 5.
			company.AddMoney(30, BudgetItem.Vehicles, isExpense: true);
			company.AddMoney(-5, BudgetItem.Trade, isExpense: false);
			company.AddMoney(-10, BudgetItem.Vehicles);
			company.AddMoney(double.NaN, BudgetItem.Trade);
			Assert.Equal(65, company.Money);
			Assert.Equal(-40, company.CurrentBudgetPeriod.Get(BudgetItem.Vehicles));
			Assert.Equal(5, company.CurrentBudgetPeriod.Get(BudgetItem.Trade));
			Assert.Equal(0, changes);
			company.AddMoney(1, BudgetItem.Trade, singleEvent: true);
			Assert.Equal(1, changes);
		}
	}
}
