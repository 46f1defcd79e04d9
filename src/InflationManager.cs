/*
 * Keeps expense and income multipliers that grow in steps with in-game time and applies them to
 * money values, rounding through Helper.RoundMoney. Both are recomputed on initialize and on every
 * update from TimeManager's date and WorldSettings' InflationMultiplier.
 */
using System;
using UnityEngine;

namespace QuateRel
{
    public class InflationManager : LazyManager<InflationManager>
    {
        private const int Days = 30 * 3;
        private const int MaxTotalDays = 365 * 100;

        public double ExpensesInflation { get; private set; }
        public double IncomeInflation { get; private set; }

        public double InflateExpenses(double value) => Helper.RoundMoney(value * ExpensesInflation);

        public double InflateIncome(double value) => Helper.RoundMoney(value * IncomeInflation);

        protected override void OnInitialize() => InvalidateInflation();

        protected override void OnUpdate()
        {
            InvalidateInflation();

            if (DebugSettings.Inflation)
            {
                GUIHelper.Draw(() =>
                {
                    GUILayout.TextArea(
                        $"ExpensesInflation: {ExpensesInflation}\n" +
                        $"IncomeInflation: {IncomeInflation}");
                });
            }
        }

        private double GetInflation(double valuePerYear)
        {
            // Days since DateTime's minimum value, capped at 100 years, so inflation stops growing
            // after that.
            var days = Mathf.Min(
                (int) (LazyManager<TimeManager>.Current.DateTime - default(DateTime)).TotalDays,
                MaxTotalDays);

            var integerDays = days / Days;

            // Growth is linear in whole 90-day steps: at 200 days with multiplier 1, integerDays
            // is 2 and expenses give 1 + 2 × 0.06 × 90/365 ≈ 1.0296.
            return 1 + integerDays * (valuePerYear * (Days / 365f));
        }

        private void InvalidateInflation()
        {
            ExpensesInflation = GetInflation(0.06d * WorldSettings.Current.InflationMultiplier);
            IncomeInflation = GetInflation(0.04d * WorldSettings.Current.InflationMultiplier);
        }
    }
}
