using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace QuateRel
{
    /// <summary>
    /// Lets any component show, hide or destroy the game object it sits on, as the game does
    /// with text, buttons, transforms and its own behaviours, and move a transform to a layer;
    /// and turns lists into read-only ImmutableLists.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Returns the value it set, so a caller can fill in what is shown only when it is shown:
        /// if (text.SetActive(hasValue)) { ... }.
        /// </summary>
        public static bool SetActive(this Component component, bool value = true)
        {
            component.gameObject.SetActive(value);
            return value;
        }

        /// <summary>
        /// Only calls SetActive when the state changes, so a list refreshed every frame does not
        /// toggle objects that are already right.
        /// </summary>
        public static void SetActiveFast(this Component component, bool value)
        {
            if (component.gameObject.activeSelf != value)
            {
                component.gameObject.SetActive(value);
            }
        }

        public static void DestroyGameObject(this Component component, bool immediate = false)
        {
            if (immediate)
            {
                Object.DestroyImmediate(component.gameObject);
            }
            else
            {
                Object.Destroy(component.gameObject);
            }
        }

        /// <summary>
        /// Moves only this object to the layer; its children keep theirs.
        /// </summary>
        public static void SetLayer(this Transform transform, Layer layer)
        {
            transform.gameObject.layer = (int)layer;
        }

        /// <summary>
        /// Moves the object and everything below it to the layer, so cameras show or hide it as one.
        /// </summary>
        public static void SetLayerRecursively(this Transform transform, Layer layer)
        {
            transform.SetLayer(layer);
            foreach (Transform child in transform)
            {
                child.SetLayerRecursively(layer);
            }
        }

        /// <summary>
        /// Copies the items into a new list, so later changes to the source don't show through
        /// (Biome.Plants and StorageNetworkBuilding's getters return copies).
        /// </summary>
        public static ImmutableList<T> ToImmutableList<T>(this IEnumerable<T> source) => new ImmutableList<T>(source.ToList());
    }
}
