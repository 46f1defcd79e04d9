/*
 * Shared remover logic for track types. A removal check calls the subclass Rebuild as a trial,
 * deletes whatever it produced, then rejects the removal if any track is in a locked region or is
 * occupied. Pricing charges the whole bridge or tunnel when the track's root is one, recursing
 * through its children. Target picking grows to a track chunk unless precise mode is on. Removing
 * also deletes the parent roots after TryRemoveImmediately succeeds, and bridge or tunnel roots
 * ask for confirmation.
 */
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;

namespace QuateRel.Tools.Remover.Handlers
{
    public abstract class TrackRemoverHandler<TTrack> : BuildingRemoverHandler<TTrack>
        where TTrack : Track
    {
        protected abstract void Rebuild(
            List<TTrack> tracksToBuild,
            List<TTrack> tracksToRemove);

        protected abstract bool TryRemoveImmediately(
            List<TTrack> tracks);

        protected override bool CanRemoveInternal(List<TTrack> targets, out string reason)
        {
            using (var tracksToBuild = PooledList<TTrack>.Take())
            using (var tracksToRemove = PooledList<TTrack>.Take())
            {
                tracksToRemove.AddRange(targets);

                // The loop below reads tracksToRemove after Rebuild, so it checks whatever Rebuild
                // leaves in that list.
                Rebuild(tracksToBuild, tracksToRemove);

                foreach (var target in tracksToBuild)
                {
                    // Tracks built by the trial are removed at once, so the check does not leave
                    // them in the world.
                    target.Remove(true);
                }

                for (var i = 0; i < tracksToRemove.Count; i++)
                {
                    var target = tracksToRemove[i];
                    // Tracks are checked in order, and the first failure sets the reason. A track
                    // with no company fails only when its position lies in a locked region.
                    if (target.Company == null && !Manager<RegionManager>.Current.IsUnlocked(target.Position))
                    {
                        reason = S.RegionDisallowsThis;
                        return false;
                    }

                    if (!target.CanBeRemovedSafe)
                    {
                        reason = S.OccupiedByVehicle;
                        return false;
                    }
                }

                reason = null;
                return true;
            }
        }

        protected override void GetRemovePriceInternal(PriceCounter priceCounter, TTrack target)
        {
            GetRemovePrice(priceCounter,
                target.Root is TrackBridge || target.Root is TrackTunnel ? target.Root : target);
        }

        protected override void PickAdditionalTargetsInternal(TTrack target, UniqueList<TTrack> targets)
        {
            var isPreciseMode = LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.PreciseRemovingKey);
            var isGreedyMode = LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.GreedyRemovingKey);
            // A track inside a bridge or tunnel is always picked greedily, even when the precise
            // key is held.
            if (target.Parent is TrackBridge || target.Parent is TrackTunnel)
            {
                isPreciseMode = false;
                isGreedyMode = true;
            }

            // In precise mode no extra targets are added beyond the clicked track.
            if (isPreciseMode)
            {
                return;
            }

            TrackChunkSelectionHelper.Select(target, targets, UniversalTrackNodeSelector.Current, isGreedyMode);
        }

        protected override void RemoveInternal(List<TTrack> targets)
        {
            // Roots are collected before the removal call. The unique list makes each shared root
            // appear once, so it is removed once, and only when TryRemoveImmediately returns true.
            using (var roots = PooledUniqueList<Building>.Take())
            {
                foreach (var target in targets)
                {
                    if (target.Parent != null)
                    {
                        roots.Add(target.Root);
                    }
                }

                if (TryRemoveImmediately(targets))
                {
                    for (var i = 0; i < roots.Count; i++)
                    {
                        roots[i].Remove(true);
                    }
                }
            }
        }

        protected override bool RequiresConfirmationInternal(
            TTrack target,
            out string confirmationMessage)
        {
            // The message is the bold display name, a blank line, then the confirmation text.
            if (target.Root is TrackBridge trackBridge)
            {
                confirmationMessage = string.Format(
                    "<b>{0}</b>\n\n{1}",
                    trackBridge.SharedData.DisplayName,
                    S.RemoveObjectConfirmation);
                return true;
            }

            if (target.Root is TrackTunnel trackTunnel)
            {
                confirmationMessage = string.Format(
                    "<b>{0}</b>\n\n{1}",
                    trackTunnel.SharedData.DisplayName,
                    S.RemoveObjectConfirmation);
                return true;
            }

            return base.RequiresConfirmationInternal(target, out confirmationMessage);
        }

        private void GetRemovePrice(PriceCounter priceCounter, Building building)
        {
            var price = RemoveHelper.GetRemovePrice(
                building.Company,
                building.BuildTime,
                building.Price);
            // An electrified rail adds a second removal price based on its electrification price.
            if (building is Rail rail && rail.ElectrificationMode != RailElectrificationMode.Disabled)
            {
                price += RemoveHelper.GetRemovePrice(
                    rail.Company,
                    rail.BuildTime,
                    rail.ElectrificationPrice);
            }

            priceCounter.Add(building, price);
            // Each child is priced recursively under its own entry, so a bridge root charges for
            // all its parts.
            for (var i = 0; i < building.ChildrenCount; i++)
            {
                GetRemovePrice(priceCounter, building.GetChild(i));
            }
        }
    }
}
