/*
 * Lets headquarters reach the building removal checks only when a debug setting allows it.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel.Tools.Remover.Handlers {
    public class HeadquartersRemoverHandler : BuildingRemoverHandler<Headquarters> {
        public override bool Match(Component target) => target is Headquarters;

        /// <summary>
        /// A non-empty list is refused with a null reason unless
        /// DebugSettings.AllowHeadquartersRemoving is on. An empty list goes straight to the
        /// building checks.
        /// </summary>
        protected override bool CanRemoveInternal(List<Headquarters> targets, out string reason) {
            foreach (var headquarters in targets) {
                if (!DebugSettings.AllowHeadquartersRemoving) {
                    reason = null;
                    return false;
                }
            }

            return base.CanRemoveInternal(targets, out reason);
        }
    }
}
