using System;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Notifications;
using QuateRel.Serialization;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel
{
    /// <summary>
    /// A transport company: its name and colour, money, loans, monthly budget and headquarters.
    /// Money runs through AddMoney so every change is booked in the current budget period. At the
    /// end of each game month the periods roll over, loan interest is charged and a negative
    /// balance moves the company towards bankruptcy.
    /// </summary>
    public class Company
    {
        /// <summary>
        /// Months in a row with a negative balance after which the company goes bankrupt.
        /// </summary>
        private const int BankruptcyMonths = 3;

        private const double BaseLoanStep = 500000;
        private const int BaseMaxLoanCount = 10;
        private const double YearlyLoanInterest = 0.05;

        private Color _color;
        private int _lastMonth = -1;
        private bool _moneyDirty;
        private string _name;
        private int _negativeMonths;
        private float _nextUpgradeCheckTime;

        public Company(byte id, string name, Color color, double money)
        {
            Id = id;
            _name = name;
            _color = color;
            Money = money;
        }

        /// <summary>
        /// Reads a company in the order Write writes it.
        /// </summary>
        public Company(StateBinaryReader reader)
        {
            Id = reader.ReadByte();
            _name = reader.ReadString();
            _color = reader.ReadColor();
            Money = reader.ReadDouble();
            LoanCount = reader.ReadInt();
            Cheater = reader.ReadBool();
            HeadquartersFlag = reader.ReadBool();
            _lastMonth = reader.ReadInt();
            _negativeMonths = reader.ReadInt();
            CurrentBudgetPeriod.Read(reader);
            PreviousBudgetPeriod.Read(reader);
        }

        public event Action Bankrupted;

        public event Action<Building> BuildingAdded;

        public event Action ColorChanged;

        public event Action MoneyChanged;

        public event Action NameChanged;

        public static Company Current => Manager<CompanyManager>.Current.CurrentCompany;

        /// <summary>
        /// Set once money was edited through the debug menu; saves remember it.
        /// </summary>
        public bool Cheater { get; private set; }

        public Color Color
        {
            get => _color;
            set
            {
                if (_color != value)
                {
                    _color = value;
                    ColorChanged?.Invoke();
                }
            }
        }

        public Color ContrastColor => ColorHelper.GetContrastForegroundColor(_color);

        public BudgetPeriod CurrentBudgetPeriod { get; } = new BudgetPeriod();

        public bool HasInfiniteMoney => double.IsPositiveInfinity(Money) || (WorldSettings.Current != null && WorldSettings.Current.InfiniteMoney);

        public Headquarters Headquarters { get; private set; }

        /// <summary>
        /// Raised when the headquarters became upgradable; the company window clears it.
        /// </summary>
        public bool HeadquartersFlag { get; set; }

        public byte Id { get; }

        public double Loan => LoanCount * LoanStep;

        public int LoanCount { get; private set; }

        /// <summary>
        /// Amount of one loan unit; borrowing and repaying go in these steps.
        /// </summary>
        public double LoanStep => LazyManager<InflationManager>.Current.InflateExpenses(BaseLoanStep);

        public double MaxLoan => MaxLoanCount * LoanStep;

        public int MaxLoanCount => Mathf.Max(1, Mathf.RoundToInt(BaseMaxLoanCount * (WorldSettings.Current?.LoanMultiplier ?? 1f)));

        public double Money { get; private set; }

        public string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    NameChanged?.Invoke();
                }
            }
        }

        public BudgetPeriod PreviousBudgetPeriod { get; } = new BudgetPeriod();

        /// <summary>
        /// Money less the loan, plus what the company's buildings and vehicles are worth.
        /// </summary>
        public double Value
        {
            get
            {
                var value = Money - Loan;
                var buildings = LazyManager<BuildingManager>.Current.GetAll(this);
                for (var i = 0; i < buildings.Count; i++)
                {
                    value += buildings[i].Price;
                }

                var units = LazyManager<TrackUnitManager>.Current.GetAll(this);
                for (var i = 0; i < units.Count; i++)
                {
                    if (units[i] is Vehicle vehicle)
                    {
                        value += vehicle.GetPrice(true);
                    }
                }

                return value;
            }
        }

        /// <summary>
        /// Adds (or, when negative, takes) money and books it under the budget item. isExpense, when
        /// given, fixes the direction whatever the sign: an expense always takes money, an income
        /// always adds it. A single event raises MoneyChanged at once; other changes are gathered
        /// and reported once per frame.
        /// </summary>
        public void AddMoney(double value, BudgetItem budgetItem, bool singleEvent = false, bool? isExpense = null)
        {
            if (value == 0 || double.IsNaN(value))
            {
                return;
            }

            if (isExpense.HasValue)
            {
                value = isExpense.Value ? -Math.Abs(value) : Math.Abs(value);
            }

            CurrentBudgetPeriod.Add(budgetItem, value);
            Money += value;

            if (singleEvent)
            {
                _moneyDirty = false;
                MoneyChanged?.Invoke();
            }
            else
            {
                _moneyDirty = true;
            }
        }

        public void Borrow(int count)
        {
            if (!CanBorrow(count))
            {
                throw new InvalidOperationException("Can't borrow " + count + " loan steps.");
            }

            LoanCount += count;
            Money += LoanStep * count;
            MoneyChanged?.Invoke();
        }

        public bool CanBorrow(int count) => count > 0 && LoanCount + count <= MaxLoanCount;

        public bool CanRepay(int count) => count > 0 && count <= LoanCount && HasEnoughMoney(LoanStep * count);

        public bool HasEnoughMoney(double price) => price <= 0 || HasInfiniteMoney || Money >= price;

        public void Repay(int count)
        {
            if (!CanRepay(count))
            {
                throw new InvalidOperationException("Can't repay " + count + " loan steps.");
            }

            LoanCount -= count;
            Money -= LoanStep * count;
            MoneyChanged?.Invoke();
        }

        /// <summary>
        /// Sets the balance directly. A cheat (debug menu) marks the company as a cheater.
        /// </summary>
        public void SetMoney(double money, bool cheat)
        {
            Money = money;
            if (cheat)
            {
                Cheater = true;
            }

            MoneyChanged?.Invoke();
        }

        public override string ToString() => $"[{Id}] {Name}";

        public void Write(StateBinaryWriter writer)
        {
            writer.WriteByte(Id);
            writer.WriteString(_name ?? string.Empty);
            writer.WriteColor(_color);
            writer.WriteDouble(Money);
            writer.WriteInt(LoanCount);
            writer.WriteBool(Cheater);
            writer.WriteBool(HeadquartersFlag);
            writer.WriteInt(_lastMonth);
            writer.WriteInt(_negativeMonths);
            CurrentBudgetPeriod.Write(writer);
            PreviousBudgetPeriod.Write(writer);
        }

        internal void OnLateUpdate()
        {
            if (_moneyDirty)
            {
                _moneyDirty = false;
                MoneyChanged?.Invoke();
            }
        }

        internal void OnUpdate()
        {
            var date = LazyManager<TimeManager>.Current.DateTime;
            var month = date.Year * 12 + date.Month;
            if (_lastMonth < 0)
            {
                _lastMonth = month;
            }
            else if (month != _lastMonth)
            {
                _lastMonth = month;
                OnMonthPassed();
            }

            // The company value sums every building and vehicle, so the upgrade check runs once a
            // second rather than every frame.
            if (!HeadquartersFlag && Headquarters != null && Time.unscaledTime >= _nextUpgradeCheckTime)
            {
                _nextUpgradeCheckTime = Time.unscaledTime + 1f;
                HeadquartersFlag = Headquarters.CanUpgrade();
            }
        }

        internal void RaiseBuildingAddedEvent(Building building)
        {
            if (building is Headquarters headquarters)
            {
                Headquarters = headquarters;
            }

            BuildingAdded?.Invoke(building);
        }

        internal void RaiseBuildingRemovedEvent(Building building)
        {
            if (building == Headquarters)
            {
                Headquarters = null;
            }
        }

        /// <summary>
        /// Charges a month of loan interest, rolls the budget periods and checks for bankruptcy.
        /// </summary>
        private void OnMonthPassed()
        {
            if (LoanCount > 0)
            {
                var interest = Loan * YearlyLoanInterest / 12 * (WorldSettings.Current?.LoanInterestMultiplier ?? 1f);
                AddMoney(-Helper.RoundMoney(interest), BudgetItem.LoanInterest, true);
            }

            PreviousBudgetPeriod.Reset();
            var items = CurrentBudgetPeriod.Items;
            for (var i = 0; i < items.Count; i++)
            {
                PreviousBudgetPeriod.Add(items[i], CurrentBudgetPeriod.Get(items[i]));
            }

            CurrentBudgetPeriod.Reset();

            if (this != Current || HasInfiniteMoney)
            {
                return;
            }

            var notifications = Manager<NotificationManager>.Current;
            if (Money < 0)
            {
                _negativeMonths++;
                if (_negativeMonths > BankruptcyMonths)
                {
                    Bankrupted?.Invoke();
                }
                else if (_negativeMonths == BankruptcyMonths)
                {
                    notifications.PushCritical(S.NotificationCompanyBankruptcyCriticalTitle, S.NotificationCompanyBankruptcyCriticalMessage, null, FontIcon.FaSolid("\uF071"));
                }
                else
                {
                    notifications.PushWarning(S.NotificationCompanyBankruptcyWarning, S.NotificationCompanyBankruptcyWarningMessage, null, FontIcon.FaSolid("\uF071"));
                }
            }
            else if (_negativeMonths > 0)
            {
                _negativeMonths = 0;
                notifications.Push(S.NotificationCompanyBankruptcyAvoidedTitle, S.NotificationCompanyBankruptcyAvoidedMessage, null, FontIcon.FaSolid("\uF058"));
            }
        }
    }
}
