namespace QuateRel
{
    /// <summary>
    /// Scene singleton that exists only once Initialize has been called; until then Current is
    /// null. Unlike LazyManager, a read of Current never builds the instance. Destroying its
    /// UpdateBehaviour (for example when the scene unloads) deinitializes it and clears Current,
    /// so the next Initialize builds a fresh one.
    /// </summary>
    public abstract class Manager<T> where T : Manager<T>, new()
    {
        private static T _current;

        protected Manager()
        {
            Behaviour = UpdateBehaviour.Create(typeof(T).Name);
            Behaviour.OnUpdateAction = OnUpdate;
            Behaviour.OnLateUpdateAction = OnLateUpdate;
            Behaviour.OnDrawGizmosAction = OnDrawGizmos;
            Behaviour.OnApplicationFocusAction = OnApplicationFocus;
            Behaviour.OnDestroyAction = () =>
            {
                OnDeinitialize();

                // Only the live instance clears Current; a stale one must not null its successor.
                if (_current == this)
                {
                    _current = null;
                }
            };
        }

        public static T Current => _current;

        /// <summary>
        /// Builds the instance if there is none yet; later calls do nothing. Current is assigned
        /// before OnInitialize runs, so overrides may read it.
        /// </summary>
        public static void Initialize()
        {
            if (_current != null)
            {
                return;
            }

            _current = new T();
            _current.OnInitialize();
        }

        /// <summary>
        /// Property initializers run before the constructor body, so Logger is ready inside
        /// OnInitialize.
        /// </summary>
        protected Logger<T> Logger { get; } = new Logger<T>();

        protected UpdateBehaviour Behaviour { get; }

        protected virtual void OnApplicationFocus(bool focus)
        {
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
    }
}
