/*
 * Collects distinct Xz cells, each with a color, and hands them to a BorderedVoxelSelection for
 * drawing. Select adds cells, Rebuild passes the whole collection to the selection, Clear empties
 * both, and Destroy releases the selection and drops it.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel;
using QuateRel.UI;

namespace QuateRel.Tools
{
    public class AreaSelection
    {
        private readonly List<Color> _colors;

        private readonly HashSet<Xz> _hashSet;

        private readonly List<Xz> _list;

        private BorderedVoxelSelection _selection;

        public AreaSelection()
        {
            _selection = new BorderedVoxelSelection(true);
            _list = new List<Xz>();
            _hashSet = new HashSet<Xz>();
            _colors = new List<Color>();
        }

        public void Clear()
        {
            _selection.Clear();
            _list.Clear();
            _hashSet.Clear();
            _colors.Clear();
        }

        public void Destroy()
        {
            _selection.Destroy();
            _selection = null;
        }

        public void Rebuild()
        {
            _selection.SelectAreaSurface(_list, _hashSet, _colors);
        }

        public void Select(Xz xz, Color color)
        {
            // A repeated cell is ignored and keeps its first color, so _list and _colors stay the
            // same length and aligned by index.
            if (_hashSet.Add(xz))
            {
                _list.Add(xz);
                _colors.Add(color);
            }
        }
    }
}
