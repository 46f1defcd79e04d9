/*
 * Forwards Unity's per-frame and lifecycle callbacks from one GameObject to assignable delegates,
 * so code outside a MonoBehaviour can run on Update, LateUpdate, focus changes, destroy and gizmo
 * drawing. Create makes the GameObject and the component together. Update and LateUpdate wrap
 * their delegate between Start and Stop on the lazily obtained UpdateBehaviourManager, which
 * records how long each call took.
 */
using System;

using UnityEngine;

// ReSharper disable once CheckNamespace

namespace QuateRel
{
    public class UpdateBehaviour : MonoBehaviour
    {
        private MethodNameCache _methodNameCache;

        public Action<bool> OnApplicationFocusAction { get; set; }

        public Action OnDestroyAction { get; set; }

        public Action OnDrawGizmosAction { get; set; }

        public Action OnLateUpdateAction { get; set; }

        public Action OnUpdateAction { get; set; }

        public static UpdateBehaviour Create(string name)
        {
            // The new GameObject takes the given name, and the timing overlay later prints that
            // name before each method.
            var updateBehaviour = new GameObject(name).AddComponent<UpdateBehaviour>();
            updateBehaviour._methodNameCache = new MethodNameCache(name);
            return updateBehaviour;
        }

        protected void LateUpdate()
        {
            // CallerMemberName passes "LateUpdate" as the method label; Stop must follow so the
            // timed entry is recorded even when no delegate is set.
            LazyManager<UpdateBehaviourManager>.Current.Start(this);
            OnLateUpdateAction?.Invoke();
            LazyManager<UpdateBehaviourManager>.Current.Stop();
        }

        protected void OnApplicationFocus(bool focus)
        {
            OnApplicationFocusAction?.Invoke(focus);
        }

        protected void OnDestroy()
        {
            OnDestroyAction?.Invoke();
        }

        protected void OnDrawGizmos()
        {
            OnDrawGizmosAction?.Invoke();
        }
        
        protected void Update()
        {
            // The same pairing as in LateUpdate, labelled "Update", times this object's update
            // delegate.
            LazyManager<UpdateBehaviourManager>.Current.Start(this);
            OnUpdateAction?.Invoke();
            LazyManager<UpdateBehaviourManager>.Current.Stop();
        }
        
        /// <summary>
        /// Holds precomputed "name.LateUpdate" and "name.Update" strings built from the object name
        /// given to Create.
        /// </summary>
        private readonly struct MethodNameCache
        {
            public readonly string LateUpdate;
            public readonly string Update;

            public MethodNameCache(string updateBehaviourName)
            {
                LateUpdate = $"{updateBehaviourName}.{nameof(LateUpdate)}";
                Update = $"{updateBehaviourName}.{nameof(Update)}";
            }
        }
    }
}
