/*
 * Item storage that owns a scene renderer while it is attached. Attach creates the renderer under
 * the given transform, Detach destroys the renderer's game object, and Instantiate builds a new
 * storage with the same shared data, copying the item count only when asked.
 */
using QuateRel.Game.UI;
using UnityEngine;

namespace QuateRel.Storages
{
  public class HeapItemStorage : ItemStorage
  {
    private HeapItemStorageRenderer _renderer;

    public HeapItemStorageSharedData SharedData
    {
      get => (HeapItemStorageSharedData) base.SharedData;
      set => base.SharedData = value;
    }

    public override void Attach(MonoBehaviour parent, Transform transform)
    {
      base.Attach(parent, transform);
      this._renderer = HeapItemStorageRenderer.Create(this, transform);
    }

    public override void Detach()
    {
      base.Detach();
      Object.Destroy(this._renderer.gameObject);
      this._renderer = null;
    }

    public override Storage Instantiate(bool preserveContents)
    {
      HeapItemStorage heapItemStorage = new HeapItemStorage()
      {
        SharedData = this.SharedData
      };
      if (preserveContents)
        heapItemStorage.SetCount(this.Count);
      return heapItemStorage;
    }
  }
}
