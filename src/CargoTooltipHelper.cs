/*
 * Builds the tooltip text for a set of cargo routes of one item, grouping cargo counts by target
 * station and, within each target, by source station. Get fills reusable per-instance lists and
 * dictionaries, then sorts and trims the groups and joins the lines. Its finally block resets
 * every shared collection and disposes the pooled source lists, so each call starts empty. The
 * target stations that were shown are handed back as a fresh list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel
{
    public class CargoTooltipHelper : LazyManager<CargoTooltipHelper>
    {
        #region Fields

        /// <summary>
        /// At most this many sources or targets are listed. When there are more, one slot goes to
        /// an "other" line instead (see GetLimit).
        /// </summary>
        private const int SourceLimit = 5;

        private const int TargetLimit = 5;

        /// <summary>
        /// _lines holds the tooltip paragraphs. _lines2 collects the lines of one multi-source
        /// target block before they are joined into a single paragraph.
        /// </summary>
        private readonly List<string> _lines = new List<string>();

        private readonly List<string> _lines2 = new List<string>();

        /// <summary>
        /// These map a (source, target) pair or a target key to a position in the pooled source
        /// list or in _targetInfos. The positions stay valid only until the lists are sorted, and
        /// the maps are cleared after each call.
        /// </summary>
        private readonly Dictionary<(VehicleStation, VehicleStation), int> _sourceToIndex = new Dictionary<(VehicleStation, VehicleStation), int>();

        private readonly List<TargetStationInfo> _targetInfos = new List<TargetStationInfo>();
        private readonly Dictionary<(VehicleStation, VehicleStation), int> _targetToIndex = new Dictionary<(VehicleStation, VehicleStation), int>();

        private readonly List<VehicleStation> _tempTargets = new List<VehicleStation>();

        #endregion

        #region Methods

        /// <summary>
        /// Null routes only add to the total count. A target is flagged unreachable when
        /// highlighting is requested and its route is invalidated with no path. Targets is null
        /// when no non-null station was shown.
        /// </summary>
        public string Get(Item item, List<(CargoRoute, int)> routeCountPairs, bool highlightUnreachableTargets, out List<VehicleStation> targets)
        {
            try
            {
                var count = 0;
                var unreachable = false;
                foreach (var (route, routeCount) in routeCountPairs)
                {
                    count += routeCount;
                    if (route != null)
                    {
                        var routeUnreachable = highlightUnreachableTargets && route.Invalidated && !route.PathExist;
                        unreachable |= routeUnreachable;
                        // The info structs are returned as copies, so each update is written back
                        // by index.
                        var targetInfo = GetTargetInfo(route, out var targetIndex);
                        targetInfo.Count += routeCount;
                        targetInfo.Unreachable |= routeUnreachable;
                        _targetInfos[targetIndex] = targetInfo;
                        var sourceInfo = GetSourceInfo(route, targetInfo.SourceInfos, out var sourceIndex);
                        sourceInfo.Count += routeCount;
                        targetInfo.SourceInfos[sourceIndex] = sourceInfo;
                    }
                }

                _lines.Add(StringHelper.FormatCountString(item.DisplayName, count));

                if (_targetInfos.Count > 0)
                {
                    // Targets, and below them sources, are ordered by count descending and then by
                    // name.
                    _targetInfos.Sort((x, y) => Compare(x.Station, x.Count, y.Station, y.Count));

                    var targetLimit = GetLimit(TargetLimit, _targetInfos.Count);

                    var otherTargetCount = 0;

                    for (var i = 0; i < _targetInfos.Count; ++i)
                    {
                        var targetInfo = _targetInfos[i];
                        if (i < targetLimit)
                        {
                            if (targetInfo.Station != null)
                            {
                                _tempTargets.Add(targetInfo.Station);
                            }

                            var targetName = GetColoredName(targetInfo.Station, targetInfo.Unreachable);
                            var sourceInfos = targetInfo.SourceInfos;
                            // Several sources give a header line plus one indented line per
                            // source. A single source is folded into one to-from line.
                            if (sourceInfos.Count > 1)
                            {
                                try
                                {
                                    _lines2.Add(FormatCountString(S.CargoTo.Format(targetName), targetInfo.Count));

                                    sourceInfos.Sort((x, y) => Compare(x.Station, x.Count, y.Station, y.Count));

                                    var sourceLimit = GetLimit(SourceLimit, sourceInfos.Count);

                                    var otherSourceCount = 0;

                                    for (var j = 0; j < sourceInfos.Count; ++j)
                                    {
                                        var sourceInfo = sourceInfos[j];
                                        if (j < sourceLimit)
                                        {
                                            _lines2.Add(FormatCountString("- " + S.CargoFrom.Format(GetColoredName(sourceInfo.Station)), sourceInfo.Count));
                                        }
                                        else
                                        {
                                            otherSourceCount += sourceInfo.Count;
                                        }
                                    }

                                    if (otherSourceCount > 0)
                                    {
                                        _lines2.Add(FormatCountString("- " + S.CargoOther, otherSourceCount));
                                    }

                                    // A block's lines join with single line breaks, while
                                    // paragraphs join with blank lines.
                                    _lines.Add(string.Join("\n", _lines2));
                                }
                                finally
                                {
                                    _lines2.Clear();
                                }
                            }
                            else if (sourceInfos.Count > 0)
                            {
                                _lines.Add(FormatCountString(S.CargoToFrom.Format(targetName, GetColoredName(sourceInfos[0].Station)), targetInfo.Count));
                            }
                        }
                        else
                        {
                            otherTargetCount += targetInfo.Count;
                        }
                    }

                    if (otherTargetCount > 0)
                    {
                        _lines.Add(FormatCountString(S.CargoOther, otherTargetCount));
                    }

                    if (unreachable)
                    {
                        _lines.Add(StringHelper.Colorify("* " + S.CargoDestinationWarning, UIColors.Popup.DestructiveActionText));
                    }
                }

                // A copy is returned because _tempTargets is cleared in the finally block.
                targets = _tempTargets.Count > 0 ? new List<VehicleStation>(_tempTargets) : null;
                return string.Join("\n\n", _lines);
            }
            finally
            {
                foreach (var targetInfo in _targetInfos)
                {
                    targetInfo.SourceInfos.Dispose();
                }

                _targetInfos.Clear();
                _lines.Clear();
                _targetToIndex.Clear();
                _sourceToIndex.Clear();
                _tempTargets.Clear();
            }
        }

        /// <summary>
        /// Compares count2 against count1 so that larger counts sort first. Equal counts fall back
        /// to an alphanumeric comparison of station names.
        /// </summary>
        private int Compare(VehicleStation station1, int count1, VehicleStation station2, int count2)
        {
            return count1 == count2 ?
                AlphanumericComparers.ByString.Compare(GetName(station1), GetName(station2)) :
                count2.CompareTo(count1);
        }

        private string FormatCountString(string s, int count)
        {
            return StringHelper.Colorify(StringHelper.FormatCountString(s, count), UIColors.Popup.SubtleText);
        }

        /// <summary>
        /// Removed stations use the destructive colour, as does any station when forceRed is set.
        /// Other stations are black.
        /// </summary>
        private string GetColoredName(VehicleStation station, bool forceRed = false)
        {
            return StringHelper.Colorify(GetName(station), station == null | forceRed ? UIColors.Popup.DestructiveActionText : Color.black);
        }

        /// <summary>
        /// When more entries exist than fit, one slot is kept for the other line. Example: limit 5
        /// with 7 entries shows 4 and sums the last 3 into other. With exactly 5 entries, all 5 are
        /// shown.
        /// </summary>
        private int GetLimit(int limit, int count)
        {
            return count > limit ? limit - 1 : limit;
        }

        /// <summary>
        /// A missing station, or one without a location, gets the removed-station label.
        /// </summary>
        private string GetName(VehicleStation station)
        {
            return station != null && station.Location != null ? station.Location.Name : S.StationRemoved;
        }

        /// <summary>
        /// The first time a (source, target) pair is seen in this call, adds a zero-count entry for
        /// the route's source.
        /// </summary>
        private SourceStationInfo GetSourceInfo(CargoRoute route, PooledList<SourceStationInfo> sourceInfos, out int sourceIndex)
        {
            var key = (route.SourceStation, route.TargetStation);
            if (!_sourceToIndex.TryGetValue(key, out sourceIndex))
            {
                _sourceToIndex.Add(key, sourceIndex = sourceInfos.Count);
                sourceInfos.Add(new SourceStationInfo(route.SourceStation));
            }

            return sourceInfos[sourceIndex];
        }

        /// <summary>
        /// The first time a target is seen, creates a target entry with a source list taken from
        /// the pool. That pooled list is disposed in Get's finally block.
        /// </summary>
        private TargetStationInfo GetTargetInfo(CargoRoute route, out int targetIndex)
        {
            var key = (route.TargetStation, route.TargetStation);
            if (!_targetToIndex.TryGetValue(key, out targetIndex))
            {
                _targetToIndex.Add(key, targetIndex = _targetInfos.Count);
                _targetInfos.Add(new TargetStationInfo(route.TargetStation, PooledList<SourceStationInfo>.Take()));
            }

            return _targetInfos[targetIndex];
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Per-source cargo count within one target.
        /// </summary>
        private struct SourceStationInfo
        {
            #region Constructors

            public SourceStationInfo(VehicleStation station)
            {
                this = default;
                Station = station;
            }

            #endregion

            #region Properties

            public int Count { get; set; }

            public VehicleStation Station { get; }

            #endregion
        }

        /// <summary>
        /// Per-target cargo total, unreachable flag and the pooled per-source breakdown.
        /// </summary>
        private struct TargetStationInfo
        {
            #region Constructors

            public TargetStationInfo(VehicleStation station, PooledList<SourceStationInfo> sourceInfos)
            {
                this = default;
                Station = station;
                SourceInfos = sourceInfos;
            }

            #endregion

            #region Properties

            public int Count { get; set; }

            public PooledList<SourceStationInfo> SourceInfos { get; }

            public VehicleStation Station { get; }

            public bool Unreachable { get; set; }

            #endregion
        }

        #endregion
    }
}
