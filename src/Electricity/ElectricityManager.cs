/*
 * Tracks which tiles lie inside at least one pole's powering square and outlines that area. Poles
 * call Mark and Unmark for each tile of their square. The Marker records which poles cover each
 * tile. A dirty flag lets OnUpdate rebuild the selection once per frame, however many tiles
 * changed.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel;
using QuateRel.Buildings;
using QuateRel.UI;

namespace QuateRel.Electricity
{
    public class ElectricityManager : LazyManager<ElectricityManager>
    {
        private Marker<Pole> _polesMarker;

        /// <summary>
        /// The hash set answers membership quickly and the list keeps insertion order for
        /// SelectAreaSurface; Mark and Unmark change both together, so they always hold the same
        /// tiles.
        /// </summary>
        private readonly List<Xz> _areaList = new List<Xz>();
        private readonly HashSet<Xz> _areaHashSet = new HashSet<Xz>();
        private BorderedVoxelSelection _selection;

        private bool _areaChanged;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _selection = new BorderedVoxelSelection(true);

            _polesMarker = new Marker<Pole>();
        }

        protected override void OnUpdate()
        {
            if (_areaChanged)
            {
                _selection.Clear();
                _selection.SelectAreaSurface(_areaList, _areaHashSet, Color.white);
                _areaChanged = false;
            }
        }

        /// <summary>
        /// A tile joins the powered area with its first pole and leaves it with its last.
        /// </summary>
        public void Mark(Xz xz, Pole pole)
        {
            _polesMarker.Mark(xz, pole);
            if (_areaHashSet.Add(xz))
            {
                _areaList.Add(xz);
                _areaChanged = true;
            }
        }

        public void Unmark(Xz xz, Pole pole)
        {
            _polesMarker.Unmark(xz, pole);
            // A tile stays in the area until every pole marked on it has unmarked it; for example,
            // two overlapping poles need two Unmarks.
            if (_polesMarker.GetAll(xz).Count == 0 && _areaHashSet.Remove(xz))
            {
                _areaList.Remove(xz);
                _areaChanged = true;
            }
        }
    }
}
