/*
 * Holds one appearance entry per vehicle task type (icon, name, description, optional color and
 * whether the user may add it), filled in OnInitialize. LoadTask, UnloadTask and RefitTask carry a
 * predicate that rejects tasks whose destination location is a waypoint, and WaitTask has no
 * predicate. GetAll returns the manager's own dictionary rather than a copy, so every caller
 * shares one instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// Lazy singleton to get task appearances per task type.
    /// </summary>
    public class VehicleTaskAppearances : LazyManager<VehicleTaskAppearances>
    {
        private Dictionary<Type, VehicleTaskAppearance> _values;

        /// <summary>
        /// Callers get the live dictionary, so changes made through it affect every later lookup.
        /// </summary>
        public static Dictionary<Type, VehicleTaskAppearance> GetAll() => Current._values;

        protected override void OnInitialize() =>
            _values = new Dictionary<Type, VehicleTaskAppearance>
            {
                {
                    typeof(LoadTask),
                    new VehicleTaskAppearance
                    {
                        Icon = FontIcon.FaSolid("\uF062"),
                        DisplayName = S.Load,
                        Description = S.LoadDescription,
                        CanBeAddedByUser = true,
                        Predicate = x => !x.Destination.Location.Waypoint,
                    }
                },
                {
                    typeof(UnloadTask),
                    new VehicleTaskAppearance
                    {
                        Icon = FontIcon.FaSolid("\uF063"),
                        DisplayName = S.Unload,
                        Description = S.UnloadDescription,
                        CanBeAddedByUser = true,
                        Predicate = x => !x.Destination.Location.Waypoint,
                    }
                },
                {
                    typeof(RefitTask),
                    new VehicleTaskAppearance
                    {
                        Icon = FontIcon.FaSolid("\uF013"),
                        DisplayName = S.TaskRefit,
                        Description = S.TaskRefitDescription,
                        Color = ColorHelper.FromHexString("fc8a07"),
                        CanBeAddedByUser = true,
                        Predicate = x => !x.Destination.Location.Waypoint,
                    }
                },
                {
                    typeof(WaitTask),
                    new VehicleTaskAppearance
                    {
                        Icon = FontIcon.FaSolid("\uF252"),
                        DisplayName = S.TaskWait,
                        Description = S.TaskWaitDescription,
                        CanBeAddedByUser = true,
                    }
                },
            };

        public struct VehicleTaskAppearance
        {
            public bool CanBeAddedByUser;
            /// <summary>
            /// Null means no specific color. Only RefitTask sets one here.
            /// </summary>
            public Color? Color;
            public DisplayString Description;
            public DisplayString DisplayName;
            /// <summary>
            /// No entry here sets this field, so it is false for all four task types.
            /// </summary>
            public bool HighPriority;
            public FontIcon? Icon;
            /// <summary>
            /// Only Load, Unload and Refit set this. WaitTask leaves it null.
            /// </summary>
            public Func<VehicleStationTask, bool> Predicate;
        }
    }
}
