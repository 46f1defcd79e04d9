/*
 * Lets the remover tool act on rail signals. It matches RailSignal components and charges a
 * removal price from the current company, the signal's build time and its shared price. The cost
 * tooltip sits 2 units above the signal, the small demolition sound plays, and each target is
 * removed and tinted directly.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Audio;
using QuateRel.Tracks.Rails;

namespace QuateRel.Tools.Remover.Handlers
{
    public class SignalRemoverHandler : RemoverHandler<RailSignal>
    {
        public override bool Match(Component target)
        {
            return target is RailSignal;
        }

        protected override Vector3 GetCostTooltipWorldPositionInternal(RailSignal target)
        {
            // The Vector3 constructor with two arguments leaves Z at zero, so the offset is (0, 2,
            // 0).
            return target.transform.position + new Vector3(0, 2f);
        }

        protected override void GetRemovePriceInternal(PriceCounter priceCounter, RailSignal target)
        {
            priceCounter.Add(target,
                RemoveHelper.GetRemovePrice(
                    Company.Current,
                    target.BuildTime,
                    target.SharedData.Price));
        }

        protected override Sound GetRemoveSoundInternal(RailSignal target)
        {
            return R.Audio.DemolitionSmall.Value;
        }

        protected override void RemoveInternal(List<RailSignal> targets)
        {
            foreach (var target in targets)
            {
                target.Remove();
            }
        }

        protected override void SetTintInternal(RailSignal target, Color? color)
        {
            target.SetTint(color);
        }

    }
}
