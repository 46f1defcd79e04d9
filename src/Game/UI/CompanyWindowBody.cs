/*
 * Builds the rows of the company window's middle section and keeps them current. Initialize drops
 * any earlier rows and creates two progression rows and three information rows, then refreshes
 * them at once. Each row gets lambdas that read live game state through the window's company.
 * Later refreshes come from Update on a timer and from OnHeadquatersUpgraded, and all of them pass
 * through Invalidate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// Middle of the company window, shown once a headquarters exists: what the next headquarters
    /// level brings (level, local prices) and the company's size (regions, trains, trucks).
    /// Refreshed once a second and after an upgrade.
    /// </summary>
    public class CompanyWindowBody : MonoBehaviour
    {
        /// <summary>
        /// Holds every row created since the last Initialize, in creation order. Invalidate walks
        /// this list, so a row left out of it is never refreshed.
        /// </summary>
        private readonly List<ICompanyWindowInvalidatableItem> _items = new List<ICompanyWindowInvalidatableItem>();
        private CompanyWindow _window;

        /// <summary>
        /// Runs on every show of the window; the rows are rebuilt each time.
        /// </summary>
        public void Initialize(CompanyWindow window)
        {
            _window = window;
            // Emptied first because Initialize runs on every show; otherwise the list would still
            // hold rows from the earlier show.
            _items.Clear();
            transform.Clear(true);

            // The next-level lambdas show a dash once CanGoUp is false, so at the top level
            // GetDemandPriceMultiplier is never asked for a level past the last.
            AddProgressionItem(S.HeadquartersLevel,
                () => StringHelper.Nicify(Headquarters.Level),
                () => CanGoUp() ? StringHelper.Nicify(Headquarters.Level + 1) : "—");
            AddProgressionItem(S.HeadquartersLocalPrices,
                () => Headquarters.DemandPriceMultiplier.ToPercentString(),
                () => CanGoUp() ? Headquarters.GetDemandPriceMultiplier(Headquarters.Level + 1).ToPercentString() : "—");
            AddInformationItem(S.HeadquartersRegions, () => StringHelper.Nicify(GetUnlockedRegionsCount()));
            AddInformationItem(S.HeadquartersTrains, () => StringHelper.Nicify(LazyManager<VehicleManager>.Current.GetAll(VehicleType.Train).Count));
            AddInformationItem(S.HeadquartersTrucks, () => StringHelper.Nicify(LazyManager<VehicleManager>.Current.GetAll(VehicleType.Car).Count));

            Invalidate();
        }

        public void OnHeadquatersUpgraded()
        {
            Invalidate();
        }

        protected void Update()
        {
            // _window stays null until Initialize, which keeps Update from reading Headquarters
            // before there is a window to read it through.
            if (_window != null && TimeHelper.OncePerUnscaledTime(1))
            {
                Invalidate();
            }
        }

        private Buildings.Headquarters Headquarters => _window.Company.Headquarters;

        /// <summary>
        /// Counts only regions whose State is exactly Unlocked; with no regions the count is 0.
        /// </summary>
        private static int GetUnlockedRegionsCount()
        {
            var regions = Manager<RegionManager>.Current.Regions;
            var count = 0;
            for (var i = 0; i < regions.Count; i++)
            {
                if (regions[i].State == RegionState.Unlocked)
                {
                    count++;
                }
            }
            return count;
        }

        private void AddInformationItem(DisplayString header, Func<string> valueProvider)
        {
            var item = Instantiate(R.Game.UI.CompanyWindow.CompanyWindowInformationItem, transform);
            item.Initialize(header, valueProvider, null);
            _items.Add(item);
        }

        private void AddProgressionItem(DisplayString header, Func<string> currentValueProvider, Func<string> nextValueProvider)
        {
            var item = Instantiate(R.Game.UI.CompanyWindow.CompanyWindowInformationProgressionItem, transform);
            item.Initialize(header, currentValueProvider, nextValueProvider);
            _items.Add(item);
        }

        /// <summary>
        /// Example: with 3 level entries, level 2 can go up and level 3 cannot. With an empty level
        /// list, Mathf.Max lifts the bound to 1, so level 1 cannot.
        /// </summary>
        private bool CanGoUp()
        {
            // A headquarters without level data has the one level it starts with.
            return Headquarters.Level < Mathf.Max(1, Headquarters.SharedData.Levels.Count);
        }

        private void Invalidate()
        {
            // Returns early while the company has no headquarters, since the rows' lambdas read
            // through Headquarters.
            if (Headquarters == null)
            {
                return;
            }
            foreach (var item in _items)
            {
                item.Invalidate();
            }
        }
    }
}
