/*
 * Base for storage renderers; Detach destroys the renderer's own GameObject.
 */
using UnityEngine;

namespace QuateRel.Storages
{
    public abstract class StorageRenderer : MonoBehaviour
    {
        public virtual void Detach()
        {
            Extensions.DestroyGameObject(this, false);
        }
    }
}
