/*
 * Keeps per-type pool counters and, when DebugSettings.PoolManager is on, draws them each late
 * update in a text area, one line per type: balance, takes, releases, count, capacity, then the
 * type.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

namespace QuateRel
{
    public class PoolManager : LazyManager<PoolManager>
    {
        readonly Dictionary<Type, Stats> _typeToStats = new Dictionary<Type, Stats>();

        protected override void OnLateUpdate()
        {
            if (!DebugSettings.PoolManager)
                return;

            GUIHelper.Draw(() =>
            {
                GUILayout.TextArea(string.Join("\n",
                    _typeToStats.Select(x => $"{x.Value.Balance} {x.Value.Take} {x.Value.Release} {x.Value.Count} {x.Value.Capacity} {x.Key}").ToList()));
            });
        }

        public void Release<T>(int count, int capacity)
        {
            Track<T>(count, capacity, release: 1);
        }

        public void Take<T>(int count, int capacity)
        {
            Track<T>(count, capacity, take: 1);
        }

        /// <summary>
        /// Stats is a struct, so TryGetValue hands back a copy (all zeros for an unseen type) and
        /// the edited copy must be written back; two takes and one release give Take 2, Release 1,
        /// Balance 1.
        /// </summary>
        void Track<T>(int count, int capacity, int take = 0, int release = 0)
        {
            var key = typeof(T);

            _typeToStats.TryGetValue(key, out var record);
            record.Count = count;
            record.Capacity = capacity;
            record.Take += take;
            record.Release += release;
            _typeToStats[key] = record;
        }

        struct Stats
        {
            public int Balance => Take - Release;
            public int Capacity { get; set; }
            public int Count { get; set; }
            public int Release { get; set; }
            public int Take { get; set; }
        }
    }
}
