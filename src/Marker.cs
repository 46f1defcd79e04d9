/*
 * Registers objects of type T per Xz cell in a lazily created instance for each type. The
 * constructor creates a GameObject with an UpdateBehaviour; destroying that object clears the
 * instance, so the next Current access starts empty. Each cell holds a list without duplicates,
 * and every Get overload returns the first object marked in the first occupied cell it scans, or
 * default.
 */
using System;
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;

namespace QuateRel
{
    public class Marker<T>
    {
        private static Marker<T> _current;

        public static Marker<T> Current => _current ?? (_current = new Marker<T>());

        private readonly Dictionary<Xz, List<T>> _data = new Dictionary<Xz, List<T>>();
        /// <summary>
        /// This single empty list is returned for every unmarked cell, so callers must not add to
        /// what GetAll returns.
        /// </summary>
        private readonly List<T> _emptyList = new List<T>();

        public Marker()
        {
            new UnityEngine.GameObject(this.GetType().Name)
                .AddComponent<UpdateBehaviour>().OnDestroyAction = () => _current = null;
        }

        public bool Mark(Xz xz, T target)
        {
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }

            // A cell's list is created on its first mark, with room for 32 entries.
            if (!_data.TryGetValue(xz, out var list))
                _data.Add(xz, list = new List<T>(32));

            // Contains is a linear scan. A target already present is not added again, and the
            // method returns false.
            if (!list.Contains(target))
            {
                list.Add(target);
                return true;
            }

            return false;
        }

        public bool Unmark(Xz xz, T target)
        {
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }

            if (_data.TryGetValue(xz, out var list))
            {
                // Lists emptied this way stay in _data.
                list.Remove(target);
            }

            return false;
        }

        public List<T> GetAll(Xz xz)
        {
            return _data.TryGetValue(xz, out var list) ? list : _emptyList;
        }

        public T Get(Xz xz)
        {
            var list = GetAll(xz);

            return list.Count > 0 ? list[0] : default;
        }

        public T Get(Building building, int margin = 0)
        {
            // Example: a building at (10,4) with size (2,3) and margin 1 scans from (9,3) to
            // (12,7), with both corners inclusive.
            var m = new Xz(margin, margin);
            return Get(building.Position - m, building.Position + building.Size + m - Xz.One);
        }

        public T Get(Xz min, Xz max)
        {
            // X is the outer loop and Z the inner, both inclusive, so the lowest X column wins
            // ties.
            for (var x = min.X; x <= max.X; x++)
            {
                for (var z = min.Z; z <= max.Z; z++)
                {
                    var t = Get(new Xz(x, z));
                    if (t != null)
                    {
                        return t;
                    }
                }
            }

            return default;
        }

        public T Get(RectArea area)
        {
            for (var i = 0; i < area.Count; i++)
            {
                var t = Get(area[i]);
                if (t != null)
                    return t;
            }

            return default;
        }
    }
}
