/*
 * Places, validates and commits the track pieces that a building recipe brings along, and replaces
 * matching tracks already in the world. PlaceGhost creates one track per recipe and fills the
 * temporary lists of pieces to build and tracks to replace. CanBuild, GetWhiteList,
 * InvalidatePositions and ValidateGhost read those lists. OnValidated moves them into the
 * committed lists and links each recipe to its final track. BuildGhost then builds the committed
 * pieces and OnBuildingGhost removes the replaced ones, while RemoveGhost undoes a ghost by
 * removing its pieces and showing the replaced tracks again. Subclasses decide what counts as
 * already built, how pieces are reworked and where pieces come from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Tracks;

namespace QuateRel.Tools.Builder
{
    public abstract class BuilderToolTrackHandler<TTrackRecipe, TTrack> : BuilderToolHandler where TTrackRecipe : BuildingRecipeTrack where TTrack : Track
    {
        /// <summary>
        /// Decides whether an existing track at the new piece's position is to be replaced by it; a
        /// match hands its City to the new piece and is queued for removal.
        /// </summary>
        protected abstract bool AlreadyBuilt(TTrack trackToBuild, TTrack track);

        /// <summary>
        /// Called only for a valid placement, with the temporary lists; whatever the lists hold
        /// after it returns is what OnValidated commits.
        /// </summary>
        protected abstract void Rebuild(List<TTrack> tracksToBuild, List<TTrack> tracksToRemove);

        /// <summary>
        /// Supplies a fresh track for a recipe, already turned to the combined recipe and parent
        /// rotation; PlaceGhost then sets its index, company and position.
        /// </summary>
        protected abstract TTrack Take(TTrackRecipe recipe, BuildingRotation rotation);

        /// <summary>
        /// Final track for each rebuild index, filled in OnValidated and cleared in PlaceGhost.
        /// </summary>
        private readonly Dictionary<int, TTrack> _rebuildIndexToTrack = new Dictionary<int, TTrack>();
        /// <summary>
        /// Rebuild index given to each recipe's piece in PlaceGhost, used afterwards to find the
        /// piece that is left after Rebuild.
        /// </summary>
        private readonly Dictionary<TTrackRecipe, int> _recipeToRebuildIndex = new Dictionary<TTrackRecipe, int>();
        /// <summary>
        /// Recipe to final track, the result GetTrack exposes; empty until OnValidated runs after a
        /// PlaceGhost.
        /// </summary>
        private readonly Dictionary<TTrackRecipe, TTrack> _recipeToTrack = new Dictionary<TTrackRecipe, TTrack>();
        /// <summary>
        /// Proposal from the latest PlaceGhost: pieces to build, and existing tracks to replace.
        /// Both are emptied at the end of OnValidated.
        /// </summary>
        private readonly List<TTrack> _tempTracksToBuild = new List<TTrack>();
        private readonly List<TTrack> _tempTracksToRemove = new List<TTrack>();
        /// <summary>
        /// Pieces and replaced tracks kept after validation, until BuildGhost, OnBuildingGhost or
        /// RemoveGhost consumes them.
        /// </summary>
        private readonly List<TTrack> _tracksToBuild = new List<TTrack>();
        private readonly List<TTrack> _tracksToRemove = new List<TTrack>();

        /// <summary>
        /// Empty until SetRecipes is called, so PlaceGhost places nothing before then.
        /// </summary>
        private TTrackRecipe[] _recipes = Array.Empty<TTrackRecipe>();

        /// <summary>
        /// Builds each committed piece not yet built, in place, then forgets the list so a later
        /// RemoveGhost does not remove tracks that are now real.
        /// </summary>
        public override void BuildGhost(Building parent)
        {
            foreach (TTrack track in _tracksToBuild)
            {
                if (!track.IsBuilt)
                {
                    track.Build(track.Position, null);
                }
            }

            _tracksToBuild.Clear();
        }

        /// <summary>
        /// Fails on the first proposed piece whose footprint is blocked, and returns true when
        /// there are no proposed pieces; the whiteList passed in decides which existing buildings
        /// may be overlapped.
        /// </summary>
        public override bool CanBuild(Building parent, UniqueList<Building> whiteList, Dictionary<Xz, int> xzToHeight)
        {
            foreach (TTrack trackToBuild in _tempTracksToBuild)
            {
                if (!CanBuildHelper.CanBuild(trackToBuild.Position, trackToBuild.Size, whiteList, false, xzToHeight))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Adds nothing, so the track pieces add no buildings to tint.
        /// </summary>
        public override void GetBuildingsToTint(List<Building> buildingsToTint)
        {
        }

        /// <summary>
        /// Returns null when the recipe has no final track, for example before OnValidated or when
        /// its piece was not found.
        /// </summary>
        public TTrack GetTrack(TTrackRecipe recipe)
        {
            _recipeToTrack.TryGetValue(recipe, out TTrack value);
            return value;
        }

        /// <summary>
        /// Lets the proposed pieces overlap the tracks they replace, so a piece laid over its own
        /// predecessor does not block itself.
        /// </summary>
        public override void GetWhiteList(UniqueList<Building> whiteList)
        {
            foreach (TTrack track in _tempTracksToRemove)
            {
                whiteList.Add(track);
            }
        }

        /// <summary>
        /// Marks every cell of each proposed piece's footprint in heights.
        /// </summary>
        public override void InvalidatePositions(PositionCollection heights)
        {
            foreach (TTrack trackToBuild in _tempTracksToBuild)
            {
                heights.Add(trackToBuild.Position, trackToBuild.Size);
            }
        }

        /// <summary>
        /// Removes for good the replaced tracks that OnValidated hid.
        /// </summary>
        public override void OnBuildingGhost(Building parent)
        {
            foreach (TTrack t in _tracksToRemove)
            {
                t.Remove(true);
            }

            _tracksToRemove.Clear();
        }

        public override void OnValidated(Building parent, bool valid)
        {
            // Rebuild runs before the lists are read, so its changes reach the committed lists.
            if (valid)
            {
                Rebuild(_tempTracksToBuild, _tempTracksToRemove);
            }

            // Pieces are committed even for an invalid placement, so RemoveGhost can still clear
            // them away.
            foreach (TTrack trackToBuild in _tempTracksToBuild)
            {
                _tracksToBuild.Add(trackToBuild);

                // Index 0 means no index. PlaceGhost always starts at 1, so a piece at 0 here came
                // from Rebuild. A road junction split into three straights hands them all its
                // index; the first keeps it.
                if (trackToBuild.RebuildIndex > 0)
                {
                    _rebuildIndexToTrack.TryAdd(trackToBuild.RebuildIndex, trackToBuild);
                }
            }

            // Replaced tracks are hidden and queued only when valid; otherwise they stay visible
            // and the clear below drops them.
            if (valid)
            {
                foreach (TTrack trackToRemove in _tempTracksToRemove)
                {
                    if (trackToRemove != null)
                    {
                        trackToRemove.ToggleVisibility(false);
                        _tracksToRemove.Add(trackToRemove);
                    }
                }
            }

            // Links each recipe to the piece holding its index. For example, recipes given 1, 2
            // and 3 in PlaceGhost find the tracks registered under 1, 2 and 3; a recipe whose
            // index no committed piece carries gets a warning and no entry.
            foreach (TTrackRecipe recipe in _recipes)
            {
                if (_rebuildIndexToTrack.TryGetValue(_recipeToRebuildIndex[recipe], out TTrack value))
                {
                    value.Parent = parent;
                    _recipeToTrack.Add(recipe, value);
                }
                else
                {
                    Debug.LogWarning("Can't find track by recipe.");
                }
            }

            _tempTracksToBuild.Clear();
            _tempTracksToRemove.Clear();
        }

        /// <summary>
        /// Clears the previous ghost and all recipe links before creating the new proposal.
        /// </summary>
        public override void PlaceGhost(Building parent)
        {
            RemoveGhost(parent);

            _recipeToRebuildIndex.Clear();
            _rebuildIndexToTrack.Clear();
            _recipeToTrack.Clear();

            Xyz translation = BuildingHelper.GetTranslation(parent.GetSize(BuildingRotation.Rotate0), parent.Rotation);

            foreach (TTrackRecipe recipe in _recipes)
            {
                TTrack trackToBuild = Take(recipe, recipe.Rotation.Add(parent.Rotation));
                // Indices run 1, 2, 3 in recipe order, since the map grows by one entry per
                // recipe.
                trackToBuild.RebuildIndex = _recipeToRebuildIndex.Count + 1;
                trackToBuild.Company = Company.Current;
                // Position is the parent's position plus the recipe offset rotated with the
                // parent, less the translation for the piece's own size under that rotation.
                trackToBuild.Place(parent.Position + recipe.Position.Rotate(parent.Rotation, translation) - BuildingHelper.GetTranslation(trackToBuild.GetSize(recipe.Rotation), parent.Rotation), true);

                // A matching existing track gives its City to the new piece and is queued for
                // replacement.
                TTrack alreadyBuilt = GetAlreadyBuilt(trackToBuild);
                if (alreadyBuilt != null)
                {
                    trackToBuild.City = alreadyBuilt.City;
                    _tempTracksToRemove.Add(alreadyBuilt);
                }

                _tempTracksToBuild.Add(trackToBuild);

                _recipeToRebuildIndex.Add(recipe, trackToBuild.RebuildIndex);
            }
        }

        /// <summary>
        /// Deletes the committed ghost pieces and makes the replaced tracks visible again; null
        /// entries are skipped.
        /// </summary>
        public override void RemoveGhost(Building parent)
        {
            foreach (TTrack trackToBuild in _tracksToBuild)
            {
                trackToBuild.Remove(true);
            }

            _tracksToBuild.Clear();

            foreach (TTrack trackToRemove in _tracksToRemove)
            {
                if (trackToRemove != null)
                {
                    trackToRemove.ToggleVisibility(true);
                }
            }

            _tracksToRemove.Clear();
        }

        /// <summary>
        /// Keeps the array as given; PlaceGhost and OnValidated read it on each call.
        /// </summary>
        public void SetRecipes(TTrackRecipe[] recipes)
        {
            _recipes = recipes;
        }

        /// <summary>
        /// Blocks the placement when any track to be replaced reports CanBeRemovedSafe as false,
        /// and shows an occupied-by-vehicle error at the hint position.
        /// </summary>
        public override bool ValidateGhost(double price, Vector3 hintPosition)
        {
            foreach (TTrack trackToRemove in _tempTracksToRemove)
            {
                if (!trackToRemove.CanBeRemovedSafe)
                {
                    LazyManager<ToolHintManager>.Current.ShowError(hintPosition, price, S.OccupiedByVehicle);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Looks at the buildings at the piece's position and returns the first one that is a
        /// TTrack, has no parent or is in Handle rebuild mode, and matches by AlreadyBuilt;
        /// otherwise it returns null. The using block disposes the pooled list.
        /// </summary>
        private TTrack GetAlreadyBuilt(TTrack trackToBuild)
        {
            using (PooledList<Building> buildings = Manager<WorldManager>.Current.TakeBuildings(trackToBuild.Position))
            {
                foreach (Building building in buildings)
                {
                    if (building is TTrack track && (building.Parent == null || track.RebuildMode == RebuildMode.Handle) && AlreadyBuilt(trackToBuild, track))
                    {
                        return track;
                    }
                }
            }

            return null;
        }
    }
}
