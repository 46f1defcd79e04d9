/*
 * Shows the company's money and the budget balance for the current period, tints the headquarters
 * button, and opens the company, fleet, vehicle replacement and budget summary windows from its
 * click handlers. Awake paints both readouts once, then subscribes to the company's MoneyChanged
 * and the budget settings' Changed events. A money change also recomputes the balance. Update runs
 * every frame to pulse the headquarters button and to enable the money context menu only while the
 * Cheats setting is on. The static Current is set at the end of Awake and cleared in OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Audio;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Windows;
using ContextMenu = QuateRel.UI.ContextMenu;

namespace QuateRel.Game.UI.ModernUI
{
	public class CompanySummary : MonoBehaviour
	{
		public Text BalanceIndicatorText;
		public Text BalanceText;
		public Button BudgetButton;

		public Color NegativeBalanceColor;
		public Color NegativeMoneyColor;
		public Color NeutralBalanceColor;

		public Button CompanyButton;
		public Panel CompanyButtonGraphic;
		public Graphic CompanyButtonText;
		public Color PositiveBalanceColor;
		public Color PositiveMoneyColor;
		public Text MoneyText;
		public Transform VehicleReplacementButtonContainer;
		public Transform FleetButtonContainer;

		private BudgetSummaryWindow _budgetSummaryWindow;
		private ContextMenuTarget _cheatMenu;

		public static CompanySummary Current { get; private set; }

		public void Awake()
		{
			Tooltip.For(CompanyButtonGraphic, S.Headquarters).LockAbove(0);

			// Painted before subscribing, so the readouts are correct on the first frame even if
			// no money change ever fires.
			OnMoneyChanged();

			Company.Current.MoneyChanged += OnMoneyChanged;
			LazyManager<BudgetSettings>.Current.Changed += InvalidateBalance;
			// Created once and reused: OnMoneyAreaClick toggles this same window, and
			// ShowBudgetSummaryWindow shows or highlights it.
			_budgetSummaryWindow = BudgetSummaryWindow.Create();

			AddCheatsMenu();

			AddTooltip(FleetButtonContainer, S.Fleet, Manager<Settings>.Current.FleetKey);
			AddTooltip(VehicleReplacementButtonContainer, S.VehicleReplacement, Manager<Settings>.Current.VehicleReplacementKey);
			AddTooltip(CompanyButton, S.Headquarters, Manager<Settings>.Current.HeadquartersKey);
			AddTooltip(BudgetButton, S.BudgetSummaryTooltip, Manager<Settings>.Current.BudgetSummaryKey);

			Current = this;
		}
		public void OnCompanyIconClick()
		{
			CompanyWindow.ShowUnique(Company.Current);
		}
		public void OnFleetButtonClick()
		{
			FleetWindow.ShowUnique();
		}
		public void OnMoneyAreaClick()
		{
			if (_budgetSummaryWindow.IsVisible)
			{
				_budgetSummaryWindow.Hide();
			}
			else
			{
				_budgetSummaryWindow.Show();
			}
		}
		public void OnVehicleReplacementButtonClick()
		{
			VehicleReplacementWindow.ShowUnique();
		}
		public void ShowBudgetSummaryWindow()
		{
			_budgetSummaryWindow.ShowOrHighlight();
		}

		private static void AddTooltip(Component target, DisplayString text, Hotkey hotkey)
		{
			Tooltip.For(target, () => StringHelper.FormatWithHotkeyString(text, hotkey)).LockAbove(0);
		}
		/// <summary>
		/// While HeadquartersFlag is set, the brightness (V) of the company color pulses. sin(time
		/// × 6) is mapped from [-1, 1] to [0, 1] and scaled by 0.3, so V drops by 0 to 0.3 with a
		/// period of 2π/6 ≈ 1.05 s. Otherwise the plain color is returned.
		/// </summary>
		private static Color GetCompanyButtonColor()
		{
			var color = Company.Current.Color;

			if (Company.Current.HeadquartersFlag)
			{
				var hsv = new HSV(color);
				hsv.V -= 0.3f * Mathf.InverseLerp(-1, 1, Mathf.Sin(Time.unscaledTime * 6));

				return hsv;
			}

			return color;
		}
		private void AddCheatsMenu()
		{
			_cheatMenu = ContextMenu.For(transform.Find("Budget"), menu =>
			{
				menu.AddItem("Add " + UIFormat.Money.Format(1000000), () => Company.Current.AddMoney(1000000, BudgetItem.Other, true), null);
				menu.AddItem("Remove " + UIFormat.Money.Format(1000000), () => Company.Current.AddMoney(-1000000, BudgetItem.Other, true), null);
				menu.AddItem("Set ∞", () => Company.Current.SetMoney(double.PositiveInfinity, true));
				menu.AddItem("Set custom…", () =>
				{
					// The prefilled value is money converted by ExchangeRate and rounded, and the
					// parsed result is divided back by the same rate. For example, with a rate of
					// 2, a stored 500 shows as 1000, and entering 1000 stores 500.
					InputDialog.ShowFor("Enter new value:", Math.Round(Company.Current.Money * UIFormat.Money.ExchangeRate).ToString(), UnityEngine.UI.InputField.CharacterValidation.Integer, value =>
					{
						if (double.TryParse(value, out var result))
						{
							Company.Current.SetMoney(result / UIFormat.Money.ExchangeRate, true);
						}
						else
						{
							OverlayMessage.ShowStacked("Value can't be processed", 2);
						}
					});
				});
			});
		}
		private void InvalidateBalance()
		{
			SetBalance(LazyManager<BudgetSettings>.Current.CalculateTotal(Company.Current.CurrentBudgetPeriod));
		}
		private void OnDestroy()
		{
			Current = null;
		}
		private void OnMoneyChanged()
		{
			SetMoney(Company.Current.Money);

			InvalidateBalance();
		}
		/// <summary>
		/// Zero and positive balances share one indicator glyph and differ only in color; a
		/// negative balance gets its own glyph.
		/// </summary>
		private void SetBalance(double balance)
		{
			BalanceText.text = UIFormat.Money.Format(balance);

			if (balance == 0)
			{
				BalanceText.color = NeutralBalanceColor;
				BalanceIndicatorText.color = NeutralBalanceColor;
				BalanceIndicatorText.text = "\uE934";
			}
			else if (balance > 0)
			{
				BalanceText.color = PositiveBalanceColor;
				BalanceIndicatorText.color = PositiveBalanceColor;
				BalanceIndicatorText.text = "\uE934";
			}
			else
			{
				BalanceText.color = NegativeBalanceColor;
				BalanceIndicatorText.color = NegativeBalanceColor;
				BalanceIndicatorText.text = "\uE92F";
			}
		}
		private void SetMoney(double money)
		{
			MoneyText.text = UIFormat.Money.Format(money);

			// Zero counts as positive here, whereas SetBalance gives zero a separate neutral
			// color.
			if (money >= 0)
			{
				MoneyText.color = PositiveMoneyColor;
			}
			else
			{
				MoneyText.color = NegativeMoneyColor;
			}
		}
		private void Update()
		{
			CompanyButtonGraphic.color = GetCompanyButtonColor();
			CompanyButtonText.color = Company.Current.ContrastColor;

			_cheatMenu.enabled = (bool)Manager<Settings>.Current.Cheats;
		}

	}
}
