/*
 * Holds the remover handlers and returns the first one whose Match accepts a target, or null if
 * none does. Registering a handler marks the list dirty. The next lookup then sorts the handlers
 * by descending Helper.GetDepth of their types before searching.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Tools.Remover.Handlers;

namespace QuateRel.Tools.Remover {
    public class RemoverHandlerManager : LazyManager<RemoverHandlerManager> {
        private readonly List<IRemoverHandler> _handlers = new List<IRemoverHandler>();
        private bool _dirty;

        public IRemoverHandler GetHandler(Component target) {
            if (_dirty) {
                // The order settles overlapping matches. A Headquarters matches both
                // HeadquartersRemoverHandler and BuildingRemoverHandler<Building>, and whichever
                // comes first after the sort handles it. List.Sort is not stable, so handlers with
                // equal depth have no fixed order.
                _handlers.Sort((x, y) => Helper.GetDepth(y.GetType()).CompareTo(Helper.GetDepth(x.GetType())));
                _dirty = false;
            }
            
            foreach (var handler in this._handlers) {
                if (handler.Match(target)) {
                    return handler;
                }
            }

            return null;
        }

        public void RegisterHandler(IRemoverHandler handler) {
            _handlers.Add(handler);
            _dirty = true;
        }

        protected override void OnInitialize() {
            RegisterHandler(new RailRemoverHandler());
            RegisterHandler(new RoadRemoverHandler());
            RegisterHandler(new ConveyorRemoverHandler());
            RegisterHandler(new HeadquartersRemoverHandler());
            RegisterHandler(new VehicleDepotRemoverHandler());
            RegisterHandler(new BuildingRemoverHandler<Building>());
            RegisterHandler(new SignalRemoverHandler());
        }
    }
}
