/*
 * Holds every asset imported from packs, indexed by integer id and by URI, and resolves stale ids
 * and URIs to their replacements through registered bindings. A load strategy is set once and
 * registers handlers keyed by file extension. Load then collects matching files extension by
 * extension, stops on id collisions, imports each file through its handler, and finally applies
 * the combined palette. Lookups try the given id or URI first, then one binding hop. Write saves
 * the URI-to-id table; Read turns saved URIs that are not lowercase into bindings and keeps saved
 * ids for naming missing assets.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.AssetLoading.Patching;
using QuateRel.AssetManagement;
using QuateRel.SceneControl;
using QuateRel.Serialization;

namespace QuateRel
{
    /// <summary>
    /// Read returns without reading anything when SchemaVersion&lt;AssetLibrary&gt;.OlderThan(1)
    /// holds.
    /// </summary>
    [SchemaVersion(1)]
    public class AssetLibrary: Manager<AssetLibrary>, IStateSerializable
    {
        /// <summary>
        /// Raised inside Load each time the import moves past one handler's assets, and cleared to
        /// null when importing ends, so subscribers must attach before Load and are dropped
        /// afterwards.
        /// </summary>
        public event Action<AssetHandler> AssetHandlerImportCompleted;

        /// <summary>
        /// The transform that is a parent to all <see cref="GameObject"/>s created during asset import.
        /// </summary>
        public Transform AssetsParent { get; private set; }

        /// <summary>
        /// A material for combined asset palette.
        /// </summary>
        public Material LightPaletteMaterial { get; private set; }

        /// <summary>
        /// A strategy for combining palettes of meshes, models, etc.
        /// </summary>
        public IPaletteCombineStrategy PaletteCombineStrategy { get; private set; }

        /// <summary>
        /// Refers to a material shared between all prefabs. 
        /// </summary>
        public Material PaletteMaterial { get; private set; }

        /// <summary>
        /// The stuff that has been created during import process.
        /// </summary>
        private readonly Dictionary<int, object> _assets = new Dictionary<int, object>();

        /// <summary>
        /// Keyed by file extension; Add throws if two handlers report the same extension.
        /// </summary>
        [NotNull] private readonly Dictionary<string, AssetHandler> _handlers = new Dictionary<string, AssetHandler>();

        /// <summary>
        /// Handler types whose import run has finished; only OnCurrentHandlerImportCompleted adds
        /// to it.
        /// </summary>
        [NotNull]
        private readonly HashSet<Type> _handlersImported = new HashSet<Type>();

        /// <summary>
        /// Consulted only by RegisterHandler&lt;T&gt; to skip a type that is already registered;
        /// the obsolete overload bypasses this check.
        /// </summary>
        [NotNull]
        private readonly HashSet<Type> _handlersRegistered = new HashSet<Type>();

        /// <summary>
        /// Filled while Load collects files, and also used there to detect two files producing the
        /// same id.
        /// </summary>
        [NotNull]
        private readonly Dictionary<int, AssetInfo> _idToAssetInfo = new Dictionary<int, AssetInfo>();
        
        /// <summary>
        /// Old id to new id, both computed by AssetInfo.GetId from the URIs passed to
        /// RegisterBinding.
        /// </summary>
        [NotNull]
        private readonly Dictionary<int, int> _oldIdToNewId = new Dictionary<int, int>();

        [NotNull]
        private readonly Dictionary<string, string> _oldUriToNewUri = new Dictionary<string, string>();

        /// <summary>
        /// Handler of the most recently imported asset; comparing it with the next asset's handler
        /// is how Load notices that one handler's run has ended.
        /// </summary>
        [CanBeNull]
        private AssetHandler _currentHandler;

        private IAssetLibraryLoadStrategy _strategy;
        
        /// <summary>
        /// Ids and URIs exactly as read from saved state; used only to name an asset in
        /// TryResolveMissingAssetUri and in Get's error message.
        /// </summary>
        [NotNull] private readonly Dictionary<int, string> _tempIdToUri = new Dictionary<int, string>();

        /// <summary>
        /// The table that Write persists; it holds only URIs collected by Load, not bindings.
        /// </summary>
        [NotNull] private readonly Dictionary<string, int> _uriToId = new Dictionary<string, int>();

        [NotNull]
        public T Get<T>([NotNull] string assetUri)
        {
            // GetAssetId throws InvalidOperationException if the URI is unknown even after
            // following a URI binding.
            return Get<T>(GetAssetId(assetUri));
        }

        /// <exception cref="InvalidOperationException">Asset library doesn't contain an asset with the given id.</exception>
        [NotNull]
        public T Get<T>(int assetId)
        {
            object asset;
            if (_assets.TryGetValue(assetId, out asset))
            {
                return (T)asset;
            }

            int newAssetId;
            // Only one binding hop is followed: if id 7 is bound to 12, _assets[12] is returned,
            // but a binding registered from 12 is not followed further.
            if (TryGetNewAssetId(assetId, out newAssetId)
                && _assets.TryGetValue(newAssetId, out asset))
            {
                return (T)asset;
            }

            string oldUri;
            // A saved URI makes the error message readable; without one the raw id is printed.
            TryResolveMissingAssetUri(assetId, out oldUri);

            throw new InvalidOperationException($"Missing asset: {oldUri ?? assetId.ToString()}.");
        }

        /// <remarks>
        /// This method doesn't resolve new bindings.
        /// </remarks>
        [NotNull]
        public List<T> GetAll<T>()
        {
            var result = new List<T>();
            // Only ids actually stored are checked; old ids reached only through bindings are not
            // included.
            foreach (var asset in _assets.Values)
            {
                if (asset is T)
                {
                    var typedAsset = (T)asset;
                    result.Add(typedAsset);
                }
            }
            return result;
        }

        /// <remarks>
        /// This method doesn't resolve new bindings.
        /// </remarks>
        [NotNull]
        public List<int> GetAllIds<T>()
        {
            var result = new List<int>();
            foreach (var kvp in _assets)
            {
                if (kvp.Value is T)
                {
                    var assetId = kvp.Key;
                    result.Add(assetId);
                }
            }
            return result;
        }

        /// <exception cref="ArgumentNullException"><paramref name="assetUri"/> is null.</exception>
        /// <exception cref="InvalidOperationException">Asset library doesn't contain an asset with the given URI.</exception>
        public int GetAssetId(string assetUri)
        {
            // This also succeeds for an old URI whose binding leads to a known URI.
            if (TryGetAssetId(assetUri, out var assetId))
            {
                return assetId;
            }
            
            throw new InvalidOperationException($"Unknown asset uri {assetUri}.");
        }
        
        [NotNull]
        public AssetInfo GetAssetInfo(int assetId)
        {
            // Unlike GetAssetUri, this follows no binding and throws KeyNotFoundException for an
            // unknown id.
            return _idToAssetInfo[assetId];
        }

        public string GetAssetUri(int assetId)
        {
            AssetInfo assetInfo;
            if (_idToAssetInfo.TryGetValue(assetId, out assetInfo))
            {
                return assetInfo.Uri;
            }

            // An old id resolves to the replacement asset's URI, not to the URI that was saved.
            if (TryGetNewAssetId(assetId, out var newAssetId) 
                && _idToAssetInfo.TryGetValue(newAssetId, out assetInfo))
            {
                return assetInfo.Uri;
            }
            
            throw new InvalidOperationException($"Unknown asset id {assetId}.");
        }

        /// <exception cref="ArgumentNullException"><paramref name="assetUri"/> is null.</exception>
        /// <exception cref="InvalidOperationException">Asset library doesn't contain an asset with the given URI.</exception>
        [NotNull]
        public T Instantiate<T>([NotNull] string assetUri, Transform parent = null) where T : UnityEngine.Object
        {
            return Instantiate<T>(GetAssetId(assetUri), parent);
        }

        /// <exception cref="InvalidOperationException">Asset library doesn't contain an asset with the given id.</exception>
        [NotNull]
        public T Instantiate<T>(int assetId, Transform parent = null) where T : UnityEngine.Object
        {
            // Get resolves bindings and throws for a missing asset, so the instance is always made
            // from a stored asset.
            var asset = Get<T>(assetId);
            var instance = UnityEngine.Object.Instantiate(asset, parent);

            // Instantiate doesn't copy the name
            instance.name = asset.name;

            return instance;
        }

        public bool IsAssetHandlerImportCompleted<T>() where T : AssetHandler
        {
            return _handlersImported.Contains(typeof(T));
        }

        public void Read(StateBinaryReader reader)
        {
            if (SchemaVersion<AssetLibrary>.OlderThan(1))
            {
                return;
            }

            // The stream holds a count followed by pairs of id and URI, the same order that Write
            // produces.
            var count = reader.ReadInt();
            for (var i = 0; i < count; i++)
            {
                var id = reader.ReadInt();
                var uri = reader.ReadString();

                // Add throws if the same saved id appears twice.
                _tempIdToUri.Add(id, uri);

                // Ids already bound are skipped, so a second RegisterBinding for the same old id,
                // which would throw, is avoided.
                if (!TryGetNewAssetId(id, out var newId))
                {
                    // A saved URI such as "Trees/Oak.tree" gets a binding to "trees/oak.tree"; a
                    // URI that is already lowercase needs none.
                    var newUri = uri.ToLower();
                    if (newUri == uri)
                    {
                        continue;
                    }

                    // Bind
                    RegisterBinding(uri, newUri);
                }
            }
        }

        /// <summary>
        /// Register a new binding which points from <paramref name="oldUri"/> to <paramref name="newUri"/>.
        /// </summary>
        /// <param name="oldUri">The asset uri to be replaced (relative to pack directory).</param>
        /// <param name="newUri">The asset uri that will replace the first one (relative to pack directory).</param>
        public void RegisterBinding([NotNull] string oldUri, [NotNull] string newUri)
        {
            // Only the new side is lowercased; the old URI is stored exactly as given, and URI
            // keys compare case-sensitively.
            newUri = newUri.ToLower();

            // Both Adds throw on a duplicate old URI or old id, so each old asset can be bound
            // only once.
            _oldUriToNewUri.Add(oldUri, newUri);
            _oldIdToNewId.Add(AssetInfo.GetId(oldUri), AssetInfo.GetId(newUri));
        }

        /// <inheritdoc cref="RegisterBinding(string, string)"/>
        public void RegisterBindings([NotNull] Dictionary<string, string> bindings)
        {
            foreach (var kvp in bindings)
            {
                var oldUri = kvp.Key;
                var newUri = kvp.Value;

                RegisterBinding(oldUri, newUri);
            }
        }

        /// <summary>
        /// Register a handler for the given extension.
        /// All future <see cref="Load"/> calls will load assets that have this extension into the asset library.
        /// </summary>
        public void RegisterHandler<T>() where T : AssetHandler, new()
        {
            // Repeated calls with the same type are logged and ignored instead of throwing.
            if (_handlersRegistered.Contains(typeof(T)))
            {
                Logger.Log($"Handler {typeof(T)} is already registered, skip.");
                return;
            }
            
            RegisterHandlerInternal(new T());
        }
        
        [Obsolete("Use RegisterHandler<T>() instead.")]
        public void RegisterHandler([NotNull] AssetHandler handler)
        {
            if (handler == null)
            {
                throw new ArgumentNullException(nameof(handler));
            }

            RegisterHandlerInternal(handler);
        }

        public void SetLoadStrategy(IAssetLibraryLoadStrategy strategy)
        {
            // The strategy can be set only once per library.
            if (_strategy != null)
            {
                throw new InvalidOperationException("Load strategy is already set.");
            }

            _strategy = strategy ?? throw new ArgumentNullException(nameof(strategy));
            // The field is assigned before RegisterHandlers runs, and the handlers it registers
            // decide which extensions Load will look for.
            strategy.RegisterHandlers();
        }

        public bool TryGet<T>(int assetId, out T asset)
        {
            // The same lookup as Get, with one binding hop, but it returns false instead of
            // throwing; a stored asset of another type still makes the cast throw
            // InvalidCastException.
            if (TryGetInternal(assetId, out asset))
            {
                return true;
            }
            
            int newAssetId;
            if (TryGetNewAssetId(assetId, out newAssetId)
                && TryGetInternal(newAssetId, out asset))
            {
                return true;
            }

            return false;
        }

        [Obsolete("Use bool TryGet() overload instead.")]
        [CanBeNull]
        public T TryGet<T>(int assetId)
        {
            // A missing asset yields default(T), which is null for reference types.
            TryGet(assetId, out T result);
            return result;
        }

        public bool TryGetAssetId(string assetUri, out int assetId)
        {
            // The default string comparer is ordinal, so URIs must match exactly, including case.
            if (_uriToId.TryGetValue(assetUri, out assetId))
            {
                return true;
            }

            string newAssetUri;
            if (TryGetNewAssetUri(assetUri, out newAssetUri)
                && _uriToId.TryGetValue(newAssetUri, out assetId))
            {
                return true;
            }
            
            return false;
        }
        
        public bool TryGetHandler(string @extension, out AssetHandler handler)
        {
            // Checked here so the exception names the parameter, rather than leaving it to the
            // dictionary lookup.
            if (@extension == null)
            {
                throw new ArgumentNullException(nameof(@extension));
            }
            
            return _handlers.TryGetValue(@extension, out handler);
        }
        
        public bool TryGetNewAssetId(int assetId, out int newAssetId)
        {
            return _oldIdToNewId.TryGetValue(assetId, out newAssetId);
        }
        
        public bool TryGetNewAssetUri(string assetUri, out string newAssetUri)
        {
            return _oldUriToNewUri.TryGetValue(assetUri, out newAssetUri);
        }

        public bool TryResolveMissingAssetUri(int assetId, out string assetUri)
        {
            return _tempIdToUri.TryGetValue(assetId, out assetUri);
        }

        public void Write(StateBinaryWriter writer)
        {
            // Each entry is written as id then URI, the order Read expects.
            writer.WriteInt(_uriToId.Count);
            foreach (var kvp in _uriToId)
            {
                writer.WriteInt(kvp.Value);
                writer.WriteString(kvp.Key);
            }
        }
        
        /// <exception cref="InvalidOperationException">Load strategy isn't set.</exception>
        [NotNull]
        internal System.Collections.IEnumerator Load(IProgressReporter progressReporter)
        {
            // As an iterator, this throws when enumeration starts, not when Load is called.
            if (_strategy == null)
            {
                throw new InvalidOperationException("Load strategy isn't set.");
            }
            
            progressReporter.ReportOperationStarted("Loading…");
            var sw = Stopwatch.StartNew();

            // Yielding once lets the reported "Loading…" status be shown before the file scan
            // begins.
            yield return null;
            
            // Collect assets for import.
            var assetInfos = new List<AssetInfo>();
            // The strategy is picked again on every Load and set to null when the palette has been
            // applied, so it exists only while Load runs.
            PaletteCombineStrategy = !DebugSettings.AssetPaintTool
                ? new DefaultPaletteCombineStrategy()
                : new AssetPaintToolPaletteCombineStrategy();
            
            // The packs are materialized once because they are enumerated again for every
            // extension.
            var packs = _strategy.GetPacks().ToList();
            // Extensions form the outer loop, so assetInfos holds each handler's files together;
            // the handler-switch logic below relies on this.
            foreach (var extension in _handlers.Keys)
            {
                foreach (var pack in packs)
                {
                    if (!_strategy.ShouldLoad(pack, extension))
                    {
                        continue;
                    }
                    
                    foreach (var assetInfo in AssetLibraryHelper.Find(pack, "*." + extension))
                    {
                        AssetInfo collision;
                        // A collision aborts the whole Load, but entries already added to the id
                        // and URI tables stay.
                        if (_idToAssetInfo.TryGetValue(assetInfo.Id, out collision))
                        {
                            progressReporter.ReportException(AssetLibraryHelper.CreateAssetCollisionException(collision, assetInfo));
                            yield break;
                        }

                        _idToAssetInfo.Add(assetInfo.Id, assetInfo);
                        _uriToId.Add(assetInfo.Uri, assetInfo.Id);
                        assetInfos.Add(assetInfo);
                    }
                }
            }
            
            // Create palette material.
            PaletteMaterial = new Material(R.Materials.CombinedPaletteMaterial);
            // This is a separate copy of the same source material whose _WhiteModeColor is set to
            // a light grey of 0.75 per channel.
            LightPaletteMaterial = new Material(R.Materials.CombinedPaletteMaterial);
            LightPaletteMaterial.SetColor("_WhiteModeColor", new Color(0.75f, 0.75f, 0.75f));
            
            // Import assets.
            yield return assetInfos.SpreadByTime(
                progressReporter, 
                assetInfo =>
                {
                    // An asset whose URI changed stays reachable through its legacy URI and id.
                    if (assetInfo.LegacyUri != assetInfo.Uri)
                    {
                        RegisterBinding(assetInfo.LegacyUri, assetInfo.Uri);
                    }

                    progressReporter.ReportOperationStarted(assetInfo.Uri);
                    
                    // The extension comes from a file found by a search on one of this
                    // dictionary's keys.
                    var handler = _handlers[assetInfo.Extension];
                    // Switching handlers marks the previous handler's run as finished before the
                    // new handler imports its first file.
                    if (_currentHandler != handler)
                    {
                        if (_currentHandler != null)
                        {
                            OnCurrentHandlerImportCompleted();
                        }

                        _currentHandler = handler;
                    }
                    
                    // Add cannot meet a duplicate here, because colliding ids already stopped the
                    // collection step.
                    _assets.Add(assetInfo.Id, handler.Import(assetInfo));
                },
                (asset, exception) =>
                {
                    // Every failure reaches the reporter as an AssetLoadException that carries the
                    // failing asset.
                    if (!(exception is AssetLoadException))
                    {
                        return new AssetLoadException(asset, exception);
                    }

                    return exception;
                },
                50);
            
            // The last handler never sees a switch, so its completion is raised here.
            if (_currentHandler != null)
            {
                OnCurrentHandlerImportCompleted();
                _currentHandler = null;
            }

            AssetHandlerImportCompleted = null;
            
            // Apply palette.
            yield return SceneController.OneFrameOperation(progressReporter, string.Empty, () =>
            {
                // The combined palette is applied only after every handler has imported.
                PaletteCombineStrategy.ApplyPalette();
                PaletteCombineStrategy = null;
            });

            this.Logger.Log($"{nameof(Load)} completed in {sw.ElapsedMilliseconds}ms.");
        }

        /// <inheritdoc />
        protected override void OnInitialize()
        {
            // The parent is inactive, so every GameObject created under it during import stays
            // inactive in the hierarchy.
            AssetsParent = new GameObject("Assets").transform;
            AssetsParent.SetParent(Behaviour.transform);
            AssetsParent.gameObject.SetActive(false);

            Manager<AssetPatchingManager>.Initialize();
        }
        
        private void OnCurrentHandlerImportCompleted()
        {
            // Callers ensure _currentHandler is not null before this runs.
            _handlersImported.Add(_currentHandler.GetType());
            AssetHandlerImportCompleted?.Invoke(_currentHandler);
        }
        
        private void RegisterHandlerInternal(AssetHandler handler)
        {
            // Add throws on a duplicate extension, and only then is the type recorded.
            _handlers.Add(handler.Extension, handler);
            _handlersRegistered.Add(handler.GetType());
        }

        private bool TryGetInternal<T>(int assetId, out T asset)
        {
            object value;
            if (_assets.TryGetValue(assetId, out value))
            {
                asset = (T)value;
                return true;
            }
            
            asset = default(T);
            return false;
        }
    }
}
