/*
 * Keeps per-key tool settings objects of any type in one dictionary for the life of the manager.
 * Keys are matched by their own equality. Set overwrites, GetOrCreate stores a new instance on a
 * miss, and GetOrDefault returns the default without storing anything.
 */
using System.Collections.Generic;

namespace QuateRel.Tools
{
    public class ToolSettingsManager : LazyManager<ToolSettingsManager>
    {
        public TSettings GetOrCreate<TSettings>(object key)
            where TSettings : new()
        {
            if (!TryGet(key, out TSettings settings))
            {
                Set(key, settings = new TSettings());
            }

            return settings;
        }

        public TSettings GetOrDefault<TSettings>(object key)
        {
            TryGet(key, out TSettings settings);

            return settings;
        }

        public void Set<TSettings>(object key, TSettings settings)
        {
            _keyToSettings[key] = settings;
        }

        public bool TryGet<TSettings>(object key, out TSettings settings)
        {
            if (_keyToSettings.TryGetValue(key, out var value))
            {
                // Reading a key as a type its stored value can't be cast to throws
                // InvalidCastException.
                settings = (TSettings)value;
                return true;
            }

            settings = default;
            return false;
        }

        private readonly Dictionary<object, object> _keyToSettings = new Dictionary<object, object>();
    }
}
