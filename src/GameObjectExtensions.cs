using UnityEngine;

namespace QuateRel
{
    public static class GameObjectExtensions
    {
        public static T AddComponentSingle<T>(this GameObject gameObject) where T : Component
        {
            // Throws rather than add a duplicate component.
            ExceptionHelper.ThrowIfComponentAlreadyAdded<T>(gameObject);
            return gameObject.AddComponent<T>();
        }

        public static GameObject AddMeshRenderer(this GameObject gameObject, Mesh mesh = null)
        {
            gameObject.AddComponent<MeshFilter>().sharedMesh = mesh;
            // Every mesh gets the shared palette material from the asset library.
            gameObject.AddComponent<MeshRenderer>().sharedMaterial = Manager<AssetLibrary>.Current.PaletteMaterial;
            return gameObject;
        }

        /// <summary>
        /// The component of that type already on the object, or a new one when there is none, so
        /// a helper can be set up more than once on the same control.
        /// </summary>
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            var component = gameObject.GetComponent<T>();
            if (component != null)
            {
                return component;
            }

            return gameObject.AddComponent<T>();
        }
    }
}
