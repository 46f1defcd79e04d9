/*
 * An item storage drawn as a stack. Attach creates a child renderer under the given transform, and
 * Detach destroys it; SharedData is the base data cast to the stack type.
 */
using UnityEngine;

namespace QuateRel.Storages
{
    public class StackItemStorage : ItemStorage
    {
        private StackItemStorageRenderer _renderer;

        public new StackItemStorageSharedData SharedData
        {
            // The cast throws if the base holds shared data of another type.
            get => (StackItemStorageSharedData) base.SharedData;
            set => base.SharedData = value;
        }

        public override void Attach(MonoBehaviour parent, Transform transform)
        {
            base.Attach(parent, transform);
            _renderer = StackItemStorageRenderer.Create(this, transform);
        }

        public override void Detach()
        {
            base.Detach();
            Object.Destroy(_renderer.gameObject);
            _renderer = null;
        }

        public override Storage Instantiate(bool preserveContents)
        {
            // The copy shares the same shared data object, and the count is copied only when
            // preserveContents is set.
            var instantiated = new StackItemStorage
            {
                SharedData = SharedData
            };

            if (preserveContents)
                instantiated.SetCount(Count);

            return instantiated;
        }
    }
}
