using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel
{
    /// <summary>
    /// Drives liquid from emitter cells and a list of cells to flood, using its own
    /// UpdateBehaviour.
    /// </summary>
    public class LiquidManager
    {
        private const int MaxCount = 1000;

        private static LiquidManager _current;

        public static LiquidManager Current
        {
            get
            {
                // Unity's == treats a destroyed component as null, so after a scene unload the
                // next read builds a new manager.
                if (_current == null || _current._updateBehaviour == null)
                    _current = new LiquidManager();

                return _current;
            }
        }

        private UpdateBehaviour _updateBehaviour;

        private Item _water;
        private Color _color;
        private Color _deepColor;

        List<Xyz> _emitterList = new();
        HashSet<Xyz> _emitterHashSet = new();

        List<Xyz> _list = new();
        HashSet<Xyz> _hashSet = new();
        Xz[] _offsets = new Xz[]
        {
            new Xz(-1, -1),
            new Xz(-1,  0),
            new Xz(-1,  1),
            new Xz( 0, -1),
            new Xz( 0,  1),
            new Xz( 1, -1),
            new Xz( 1,  0),
            new Xz( 1,  1)
        };

        public LiquidManager()
        {
            _updateBehaviour = new GameObject().AddComponent<UpdateBehaviour>();
            _updateBehaviour.OnUpdateAction = Update;

            _water = Manager<AssetLibrary>.Current.Get<Item>("base/water.item");
            _color = _water.Color;
            // Water color halfway to black, e.g. (0.2, 0.4, 0.8) becomes (0.1, 0.2, 0.4).
            _deepColor = Color.Lerp(_color, Color.black, .5f);
        }

        private void Update()
        {
            if (_emitterList.Count > 0)
                Emit(_emitterList.Random());

            if (_list.Count > 0)
            {
                // Three rounds of up to 100 random picks. Each round stops at the first cell Flood
                // accepts, so at most three cells flood per frame.
                for (int n = 0; n < 3; n++)
                {
                    for (int i = 0; i < 100; i++)
                    {
                        if (Flood(_list.Random()))
                            break;
                    }
                }
            }

        }

        public void Emit(Xyz xyz)
        {
            var world = Manager<WorldManager>.Current;
            // Emits only when xyz is the top of the column, floating voxels included. The liquid
            // starts one cell above it.
            if (world.GetHeight(xyz) != xyz.Y)
                return;

            Spawn(xyz + Xyz.Up, MaxCount);
        }

        /// <summary>
        /// Puts a liquid voxel at xyz, the cell just above its column's top, and adds it to the
        /// flood list, which holds at most count cells. Cells above MaxHeight or holding a
        /// building take no liquid. Liquid lying on liquid takes the deep colour.
        /// </summary>
        private bool Spawn(Xyz xyz, int count)
        {
            var world = Manager<WorldManager>.Current;
            if (_list.Count >= count || xyz.Y > WorldManager.MaxHeight || world.GetBuildings(xyz) != null)
                return false;

            var color = world.GetVoxel(xyz - Xyz.Up).IsLiquid ? _deepColor : _color;
            world.PutVoxel(xyz, new Voxel { Color = color, IsLiquid = true });
            if (_hashSet.Add(xyz))
                _list.Add(xyz);
            return true;
        }

        /// <summary>
        /// Liquid at xyz spills into the first of its eight neighbours whose top lies below it,
        /// one cell onto that top, so a basin fills up to xyz's level one cell per call. False
        /// when xyz holds no liquid any more or nothing around it is lower.
        /// </summary>
        public bool Flood(Xyz xyz)
        {
            var world = Manager<WorldManager>.Current;
            if (!world.GetVoxel(xyz).IsLiquid)
                return false;

            foreach (var offset in _offsets)
            {
                var surface = world.GetSurface((Xz)xyz + offset);
                if (surface.Y < xyz.Y && Spawn(surface + Xyz.Up, MaxCount))
                    return true;
            }

            return false;
        }

        public void AddEmitter(Xyz xyz)
        {
            if (_emitterHashSet.Add(xyz))
                _emitterList.Add(xyz);
        }
    }
}
