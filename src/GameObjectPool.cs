using UnityEngine;

namespace QuateRel
{
    /// <summary>
    ///     An object pool specialized for components which serve as components of game objects.
    /// </summary>
    public class GameObjectPool<T> : PoolBase<T>
        where T : Component
    {
        /// <summary>
        /// New instances are created under this transform, so the pooled objects share one parent
        /// in the hierarchy.
        /// </summary>
        private readonly Transform _parent;
        private readonly T _template;

        /// <summary>
        ///     Initializes a new instance of the <see cref="GameObjectPool{T}" /> class.
        /// </summary>
        public GameObjectPool(T template, Transform parent)
            : base(0)
        {
            _template = template;
            _parent = parent;
        }

        /// <summary>
        /// A whole copy of the template's game object is made, and the T component is read from
        /// that copy.
        /// </summary>
        protected override T CreateItem() => Object.Instantiate(_template.gameObject, _parent).GetComponent<T>();

        /// <summary>
        /// Released items are deactivated rather than destroyed so they can be taken again later.
        /// </summary>
        protected override void OnRelease(T item) => item.SetActive(false);

        protected override void OnTake(T item) => item.SetActive(true);
    }
}
