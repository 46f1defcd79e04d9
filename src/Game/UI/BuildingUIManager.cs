/*
 * Dispatches building clicks to registered handlers, with separate lists for normal and alt
 * clicks. Registration appends a handler and marks its list dirty. Before each lookup, a dirty
 * list is sorted by descending Helper.GetDepth of the handler's type, and the first handler whose
 * type the building is assignable to is the only one consulted. OnInitialize fills both lists
 * through BuildingUIHelper. A successful show plays a click sound unless the caller turns it off.
 */
using System;
using System.Collections.Generic;
using QuateRel.Audio;
using QuateRel.Buildings;
using QuateRel.Serialization;

namespace QuateRel.Game.UI
{
    public class BuildingUIManager : LazyManager<BuildingUIManager>
    {
        private readonly List<Handler> _altHandlers = new List<Handler>();

        private readonly List<Handler> _handlers = new List<Handler>();

        private bool _altDirty;

        private bool _dirty;

        public bool CanShowAltWindow(Building building)
        {
            return CanShowWindowInternal(_altHandlers, ref _altDirty, building);
        }

        public bool CanShowWindow(Building building)
        {
            return CanShowWindowInternal(_handlers, ref _dirty, building);
        }

        public void RegisterAltHandler<TBuilding>(Func<TBuilding, bool> show) where TBuilding : Building
        {
            // Without a canShow delegate, the handler always reports that it can show.
            RegisterAltHandler(show, x => true);
        }

        public void RegisterAltHandler<TBuilding>(Func<TBuilding, bool> show, Func<TBuilding, bool> canShow) where TBuilding : Building
        {
            RegisterHandlerInternal(_altHandlers, ref _altDirty, show, canShow);
        }

        public void RegisterHandler<TBuilding>(Func<TBuilding, bool> show) where TBuilding : Building
        {
            RegisterHandler(show, x => true);
        }

        public void RegisterHandler<TBuilding>(Func<TBuilding, bool> show, Func<TBuilding, bool> canShow) where TBuilding : Building
        {
            RegisterHandlerInternal(_handlers, ref _dirty, show, canShow);
        }

        public bool ShowAltWindow(Building building, bool playClickSound = true)
        {
            return ShowWindowInternal(_altHandlers, ref _altDirty, building, playClickSound);
        }
        
        public bool ShowWindow(Building building, bool playClickSound = true)
        {
            return ShowWindowInternal(_handlers, ref _dirty, building, playClickSound);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            BuildingUIHelper.RegisterHandlers(this);
            BuildingUIHelper.RegisterAltHandlers(this);
        }

        private bool CanShowWindowInternal(List<Handler> handlers, ref bool dirty, Building building)
        {
            Invalidate(handlers, ref dirty);
            if (building != null)
            {
                foreach (Handler handler in handlers)
                {
                    // Only the first matching handler answers. If its CanShow returns false, no
                    // handler later in the list is tried.
                    if (handler.Type.IsAssignableFrom(building.GetType()))
                    {
                        return handler.CanShow(building);
                    }
                }
            }

            return false;
        }

        private void Invalidate(List<Handler> handlers, ref bool dirty)
        {
            if (!dirty)
            {
                return;
            }

            // Comparing y to x sorts by descending GetDepth. The sort is deferred to lookup time,
            // so any number of registrations cost one sort.
            handlers.Sort((Handler x, Handler y) => Helper.GetDepth(y.Type).CompareTo(Helper.GetDepth(x.Type)));
            dirty = false;
        }

        private void RegisterHandlerInternal<TBuilding>(List<Handler> handlers, ref bool dirty,
            Func<TBuilding, bool> show,
            Func<TBuilding, bool> canShow) where TBuilding : Building
        {
            // The typed delegates are wrapped with casts to TBuilding. They are only invoked after
            // the IsAssignableFrom check has matched the building to this type.
            handlers.Add(new Handler(typeof(TBuilding), x => show((TBuilding)x), x => canShow((TBuilding)x)));
            dirty = true;
        }

        private bool ShowWindowInternal(List<Handler> handlers, ref bool dirty, Building building,
            bool playClickSound)
        {
            Invalidate(handlers, ref dirty);
            if (building != null)
            {
                foreach (Handler handler in handlers)
                {
                    if (handler.Type.IsAssignableFrom(building.GetType()))
                    {
                        // A false result is returned as is, with no sound and no fallback to
                        // another handler.
                        var result = handler.Show(building);
                        if (result && playClickSound)
                        {
                            Manager<SoundManager>.Current.PlayOnce(R.Audio.Click);
                        }

                        return result;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Pairs a building type with its show and canShow delegates, both already wrapped to
        /// accept any Building.
        /// </summary>
        private class Handler
        {
            public Handler(Type type, Func<Building, bool> show, Func<Building, bool> canShow)
            {
                Type = type;
                Show = show;
                CanShow = canShow;
            }

            public Func<Building, bool> CanShow { get; }

            public Func<Building, bool> Show { get; }

            public Type Type { get; }
        }
    }
}
