/*
 * Fills the milestone body with a fixed sequence of company statistics, one instantiated row per
 * value in call order. It then adds an optional list of active custom rules. All values are read
 * once in Initialize, so the rows are a snapshot taken when the content is initialized.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Researches;
using QuateRel.UI;

namespace QuateRel.Game.UI {
    public class MilestoneWindowBody : MonoBehaviour {
        private Transform _itemsContainer;

        public void Initialize() {
            _itemsContainer = transform.Find("Items");

            AddItem().Initialize(S.HeadquartersValue, UIFormat.Money.Format(Company.Current.Value));
            AddItem().Initialize(S.GoalWindowMoney, UIFormat.Money.Format(Company.Current.Money));
            AddItem().Initialize(S.GoalWindowRegions, CompanyHelper.GetRegionCount().Nicify());
            AddItem().Initialize(S.GoalWindowTrucks, CompanyHelper.GetCarCount().Nicify());
            AddItem().Initialize(S.GoalWindowTrains, CompanyHelper.GetTrainCount().Nicify());
            AddItem().Initialize(S.HeadquartersBuildings, CompanyHelper.GetBuildingCount().Nicify());
            // The completed count includes every research ResearchManager reports complete, while
            // the total counts only non-hidden ones.
            var researches = LazyManager<ResearchManager>.Current.GetAll().ToList();
            var completedResearchCount = researches.Count(x => LazyManager<ResearchManager>.Current.IsCompleted(x));
            var totalResearchCount = researches.Count(x => !x.Hidden);
            // Rendered as the completed count followed by a subtly colored slash and total; for
            // example, 12 completed of 40 visible gives "12" then "/40" in SubtleText color.
            AddItem().Initialize(S.GoalWindowResearched, $"{completedResearchCount}{$"/{totalResearchCount}".Colorify(UIColors.Popup.SubtleText)}");
            AddItem().Initialize(S.GoalWindowRealtime, LazyManager<TimeManager>.Current.UnscaledWorldTime.ToHoursMinutesString());
            AddItem().Initialize(S.GoalWindowYears, LazyManager<TimeManager>.Current.DateTime.Year.Nicify());

            AddCustomRules();
        }

        private void AddCustomRules() {
            var activeRules = WorldSettings.Current.CustomRules.GetAll().ToList();
            // The section is shown when any rule is active or the company is flagged as a cheater,
            // and the SetActive result decides whether it gets filled.
            if (transform.Find("CustomRules").SetActive(activeRules.Count > 0 || Company.Current.Cheater)) {
                transform.Find<Text>("CustomRules/Header").text = S.DifficultySettingsModes.ToUpper();
                var container = transform.Find("CustomRules/Items");

                // The cheat notice comes first and carries the orange color override.
                if (Company.Current.Cheater) {
                    Instantiate(R.Game.UI.MilestoneWindows.MilestoneWindowContentCustomRuleItem, container).Initialize(S.Cheats, S.CheatsWereEnabled, UIColors.Colors.SolidOrange);
                }

                foreach (var id in activeRules) {
                    var title = WorldSettings.Current.CustomRules.GetTitle(id);
                    var description = WorldSettings.Current.CustomRules.GetDescription(id);
                    // Rule items pass no color, keeping the prefab's own.
                    Instantiate(R.Game.UI.MilestoneWindows.MilestoneWindowContentCustomRuleItem, container).Initialize(title, description);
                }
            }
        }

        private MilestoneWindowContentItem AddItem() {
            return Instantiate(R.Game.UI.MilestoneWindows.MilestoneWindowContentItem, _itemsContainer);
        }
    }
}
