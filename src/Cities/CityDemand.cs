/*
 * Models one store's demand for a single item in a city: stock, price, satisfaction and level.
 * While the region is unlocked, OnUpdate calls Invalidate. Invalidate refreshes the oversupply
 * flag on every call, drifts the price multiplier and re-checks the level every 900 world-time
 * units, and drains stock and rescores satisfaction every 30 units. SellClamped fills Count, and
 * InvalidateSupply drains it against daily demand. The resulting satisfaction average drives
 * levelling up, down or toward closing. OnAddedToCityDemandCollection and
 * OnRemovedFromCityDemandCollection hook and unhook headquarters price events, and Write and Read
 * share one field order.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using QuateRel;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.Localization;
using QuateRel.Notifications;
using QuateRel.Serialization;
using QuateRel.UI;

namespace QuateRel.Cities;

[SchemaVersion(1)]
public class CityDemand
{
    private const int InvalidateLevelDays = 30;

    private const int InvalidatePriceDays = 30;

    /// <summary>
    /// Closing warning value at which InvalidateLevel removes the store; DaysToClosing counts down
    /// toward it.
    /// </summary>
    private const int MaxClosingWarningValue = 9;

    private const int MinLevel = 1;

    /// <summary>
    /// A sum above zero marks the demand oversupplied; SellClamped adds 1 whenever a sale fills
    /// capacity, and TryLevelUp clears it.
    /// </summary>
    private readonly TimeSpanCounterInt _oversupplyCounter = new(30);

    /// <summary>
    /// Collects every change made through the Price setter; PriceDelta is its sum.
    /// </summary>
    private readonly TimeSpanCounterDouble _priceDeltaCounter = new(30);

    /// <summary>
    /// InvalidateSupply writes each day's fill ratio into slot 0, and Satisfaction is the clamped
    /// average of the counter.
    /// </summary>
    private readonly TimeSpanCounterFloat _satisfactionCounter = new(45);

    /// <summary>
    /// Units consumed by InvalidateSupply in the current month; Supply reads it, so RemainingDemand
    /// falls as the month's demand is met.
    /// </summary>
    private readonly PeriodCounterInt _supplyCounter = new(Period.Month);

    /// <summary>
    /// Offset added to every GetPopulation threshold, chosen in the constructor relative to the
    /// city's population at creation.
    /// </summary>
    private int _basePopulation;

    private float _basePriceMultiplier;

    private float _capacityMultiplier;

    /// <summary>
    /// Consecutive 900-unit level checks spent at MinLevel with grade D; 3 and 6 send warnings,
    /// MaxClosingWarningValue removes the store, and Fund resets it to 0.
    /// </summary>
    private int _closingWarningValue;

    private int _count;

    private float _demandMultiplier;

    private int _level;

    private double _price;

    private float _priceMultiplier;

    private QuickRandom _random;

    private CityStoreSpawnInfo _recipe;

    public CityDemand(City city, CityStoreSpawnInfo recipe, Store store)
    {
        _random = new QuickRandom(WorldSettings.Current.Seed);
        // Reseeding with the store position makes every draw below deterministic per store for a
        // given world seed; adding or reordering draws shifts all later values.
        _random.SetSeed(store.Position);
        City = city;
        Store = store;
        _recipe = recipe;
        // During city initialization the birthday is pushed back by up to 2700 units, three
        // 900-unit periods; Birthday is passed to each OncePerWorldTime check and used by the
        // closing countdown.
        Birthday = LazyManager<TimeManager>.Current.WorldTime - (city.Initializing ? 2700f * _random.UnitFloat() : 0f);
        Owner = LazyManager<NamesProvider>.Current.GetPerson();
        _demandMultiplier = _random.RangeFloat(0.85f, 1.15f);
        _capacityMultiplier = _random.RangeFloat(1.2f, 1.8f);
        _basePriceMultiplier = _random.RangeFloat(0.9f, 1.1f);
        _priceMultiplier = 1f;
        // Set before the next line, which reads Level.
        Level = 2;
        // _basePopulation is still 0 here, so GetPopulation returns raw thresholds; subtracting a
        // point 25 to 50 percent of the way from the level-2 to the level-3 threshold places the
        // city's current population at that fraction between the adjusted thresholds, e.g. t = 0.4
        // puts it 40 percent of the way to the level-3 requirement.
        _basePopulation = city.Population - (int)Mathf.Lerp(GetPopulation(Level), GetPopulation(Level + 1), _random.RangeFloat(0.25f, 0.5f));
        // Every slot gets the same value from 0 to 0.4, so the first average equals it.
        _satisfactionCounter.SetAll(_random.RangeFloat(0f, 0.4f));
        Satisfaction = GetSatisfaction();
        // Assigned to the field rather than Price, so the initial price is not recorded as a price
        // delta.
        _price = GetPrice();
        TryCreateIndicator();
    }

    public CityDemand(City city, StateBinaryReader reader)
    {
        City = city;
        Read(reader);
        TryCreateIndicator();
    }

    public TimeSpanCounterInt DeliveredCounter { get; } = new(30);

    public TimeSpanCounterDouble MoneyEarnedCounter { get; } = new(30);

    public bool AcceptsFunding => _closingWarningValue >= 3;

    public float Birthday { get; private set; }

    public int Capacity => Helper.CeilToInt(Demand * _capacityMultiplier, 5);

    public City City { get; private set; }

    public int Count
    {
        get => _count;
        // Negative values clamp to 0, so draining more than is stocked leaves 0.
        private set => _count = Mathf.Max(value, 0);
    }

    /// <summary>
    /// Spreads monthly demand over the current calendar month, rounding up: demand 100 in a 30-day
    /// month gives 4 per day.
    /// </summary>
    public int DailyDemand => Mathf.CeilToInt(Demand / (float)GetDaysInMonth());

    /// <summary>
    /// Counts the remaining 900-unit periods up to 9 as 30 days each, never below 1: at value 6 and
    /// halfway through a period, (9 - 6.5) * 30 = 75 days.
    /// </summary>
    public int DaysToClosing => Mathf.Max(Mathf.CeilToInt((MaxClosingWarningValue - GetPreciseClosingWarningValue()) * 30f), 1);

    public bool Debug { get; set; }

    public int Demand => GetDemand(Level);

    public double FundPrice => LazyManager<InflationManager>.Current.InflateExpenses(Helper.LevelToValue(_closingWarningValue * 5000, 1.75, Tier + 1));

    public DemandIndicator Indicator { get; private set; }

    public bool IsOversupplied { get; private set; }

    public int IsOversuppliedDays => _oversupplyCounter.Days;

    public Item Item => _recipe.Item;

    public int Level
    {
        get => _level;
        // Clamped at MinLevel, which is how TryChangeLevel detects a blocked level-down.
        private set => _level = Mathf.Max(value, MinLevel);
    }

    public int LevelDecreaseValue { get; private set; }

    public int LevelIncreaseValue { get; private set; }

    public Person Owner { get; private set; }

    public double Price
    {
        get => _price;
        private set
        {
            // Only real changes are recorded, and the delta is taken from the old value before it
            // is overwritten.
            if (_price != value)
            {
                _priceDeltaCounter.Add(value - _price);
                _price = value;
            }
        }
    }

    public double PriceDelta => _priceDeltaCounter.Sum();

    public int PriceDeltaDays => _priceDeltaCounter.Days;

    public int RemainingCapacity => Mathf.Max(Capacity - Count, 0);

    public int RemainingDemand => Mathf.Max(Demand - Supply, 0);

    /// <summary>
    /// Truncates Birthday to a multiple of 30 units (900 / 30); the int cast truncates toward zero,
    /// so 95 gives 90 and -95 gives -90.
    /// </summary>
    public float RoundedBirthday => (int)(Birthday * (30f / 900f)) / (30f / 900f);

    public float Satisfaction { get; set; }

    public Grade SatisfactionGrade => GradeHelper.ToGrade(Satisfaction);

    public Store Store { get; set; }

    public int Supply => _supplyCounter.CurrentValue;

    public int Tier => _recipe.Tier;

    public void Fund()
    {
        SetClosingWarningValue(0);
    }

    public int GetDemand(int level)
    {
        // The exponent is 1 at level 2 and grows by 1/12 per level: recipe demand 100 with both
        // multipliers at 1 gives 125 at level 2 and about 183.5 before rounding at level 3.
        return (int)Helper.RoundTo(Mathf.Pow(_recipe.Demand * _demandMultiplier, 1f + (level - 2) / 12f) * 1.25f * WorldSettings.Current.DemandMultiplier, 5f);
    }

    public int GetPopulation(int level)
    {
        return _basePopulation + Mathf.RoundToInt((float)Helper.LevelToValue(450.0, 1.3999999761581421, level));
    }

    public void OnAddedToCityDemandCollection()
    {
        // Subscribes first, then replays the current headquarters as a change from null so its
        // price handler is attached and the price refreshed.
        City.HeadquartersChanged += OnCityHeadquartersChanged;
        OnCityHeadquartersChanged(City, null, City.Headquarters);
    }

    public void OnRemovedFromCityDemandCollection()
    {
        City.HeadquartersChanged -= OnCityHeadquartersChanged;
        // Replays the headquarters as changing to null, which detaches the handler and reprices
        // without a headquarters multiplier.
        OnCityHeadquartersChanged(City, City.Headquarters, null);
    }

    public void OnUpdate()
    {
        // Demands in regions that are not unlocked do not advance at all.
        if (City.Region.State != RegionState.Unlocked)
        {
            return;
        }

        // The debug setting divides every period in Invalidate by 50.
        Invalidate(DebugSettings.ReactiveCityDemands ? 50 : 1);
    }

    public void PushNotification(NotificationPriority priority, string icon, string title, string message)
    {
        Manager<NotificationManager>.Current.Push(priority, title, message, new GoToDemandNotificationAction(Store), FontIcon.FaSolid(icon));
    }

    public int SellClamped(int count, bool preview)
    {
        // Clamping to remaining capacity means a sale never overfills; with preview set only this
        // clamped amount is returned and no state changes.
        count = Mathf.Clamp(count, 0, RemainingCapacity);
        if (!preview)
        {
            Count += count;
            if (RemainingCapacity == 0)
            {
                // A sale that fills capacity adds to the oversupply counter, which the next
                // InvalidateIsOversupplied turns into a 0.6 price factor.
                _oversupplyCounter.Add(1);
            }

            // Earned at the current price, which may already carry the oversupply factor.
            var moneyEarned = count * Price;
            // Checked before DeliveredCounter.Add so the first delivery ever still sees a lifetime
            // of 0.
            if (DeliveredCounter.Lifetime == 0)
            {
                PushNotification(NotificationPriority.Default, "\uF54E", S.NotificationFirstSupplyTitle, S.NotificationFirstSupplyMessage.Format(Store.DisplayName, CityDemandHelper.GetItemName(Item)));
            }

            DeliveredCounter.Add(count);
            MoneyEarnedCounter.Add(moneyEarned);
            // Totals go to both this demand and its city.
            City.DeliveredCounter.Add(count);
            City.MoneyEarnedCounter.Add(moneyEarned);
        }

        return count;
    }

    public void TryCreateIndicator()
    {
        if (Indicator == null)
        {
            Indicator = DemandIndicator.For(this);
        }
    }

    public bool TryLevelDown()
    {
        if (!TryChangeLevel(-1))
        {
            return false;
        }

        // Resets both streaks and the closing counter directly, bypassing the saved notification
        // SetClosingWarningValue would send; the decrease notice then respects ShouldSendWarnings.
        LevelIncreaseValue = 0;
        LevelDecreaseValue = 0;
        _closingWarningValue = 0;
        if (ShouldSendWarnings())
        {
            PushNotification(NotificationPriority.Default, "\uF103", S.DemandDecreased, S.DemandDecreasedMessage.Format(City.Name, CityDemandHelper.GetItemName(Item)));
        }

        return true;
    }

    public bool TryLevelUp()
    {
        if (!TryChangeLevel(1))
        {
            return false;
        }

        LevelIncreaseValue = 0;
        LevelDecreaseValue = 0;
        _closingWarningValue = 0;
        // Clearing the oversupply counter lets IsOversupplied drop on the next update, restoring
        // the full price.
        _oversupplyCounter.SetAll(0);
        // Unlike a level-down, this notification ignores the warnings setting.
        PushNotification(NotificationPriority.Default, "\uF102", S.DemandIncreased, S.DemandIncreasedMessage.Format(City.Name, CityDemandHelper.GetItemName(Item)));
        return true;
    }

    public void Write(StateBinaryWriter writer)
    {
        // Field order must match Read exactly; a change here needs the same change there.
        _random.Write(writer);
        writer.WriteBuilding(Store);
        writer.WriteInt(_recipe.AssetId);
        writer.WriteFloat(Birthday);
        writer.WriteInt(_basePopulation);
        writer.WriteFloat(_demandMultiplier);
        writer.WriteFloat(_capacityMultiplier);
        writer.WriteFloat(_basePriceMultiplier);
        writer.WriteFloat(_priceMultiplier);
        writer.WriteDouble(_price);
        writer.WriteInt(Count);
        writer.WriteBool(IsOversupplied);
        writer.WriteInt(Level);
        writer.WriteInt(LevelIncreaseValue);
        writer.WriteInt(LevelDecreaseValue);
        writer.WriteInt(_closingWarningValue);
        _satisfactionCounter.Write(writer);
        writer.WriteFloat(Satisfaction);
        _supplyCounter.Write(writer);
        _oversupplyCounter.Write(writer);
        _priceDeltaCounter.Write(writer);
        DeliveredCounter.Write(writer);
        MoneyEarnedCounter.Write(writer);
        writer.WritePerson(Owner);
    }

    private int GetDaysInMonth()
    {
        var dateTime = LazyManager<TimeManager>.Current.DateTime;
        return DateTime.DaysInMonth(dateTime.Year, dateTime.Month);
    }

    private float GetPreciseClosingWarningValue()
    {
        const float monthDuration = 899.99994f;
        // Adds the fraction of the current 900-unit period elapsed since Birthday, so the closing
        // countdown moves smoothly between level checks.
        return _closingWarningValue + (LazyManager<TimeManager>.Current.WorldTime - Birthday) / monthDuration % 1f;
    }

    private double GetPrice()
    {
        // Without a headquarters the multiplier is 1.
        var demandPriceMultiplier = City.Headquarters != null ? City.Headquarters.DemandPriceMultiplier : 1f;
        var oversupplyMultiplier = IsOversupplied ? 0.6f : 1f;
        // Product of recipe price, item multiplier, the random base and drifting multipliers, the
        // headquarters and oversupply factors and the world income multiplier, then inflated.
        return LazyManager<InflationManager>.Current.InflateIncome(_recipe.Price * _recipe.Item.PriceMultiplier * _basePriceMultiplier * _priceMultiplier * demandPriceMultiplier * oversupplyMultiplier * WorldSettings.Current.IncomeMultiplier);
    }

    private float GetSatisfaction()
    {
        return Mathf.Clamp01(_satisfactionCounter.Average());
    }

    private void Invalidate(int timeScale)
    {
        // Runs on every call so oversupply reacts to sales without waiting for a period.
        InvalidateIsOversupplied();
        if (LazyManager<TimeManager>.Current.OncePerWorldTime(899.99994f / timeScale, Birthday))
        {
            InvalidatePriceMultiplier();
        }

        // Supply runs before satisfaction so the day's fill ratio counts in the new average.
        if (LazyManager<TimeManager>.Current.OncePerWorldTime(29.999998f / timeScale, Birthday))
        {
            InvalidateSupply();
            InvalidateSatisfaction();
        }

        // Comes after the satisfaction update in the same call, so the level check sees the fresh
        // grade.
        if (LazyManager<TimeManager>.Current.OncePerWorldTime(899.99994f / timeScale, Birthday))
        {
            InvalidateLevel();
        }
    }

    private void InvalidateIsOversupplied()
    {
        var isOversupplied = IsOversupplied;
        // Any positive sum in the counter marks the demand oversupplied.
        IsOversupplied = _oversupplyCounter.Sum() > 0;
        if (isOversupplied != IsOversupplied)
        {
            // Repricing on both transitions applies or removes the 0.6 factor.
            InvalidatePrice();
        }

        // Fires only on the false-to-true transition and only when oversupply warnings are
        // enabled.
        if (!isOversupplied && IsOversupplied && LazyManager<NotificationSettings>.Current.DemandOversuppliedWarnings)
        {
            PushNotification(NotificationPriority.Default, "\uF468", S.DemandOversupplied, S.DemandOversuppliedMessage.Format(CityDemandHelper.GetItemName(Item)));
        }
    }

    private void InvalidateLevel()
    {
        var grade = SatisfactionGrade;
        // Grades above C extend the increase streak and anything else resets it; grades below C do
        // the same for the decrease streak, so grade C resets both.
        LevelIncreaseValue = grade > Grade.C ? LevelIncreaseValue + 1 : 0;
        LevelDecreaseValue = grade < Grade.C ? LevelDecreaseValue + 1 : 0;
        // Checks with good grades needed: 3 up to level 2, then Level + 1, e.g. 5 at level 4.
        var requiredIncreaseValue = Mathf.Max(Level + 1, 3);
        // The city must also have reached the next level's population threshold; a successful
        // level change ends the check.
        if (LevelIncreaseValue >= requiredIncreaseValue && City.Population >= GetPopulation(Level + 1) && TryLevelUp())
        {
            return;
        }

        // Four consecutive checks below C drop a level; at MinLevel TryLevelDown fails and
        // evaluation continues to the closing logic.
        if (LevelDecreaseValue >= 4 && TryLevelDown())
        {
            return;
        }

        if (!WorldSettings.Current.DemandsNeverClose)
        {
            // The closing counter grows only at MinLevel with grade D and resets otherwise; when
            // the world disables closing it is left untouched.
            SetClosingWarningValue(Level == MinLevel && grade == Grade.D ? _closingWarningValue + 1 : 0);
        }

        if (_closingWarningValue >= 3)
        {
            // At 9 the store is removed, with the closing notice sent before removal.
            if (_closingWarningValue >= MaxClosingWarningValue)
            {
                if (ShouldSendWarnings())
                {
                    PushNotification(NotificationPriority.Critical, "\uF103", S.DemandClosed, S.DemandClosedMessage.Format(City.Name, CityDemandHelper.GetItemName(Item)));
                }

                Store.Remove(true);
            }
            else if (_closingWarningValue is 3 or 6 && ShouldSendWarnings())
            {
                // Warnings go out only at exactly 3 and 6, subject to ShouldSendWarnings.
                PushNotification(NotificationPriority.Warning, "\uF103", S.DemandClosing, S.DemandClosingMessage.Format(City.Name, CityDemandHelper.GetItemName(Item)));
            }
        }
    }

    private void InvalidatePrice()
    {
        Price = GetPrice();
    }

    private void InvalidatePriceMultiplier()
    {
        // Steps the multiplier by a seeded multiple of 0.05, kept within 0.75 to 1.25, then
        // reprices.
        _priceMultiplier = Mathf.Clamp(_priceMultiplier + _random.RangeInt(-1, 2) * 0.05f, 0.75f, 1.25f);
        InvalidatePrice();
    }

    private void InvalidateSatisfaction()
    {
        // The grade before the update is kept so the indicator is redrawn only when the grade
        // changes.
        var grade = SatisfactionGrade;
        Satisfaction = GetSatisfaction();
        if (grade != SatisfactionGrade && Indicator != null)
        {
            Indicator.MarkContentDirty();
        }
    }

    private void InvalidateSupply()
    {
        var dailyDemand = DailyDemand;
        // Today's target is daily demand, capped by what is left of the month's demand.
        var value = Mathf.Min(dailyDemand, RemainingDemand);
        // Only stocked units can be consumed: a target of 4 with Count 3 consumes 3.
        var supplied = Mathf.Min(Mathf.Min(value, Count), RemainingDemand);
        Count -= supplied;
        _supplyCounter.Add(supplied);
        // Slot 0 gets the fill ratio, 0.75 in that example; once the month's demand is met the
        // target is 0 and the day scores 1.
        _satisfactionCounter.Set(0, value > 0 ? Mathf.Clamp01(supplied / (float)Mathf.Max(value)) : 1f);
    }

    private void OnCityHeadquartersChanged(City city, Headquarters oldValue, Headquarters newValue)
    {
        // Moves the price subscription from the old headquarters to the new one, then reprices for
        // the new multiplier.
        if (oldValue != null)
        {
            oldValue.DemandPriceMultiplierChanged -= OnHeadquartersDemandPriceMultiplierChanged;
        }

        if (newValue != null)
        {
            newValue.DemandPriceMultiplierChanged += OnHeadquartersDemandPriceMultiplierChanged;
        }

        InvalidatePrice();
    }

    private void OnHeadquartersDemandPriceMultiplierChanged(Headquarters headquarter, float oldValue, float newValue)
    {
        InvalidatePrice();
    }

    private void Read(StateBinaryReader reader)
    {
        _random = new QuickRandom(reader);
        Store = reader.ReadBuilding<Store>();
        _recipe = reader.ReadAsset<CityStoreSpawnInfo>();
        // Fields come back in Write's order; Level and Count pass through their clamping setters.
        Birthday = reader.ReadFloat();
        _basePopulation = reader.ReadInt();
        _demandMultiplier = reader.ReadFloat();
        _capacityMultiplier = reader.ReadFloat();
        _basePriceMultiplier = reader.ReadFloat();
        _priceMultiplier = reader.ReadFloat();
        _price = reader.ReadDouble();
        Count = reader.ReadInt();
        IsOversupplied = reader.ReadBool();
        Level = reader.ReadInt();
        LevelIncreaseValue = reader.ReadInt();
        LevelDecreaseValue = reader.ReadInt();
        _closingWarningValue = reader.ReadInt();
        _satisfactionCounter.Read(reader);
        Satisfaction = reader.ReadFloat();
        _supplyCounter.Read(reader);
        _oversupplyCounter.Read(reader);
        _priceDeltaCounter.Read(reader);
        // Older saves held two monthly counters in this slot; they are read into throwaway objects
        // to keep the stream aligned, leaving DeliveredCounter and MoneyEarnedCounter at their
        // defaults.
        if (SchemaVersion<CityDemand>.AtLeast(1))
        {
            DeliveredCounter.Read(reader);
            MoneyEarnedCounter.Read(reader);
        }
        else
        {
            new PeriodCounterInt(Period.Month).Read(reader);
            new PeriodCounterDouble(Period.Month).Read(reader);
        }

        Owner = reader.ReadPerson();
    }

    private void SetClosingWarningValue(int value)
    {
        // Resetting a nonzero counter, through Fund or InvalidateLevel, sends the saved
        // notification.
        if (value == 0 && _closingWarningValue != 0)
        {
            PushNotification(NotificationPriority.Default, "\uF201", S.NotificationDemandSavedTitle, S.NotificationDemandSavedMessage);
        }

        _closingWarningValue = value;
    }

    private bool ShouldSendWarnings()
    {
        var demandWarnings = LazyManager<NotificationSettings>.Current.DemandWarnings;
        // All sends every warning; SuppliedOnly sends them only for demands that have had at least
        // one delivery.
        return demandWarnings == DemandWarningsLevel.All || demandWarnings == DemandWarningsLevel.SuppliedOnly && DeliveredCounter.Lifetime > 0;
    }

    private bool TryChangeLevel(int delta)
    {
        var level = Level;
        // The level setter clamps at MinLevel, so comparing before and after tells whether the
        // change took effect.
        Level += delta;
        return Level != level;
    }
}
