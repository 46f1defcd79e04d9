/*
 * Plays a new game month by month to check loan interest and the path to the losing window.
 * PassMonth advances frames until the month number changes, capped at 40, then runs one short
 * frame. The test borrows the maximum, checks the month's interest, then empties the money and
 * counts the bankruptcy notifications pushed after that point.
 */
using System.Linq;
using QuateRel.Game.UI;
using QuateRel.Notifications;
using QuateRel.Serialization;
using QuateRel.UI;
using UnityEngine;
using Xunit;

namespace QuateRel.Tests.Game
{
	[Collection("Engine")]
	public class CompanyGameTests
	{
		[Fact]
		public void LoanInterestIsChargedMonthlyAndFourMonthsInDebtEndInTheLosingWindow()
		{
			Engine.NewGame();

			Company company = Company.Current;
			company.Borrow(company.MaxLoanCount);
			Assert.False(company.CanBorrow(1));
			double loan = company.Loan;
			PassMonth();
			// Interest is the loan × 0.05 / 12, rounded as money and booked as negative; for
			// example 100000 gives -416.67.
			Assert.Equal(-(loan * 0.05 / 12).RoundMoney(), company.PreviousBudgetPeriod.Get(BudgetItem.LoanInterest));

			// Spent past what it has: the month ends below zero warn twice, then critically, then it goes bankrupt.
			company.AddMoney(-(company.Money + 1), BudgetItem.Buildings, true);
			NotificationManager notifications = Manager<NotificationManager>.Current;
			// Only notifications after this count are checked, since the game may already hold
			// some.
			int pushed = notifications.GetAll().Count;
			for (int month = 1; month <= 3; month++)
			{
				PassMonth();
				Assert.Null(UIManager.Current.FindWindow<LoosingWindow>());
			}
			string[] bankruptcy = { S.NotificationCompanyBankruptcyWarning, S.NotificationCompanyBankruptcyCriticalTitle };
			Assert.Equal(new[] { NotificationPriority.Warning, NotificationPriority.Warning, NotificationPriority.Critical },
				notifications.GetAll().Skip(pushed).Where(x => bankruptcy.Contains(x.Title)).Select(x => x.Priority));
			// The fourth month below zero is the one that opens the window and forces a pause.
			PassMonth();
			Assert.NotNull(UIManager.Current.FindWindow<LoosingWindow>());
			Assert.True(LazyManager<TimeManager>.Current.ForcedPause);
		}

		/// <summary>Runs the game a day of game time per frame until the month changes.</summary>
		private static void PassMonth()
		{
			int month = LazyManager<TimeManager>.Current.DateTime.Month;
			// The cap of 40 frames ends the loop even if the month never changes.
			for (int i = 0; i < 40 && LazyManager<TimeManager>.Current.DateTime.Month == month; i++)
			{
				HeadlessHost.RunFrame(30f);
			}
			HeadlessHost.RunFrame(1f / 60f);
		}
	}
}
