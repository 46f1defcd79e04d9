using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using QuateRel.Localization;
using QuateRel.SceneControl;
using QuateRel.Serialization;

namespace QuateRel
{
    /// <summary>
    /// Small extension helpers used across the game: showing and destroying components' objects,
    /// colour and vector tweaks, number formatting, and list helpers (copies, random picks,
    /// cyclic access, stack-like removal).
    /// </summary>
    public static class Extensions
    {
        #region Components

        /// <summary>
        /// Destroys the component's whole game object, at the end of the frame or at once.
        /// </summary>
        public static void DestroyGameObject(this Component component, bool immediate = false)
        {
            if (component == null)
            {
                return;
            }

            if (immediate)
            {
                UnityEngine.Object.DestroyImmediate(component.gameObject);
            }
            else
            {
                UnityEngine.Object.Destroy(component.gameObject);
            }
        }

        public static Transform GetLastChild(this Transform transform)
        {
            return transform.childCount > 0 ? transform.GetChild(transform.childCount - 1) : null;
        }

        public static T GetOrAddComponent<T>(this GameObject gameObject)
            where T : Component
        {
            var component = gameObject.GetComponent<T>();
            return component != null ? component : gameObject.AddComponent<T>();
        }

        /// <summary>
        /// Shows or hides the component's game object and returns the value, so it can be used in
        /// a condition.
        /// </summary>
        public static bool SetActive(this Component component, bool value)
        {
            component.gameObject.SetActive(value);
            return value;
        }

        /// <summary>
        /// Like SetActive, but leaves the object alone when it is already in that state.
        /// </summary>
        public static bool SetActiveFast(this Component component, bool value)
        {
            if (component.gameObject.activeSelf != value)
            {
                component.gameObject.SetActive(value);
            }

            return value;
        }

        /// <summary>
        /// Puts only this object on the layer.
        /// </summary>
        public static void SetLayer(this Transform transform, Layer layer)
        {
            transform.gameObject.layer = (int)layer;
        }

        /// <summary>
        /// Puts this object and every descendant on the layer.
        /// </summary>
        public static void SetLayerRecursively(this Transform transform, Layer layer)
        {
            transform.gameObject.layer = (int)layer;
            for (var i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).SetLayerRecursively(layer);
            }
        }

        /// <summary>
        /// The scene controller as the given kind; throws when it is another kind.
        /// </summary>
        public static T As<T>(this SceneController controller)
            where T : SceneController
        {
            return (T)controller;
        }

        #endregion

        #region Colours

        public static Color32 FromHexString(this string hexString)
        {
            return ColorHelper.FromHexString(hexString);
        }

        public static Color GetContrastForegroundColor(this Color color, float threshold = .3f)
        {
            return ColorHelper.GetContrastForegroundColor(color, threshold);
        }

        public static Color MultiplyAlpha(this Color color, float multiplier)
        {
            return new Color(color.r, color.g, color.b, color.a * multiplier);
        }

        public static string ToHexString(this Color32 color)
        {
            return ColorHelper.ToHexString(color);
        }

        public static Color WithAlpha(this Color color, float alpha)
        {
            return new Color(color.r, color.g, color.b, alpha);
        }

        public static Color32 WithAlpha(this Color32 color, byte alpha)
        {
            return new Color32(color.r, color.g, color.b, alpha);
        }

        #endregion

        #region Vectors

        public static Vector3 Abs(this Vector3 vector)
        {
            return new Vector3(Mathf.Abs(vector.x), Mathf.Abs(vector.y), Mathf.Abs(vector.z));
        }

        public static Vector3 AddX(this Vector3 vector, float x)
        {
            return new Vector3(vector.x + x, vector.y, vector.z);
        }

        /// <summary>
        /// The eight corners of the box.
        /// </summary>
        public static IEnumerable<Vector3> GetVertices(this Bounds bounds)
        {
            var min = bounds.min;
            var max = bounds.max;
            for (var i = 0; i < 8; i++)
            {
                yield return new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
            }
        }

        public static Vector3 ResetY(this Vector3 vector)
        {
            return new Vector3(vector.x, 0f, vector.z);
        }

        /// <summary>
        /// The vector turned a quarter turn clockwise: (x, y) gives (y, -x).
        /// </summary>
        public static Vector2 Right(this Vector2 vector)
        {
            return new Vector2(vector.y, -vector.x);
        }

