using System;
using System.Reflection;
using UnityEngine;

namespace QuateRel.Utils
{
    /// <summary>
    /// Loads the resources that the generated container R hands out.
    /// </summary>
    public static class RHelper
    {
        /// <summary>
        /// Loads the resource at the path under Resources into the field on first use and returns
        /// the field from then on. A field whose object has been destroyed counts as empty and is
        /// loaded again. A missing resource is logged as an error and null is returned.
        /// </summary>
        public static T Load<T>(ref T field, string path)
            where T : UnityEngine.Object
        {
            if (field == null)
            {
                field = Resources.Load<T>(path);
                if (field == null)
                {
                    Debug.LogError($"Resource {typeof(T).Name} not found at {path}.");
                }
            }

            return field;
        }

        /// <summary>
        /// Reads every resource property of R and its nested classes, so all resources are loaded
        /// up front instead of on first use. A property that fails is logged and the rest still
        /// load.
        /// </summary>
        public static void LoadAll()
        {
            LoadAll(typeof(R));
        }

        private static void LoadAll(Type container)
        {
            foreach (var property in container.GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                if (property.GetIndexParameters().Length > 0)
                {
                    continue;
                }

                try
                {
                    property.GetValue(null);
                }
                catch (TargetInvocationException exception)
                {
                    Debug.LogException(exception.InnerException ?? exception);
                }
            }

            foreach (var nestedType in container.GetNestedTypes(BindingFlags.Public))
            {
                LoadAll(nestedType);
            }
        }
    }
}
