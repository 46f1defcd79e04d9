/*
 * Fills the wear popup from a VehicleUnit in three independent sections: wear, condition and
 * reliability. Each section writes to child objects found by path, so the paths used here must
 * match the prefab. Set can be called again on the same view: the effects list is rebuilt, and the
 * other texts and colors are overwritten.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Localization;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleWear {
    public class VehicleWearPopupContent : PrefabView {
        public void Set(VehicleUnit unit) {
            Wear(unit);
            Condition(unit);
            Other(unit);
        }

        private void Condition(VehicleUnit unit) {
            Color accent = Common.GetConditionColor(unit.Condition);

            void Header() {
                SetText("Condition/Header/Text", S.VehicleCondition.ToUpper());
                SetColor("Condition/Header/Value", accent);
                SetText("Condition/Header/Value/Text", Common.GetConditionString(unit.Condition).ToUpper());
            }

            void Bars() {
                RectTransform bars = Find("Condition/Bars");
                // Feeds each of the five bars the unclamped condition minus its index, so bar i
                // receives the amount above i. For example, 2.4 gives 2.4, 1.4, 0.4, -0.6 and
                // -1.6.
                for (int i = 0; i < 5; i++) {
                    ProgressBar progressBar = bars.GetChild(i).GetComponent<ProgressBar>();
                    progressBar.FillColor = accent;
                    progressBar.Progress = unit.ConditionUnclamped - i;
                }
            }

            void Effects() {
                RectTransform root = Find("Condition/Effects");
                void AddEffect(FontIcon icon, string message) {
                    Instantiate(R.Game.UI.VehicleWear.VehicleWearPopupEffect, root).Initialize(icon, message, accent);
                }

                // Removes earlier effect rows so that repeated Set calls rebuild the list instead
                // of adding to it.
                root.Clear(true);

                float power = unit.PowerMultiplier;
                float wear = unit.WearMultiplier;
                if (power < 1.0f) {
                    // The shown reduction is one minus the multiplier, so a power of 0.75 yields
                    // 0.25.
                    string message = S.VehicleWearEffectReducedPower.Format((1.0f - power).ToPercentString());
                    AddEffect(Fa.Solid.Gauge, message);
                }

                // Any multiplier other than exactly 1 gets a line. A multiplier of 1.2 shows an
                // increase of 0.2, and 0.9 shows a decrease of 0.1.
                if (wear != 1.0f) {
                    string message = (wear > 1.0f ? S.VehicleWearEffectIncreasedWearRate : S.VehicleWearEffectDecreasedWearRate).Format(Mathf.Abs(1.0f - wear).ToPercentString());
                    AddEffect(Fa.Solid.CarBurst, message);
                }

                // Hides the effects block when neither effect applies.
                root.SetActive(root.childCount > 0);
            }

            void Summary() {
                // Times are multiplied by 0.033333335 and rounded, so a WearTime of 90 shows as 3
                // and a WearTime of 100 also shows as 3.
                string days = $"{Mathf.RoundToInt(unit.WearTime * 0.033333335f)} {S.DaysShort}".Boldify();
                string wear = unit.Wear.ToPercentString().Colorify(Common.GetWearColor(unit.Wear));
                string serviceInterval = $"{Mathf.RoundToInt(unit.ServiceInterval * 0.033333335f)} {S.DaysShort}".Boldify();
                SetText("Condition/Summary", S.VehicleWearPopupSummary.Format(days, wear, serviceInterval));
            }

            void ServiceInterval() {
                SetText("Condition/Items/ServiceInterval/Text", S.VehicleWearServiceInterval);
                SetText("Condition/Items/ServiceInterval/Value", Common.GetServiceIntervalString(unit.Vehicle.ServiceFrequency));
            }

            Header();
            Bars();
            Effects();
            Summary();
            ServiceInterval();
        }

        private void Other(VehicleUnit unit) {
            SetText("Other/Reliability/Text", S.VehicleWearReliability);
            SetText("Other/Reliability/Value", Common.GetReliabilityString(unit.SharedData.Reliability.Value));
        }

        private void Wear(VehicleUnit unit) {
            Color accent = Common.GetWearColor(unit.Wear);

            void Header() {
                SetText("Wear/Header/Text", S.VehicleWear.ToUpper());
                SetText("Wear/Header/Value", unit.Wear.ToPercentString(), accent);
            }

            void Bars() {
                Color placeholder = ColorExtensions.WithAlpha(Color.black, 0.1f);
                RectTransform bars = Find("Wear/Bars");
                // Bar i lights when (i + 1) / count is at most the wear. With ten bars and a wear
                // of 0.35, bars 0 to 2 light.
                int count = bars.childCount;
                for (int i = 0; i < count; i++) {
                    Transform bar = bars.GetChild(i);
                    float progress = (i + 1.0f) / count;
                    Color color = progress <= unit.Wear ? accent : placeholder;

                    bar.GetComponent<Graphic>().color = color;
                }
            }

            void Age() {
                // Age runs from the buy time, converted to a calendar date, up to the current game
                // date.
                System.DateTime worldDateTime = LazyManager<TimeManager>.Current.GetDateTime(unit.BuyTime);
                System.DateTime dateTime = LazyManager<TimeManager>.Current.DateTime;
                SetText("Wear/Items/Age/Text", S.VehicleWearAge);
                SetText("Wear/Items/Age/Value", StringHelper.FormatTimeSpan(worldDateTime, dateTime, 2));
            }

            void Services() {
                SetText("Wear/Items/Services/Text", S.VehicleWearServicesPerformed);
                SetText("Wear/Items/Services/Value", unit.ServiceCounter.Lifetime.Nicify());
            }

            Header();
            Bars();
            Age();
            Services();
        }
    }
}