        public static Vector2 Round(this Vector2 vector)
        {
            return new Vector2(Mathf.Round(vector.x), Mathf.Round(vector.y));
        }

        public static Vector3 Round(this Vector3 vector)
        {
            return new Vector3(Mathf.Round(vector.x), Mathf.Round(vector.y), Mathf.Round(vector.z));
        }

        /// <summary>
        /// The column containing the point.
        /// </summary>
        public static Xz ToXz(this Vector3 vector)
        {
            return new Xz(Mathf.FloorToInt(vector.x), Mathf.FloorToInt(vector.z));
        }

        /// <summary>
        /// The vector with its height replaced (0 by default), scaled to length 1 when normalize is
        /// set, as for a flattened direction.
        /// </summary>
        public static Vector3 WithY(this Vector3 vector, float y = 0f, bool normalize = false)
        {
            var result = new Vector3(vector.x, y, vector.z);
            return normalize ? result.normalized : result;
        }

        #endregion

        #region Numbers and text

        /// <summary>
        /// Rounds up to a whole number of steps: 2601 with step 10 gives 2610.
        /// </summary>
        public static double CeilTo(this double value, double step)
        {
            return Math.Ceiling(value / step) * step;
        }

        public static string GetElapsedMillisecondsString(this Stopwatch stopwatch)
        {
            return stopwatch.Elapsed.TotalMilliseconds.ToString("F2", CultureInfo.InvariantCulture) + " ms";
        }

        public static string JoinToString<T>(this IEnumerable<T> values, string separator)
        {
            return string.Join(separator, values);
        }

        /// <summary>
        /// Metres per second to kilometres per hour.
        /// </summary>
        public static float MpsToKph(this float metresPerSecond)
        {
            return metresPerSecond * 3.6f;
        }

        public static string Nicify(this int value)
        {
            return StringHelper.Nicify(value);
        }

        public static string Nicify(this float value)
        {
            return StringHelper.Nicify(value);
        }

        public static double RoundMoney(this double value)
        {
            return Helper.RoundMoney(value);
        }

        public static int RoundToInt(this float value)
        {
            return Mathf.RoundToInt(value);
        }

        /// <summary>
        /// 0 gives "A", 1 "B" and so on.
        /// </summary>
        public static string ToCapitalLetter(this int index)
        {
            return ((char)('A' + index)).ToString();
        }

        /// <summary>
        /// Bytes in the largest unit that keeps the number at least 1: 1536 gives "1.5 KB".
        /// </summary>
        public static string ToFileSizeString(this long bytes)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            double size = bytes;
            var unit = 0;
            while (size >= 1024 && unit < units.Length - 1)
            {
                size /= 1024;
                unit++;
            }

