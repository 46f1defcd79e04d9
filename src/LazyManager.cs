/*
 * Lazily creates one instance per concrete subclass T the first time Current is read, and ties it
 * to its own UpdateBehaviour named after T. The constructor routes that behaviour's update,
 * late-update, gizmo and destroy callbacks to virtual hooks that subclasses override. When the
 * behaviour is destroyed, OnDeinitialize runs and the static instance is cleared, so the next read
 * of Current builds a fresh instance with a new behaviour.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace QuateRel
{
    public abstract class LazyManager<T> where T : LazyManager<T>, new()
    {
        private static T _current;

        protected LazyManager()
        {
            Behaviour = UpdateBehaviour.Create(typeof(T).Name);
            Behaviour.OnUpdateAction = OnUpdate;
            Behaviour.OnLateUpdateAction = OnLateUpdate;
            Behaviour.OnDrawGizmosAction = OnDrawGizmos;
            // Clearing _current here is what lets Current rebuild the manager once its behaviour
            // object is gone; IsInitialized turns false at the same moment.
            Behaviour.OnDestroyAction = () =>
            {
                OnDeinitialize();

                _current = null;
            };

            // OnInitialize runs inside the base constructor, before any subclass constructor body,
            // so it can rely on subclass field initializers but not on values set in a subclass
            // constructor.
            OnInitialize();
        }

        private static void OnBeforeCreate()
        {
            var scene = SceneManager.GetActiveScene();
            if (!scene.isLoaded)
            {
                // Only a warning: the instance is still created even though the active scene is
                // not loaded.
                Debug.LogWarning($"Access LazyManager<{typeof(T).Name}> while {scene.name} is unloaded.");
            }
        }

        protected Logger<T> Logger { get; } = new Logger<T>();

        public static T Current
        {
            get
            {
                if (_current == null)
                {
                    OnBeforeCreate();

                    _current = new T();
                }

                return _current;
            }
        }

        /// <summary>
        /// Unlike Current, this never creates the instance.
        /// </summary>
        public static bool IsInitialized => _current != null;

        protected UpdateBehaviour Behaviour { get; }

        protected TChild InstantiateChild<TChild>(TChild original)
            where TChild : UnityEngine.Object
        {
            // Children are parented under the behaviour's transform, so they are destroyed along
            // with it.
            return GameObject.Instantiate(original, Behaviour.transform);
        }

        protected virtual void OnDeinitialize()
        {
        }

        protected virtual void OnDrawGizmos()
        {
        }

        protected virtual void OnInitialize()
        {
        }

        protected virtual void OnLateUpdate()
        {
        }

        protected virtual void OnUpdate()
        {
        }

        protected Coroutine StartCoroutine(IEnumerator routine)
        {
            return Behaviour.StartCoroutine(routine);
        }

        protected void StopCoroutine(IEnumerator routine)
        {
            Behaviour.StopCoroutine(routine);
        }

        protected void StopCoroutine(Coroutine routine)
        {
            Behaviour.StopCoroutine(routine);
        }
    }
}
