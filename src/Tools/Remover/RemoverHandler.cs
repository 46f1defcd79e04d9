/*
 * Adapts the Component-based IRemoverHandler calls to typed overrides for one component type T.
 * Public methods filter or cast the components to T and forward them to the protected Internal
 * methods that subclasses implement. A shared list buffer and a PriceCounter are filled during
 * each call and emptied before it returns, so nothing carries over between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Audio;

namespace QuateRel.Tools.Remover {
    public abstract class RemoverHandler<T> : IRemoverHandler where T : Component {
        private readonly PriceCounter _priceCounter = new PriceCounter();
        private readonly List<T> _targets = new List<T>();
        
        /// <summary>
        /// SetTargets drops components that are not T, so a mixed list is judged only on its T
        /// members.
        /// </summary>
        public bool CanRemove(UniqueList<Component> targets, out string reason) {
            SetTargets(targets);
            var result = CanRemoveInternal(_targets, out reason);
            _targets.Clear();
            return result;
        }

        public double GetRemovePrice(UniqueList<Component> targets) {
            // The counter is reset in finally, so an exception from an override cannot leave a
            // partial sum for the next call. Entries that are not T add nothing.
            try {
                for (var i = 0; i < targets.Count; i++) {
                    var target = targets[i] as T;
                    if (target != null) {
                        GetRemovePriceInternal(_priceCounter, target);
                    }
                }

                return _priceCounter.Value;
            }
            finally {
                _priceCounter.Reset();
            }
        }
        
        /// <summary>
        /// These direct casts throw InvalidCastException when target is not a T, whereas the list
        /// methods skip such entries.
        /// </summary>
        public Sound GetRemoveSound(Component target) => GetRemoveSoundInternal((T) target);

        public Vector3 GetTooltipWorldPosition(Component target) => GetCostTooltipWorldPositionInternal((T)target);
        
        public abstract bool Match(Component target);

        public void PickAdditionalTargets(Component target, UniqueList<Component> targets) {
            // The pooled list is returned when the using scope ends. The default override adds
            // nothing, so only the picked target remains.
            using var additionalTargets = PooledUniqueList<T>.Take();
            PickAdditionalTargetsInternal((T) target, additionalTargets);
            for (var i = 0; i < additionalTargets.Count; i++) {
                targets.Add(additionalTargets[i]);
            }
        }

        public void Remove(UniqueList<Component> targets) {
            SetTargets(targets);
            RemoveInternal(_targets);
            _targets.Clear();
        }

        public bool RequiresConfirmation(Component target, out string confirmationMessage) =>
            RequiresConfirmationInternal((T) target, out confirmationMessage);

        public void SetTint(UniqueList<Component> targets, Color? color) {
            for (var i = 0; i < targets.Count; i++) {
                var target = targets[i] as T;
                if (target != null) {
                    SetTintInternal(target, color);
                }
            }
        }

        /// <summary>
        /// The default allows removal with a null reason. Subclasses that chain to it get this
        /// result only after their own checks pass.
        /// </summary>
        protected virtual bool CanRemoveInternal(List<T> targets, out string reason) {
            reason = null;
            return true;
        }

        protected abstract Vector3 GetCostTooltipWorldPositionInternal(T target);

        protected abstract void GetRemovePriceInternal(PriceCounter priceCounter, T target);

        protected abstract Sound GetRemoveSoundInternal(T target);

        protected virtual void PickAdditionalTargetsInternal(T target, UniqueList<T> targets) {
        }

        protected abstract void RemoveInternal(List<T> targets);

        protected virtual bool RequiresConfirmationInternal(T target, out string confirmationMessage) {
            confirmationMessage = null;
            return false;
        }
        
        protected abstract void SetTintInternal(T target, Color? color);

        private void SetTargets(UniqueList<Component> targets) {
            for (var i = 0; i < targets.Count; i++) {
                var target = targets[i] as T;
                if (target != null) {
                    _targets.Add(target);
                }
            }
        }
    }
}
