using System.Collections.Generic;
using UnityEngine;
using QuateRel;
using QuateRel.Buildings;
using QuateRel.UI;

namespace QuateRel.Electricity
{
    /// <summary>
    /// Keeps which poles power which tiles and redraws the powered-area outline when it changes.
    /// </summary>
    public class ElectricityManager : LazyManager<ElectricityManager>
    {
        private Marker<Pole> _polesMarker;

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
            // The outline is rebuilt at most once per update, however many changes were flagged
            // since the last one.
            if (_areaChanged)
            {
                _selection.Clear();
                _selection.SelectAreaSurface(_areaList, _areaHashSet, Color.white);
                _areaChanged = false;
            }
        }

        public void Mark(Xz xz, Pole pole)
        {
            _polesMarker.Mark(xz, pole);
        }

        public void Unmark(Xz xz, Pole pole)
        {
            _polesMarker.Unmark(xz, pole);
        }
    }
}