            return size.ToString(unit == 0 ? "0" : "0.#", CultureInfo.InvariantCulture) + " " + units[unit];
        }

        /// <summary>
        /// Seconds as hours and minutes: 3725 gives "1h 2m".
        /// </summary>
        public static string ToHoursMinutesString(this float seconds)
        {
            var totalMinutes = Mathf.FloorToInt(seconds / 60f);
            return $"{totalMinutes / 60}h {totalMinutes % 60}m";
        }

        public static int ToInt(this bool value)
        {
            return value ? 1 : 0;
        }

        /// <summary>
        /// Returns the value once it has been initialized, and throws before, so uninitialized
        /// defaults are never handed out.
        /// </summary>
        public static T TryGet<T>(this T value, bool initialized)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("Value read before initialization.");
            }

            return value;
        }

        #endregion

        #region Enums

        /// <summary>
        /// The localized name from the LocalizedDisplayName attribute of the member with this
        /// value, or the value's name when no such member carries one. Every member with the value
        /// is looked at, so a second name for the same value doesn't hide the attribute.
        /// </summary>
        public static DisplayString GetDisplayName(this Enum value)
        {
            foreach (var field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (!Equals(field.GetValue(null), value))
                {
                    continue;
                }

                var attribute = field.GetCustomAttribute<LocalizedDisplayNameAttribute>();
                if (attribute != null)
                {
                    return LazyManager<LocaleManager>.Current.Locale.GetString(attribute.Key);
                }
            }

            return new DisplayString(value.ToString());
        }

        #endregion

        #region Curves

        /// <summary>
        /// A curve through the points, keyed by their time; the flag is the one
        /// Helper.ToAnimationCurve takes.
        /// </summary>
        public static AnimationCurve ToAnimationCurve(this Dictionary<float, float> points, bool useTime)
        {
            return Helper.ToAnimationCurve(points, useTime);
        }

        #endregion

        #region Collections

        /// <summary>
        /// Adds to the number stored under the key (0 when absent) and returns the new total.
        /// </summary>
        public static int AddValue<TKey>(this Dictionary<TKey, int> dictionary, TKey key, int value)
        {
            dictionary.TryGetValue(key, out var current);
            return dictionary[key] = current + value;
        }

        public static double AddValue<TKey>(this Dictionary<TKey, double> dictionary, TKey key, double value)
        {
            dictionary.TryGetValue(key, out var current);
            return dictionary[key] = current + value;
        }

        /// <summary>
        /// The item at index, wrapping around both ways: with 3 items, 3 gives the first and -1
        /// the last.
        /// </summary>
        public static T CycleGet<T>(this IList<T> list, int index)
        {
            return list[Wrap(index, list.Count)];
        }

        public static T CycleGet<T>(this ImmutableList<T> list, int index)
        {
            return list[Wrap(index, list.Count)];
        }

        /// <summary>
        /// The item delta places after current, wrapping around.
        /// </summary>
        public static T CycleGet<T>(this IList<T> list, T current, int delta)
        {
            return list.CycleGet(list.IndexOf(current) + delta);
        }

        /// <summary>
        /// The item after current, wrapping to the first.
        /// </summary>
        public static T Next<T>(this IList<T> list, T current)
        {
            return list.CycleGet(current, 1);
        }

        /// <summary>
        /// Removes and returns the last item; throws on an empty list.
        /// </summary>
        public static T Pop<T>(this List<T> list)
        {
            var index = list.Count - 1;
            var item = list[index];
            list.RemoveAt(index);
            return item;
        }

        /// <summary>
        /// Removes and returns the last item, or default for an empty list.
        /// </summary>
        public static T PopOrDefault<T>(this List<T> list)
        {
            return list.Count > 0 ? list.Pop() : default;
        }

        public static T Random<T>(this IList<T> list)
        {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }

        /// <summary>
        /// A pick drawn from the given random stream, so seeded generation repeats.
        /// </summary>
        public static T Random<T>(this IList<T> list, QuickRandom random)
        {
            return list[random.RangeInt(0, list.Count)];
        }

        public static T Random<T>(this ICollection<T> collection, QuickRandom random)
        {
            return collection.ElementAt(random.RangeInt(0, collection.Count));
        }

        public static T Random<T>(this ICollection<T> collection)
        {
            return collection.ElementAt(UnityEngine.Random.Range(0, collection.Count));
        }

        public static T Random<T>(this ImmutableList<T> list)
        {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }

        /// <summary>
        /// Adds the item unless the list holds it already (a linear search). Returns whether it
        /// was added.
        /// </summary>
        public static bool SlowUniqueAdd<T>(this List<T> list, T item)
        {
            if (list.Contains(item))
            {
                return false;
            }

            list.Add(item);
            return true;
        }

        /// <summary>
        /// A copy of the items that later changes to the source don't reach.
        /// </summary>
        public static ImmutableList<T> ToImmutableList<T>(this IEnumerable<T> items)
        {
            return new ImmutableList<T>(new List<T>(items));
        }

        /// <summary>
        /// Puts the item in the set when value is true and takes it out otherwise. Returns whether
        /// the set changed.
        /// </summary>
        public static bool Toggle<T>(this HashSet<T> set, T item, bool value)
        {
            return value ? set.Add(item) : set.Remove(item);
        }

        private static int Wrap(int index, int count)
        {
            return ((index % count) + count) % count;
        }

        #endregion

        #region Random

        /// <summary>
        /// A value picked by the relative weights, drawn from the given random stream.
        /// </summary>
        public static T FromProbability<T>(this QuickRandom random, IList<ValueProbability<T>> probabilities)
        {
            return RandomHelper.FromProbability(random, probabilities);
        }

        #endregion

        #region Saves

        public static ExtendedSaveMetadata GetFullMetadata(this SaveMetadata metadata)
        {
            return SaveManager.GetFullMetadata(metadata);
        }

        #endregion
    }
}
