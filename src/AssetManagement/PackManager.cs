/*
 * Holds the list of installed packs and reloads it each time SteamWorkshopHelper reports a
 * workshop change. Load is a coroutine that fills a fresh list through PackFetcher and swaps it in
 * whole. It then orders the list with TopologySort, using the dependencies each pack declares plus
 * an implicit dependency of every non-base pack on all base packs, and finally raises Changed.
 * Both GetPacks overloads throw until one Load has finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace QuateRel.AssetManagement {
    /// <summary>
    /// LazyManager supplies Behaviour, StartCoroutine and OnInitialize. The packs list is replaced
    /// only inside Load.
    /// </summary>
    public class PackManager : LazyManager<PackManager> {
        private readonly List<Pack> _packs = new List<Pack>();

        /// <summary>
        /// Set by the first finished Load and never cleared, so queries keep working during later
        /// reloads and see the previous list until the swap.
        /// </summary>
        private bool _loaded;

        public event Action Changed;

        public bool Loading {
            get;
            private set;
        }

        public List<Pack> GetPacks(PacksQuery query = PacksQuery.None) {
            ThrowIfNotLoadedOnce();

            IQueryable<Pack> packs = _packs.AsQueryable();
            // With the default PacksQuery.None, only packs that are both enabled and installed are
            // returned; each flag drops one of the two filters.
            if (!query.HasFlag(PacksQuery.IncludeDisabled)) {
                packs = packs.Where(x => x.IsEnabled);
            }

            if (!query.HasFlag(PacksQuery.IncludeNotInstalled)) {
                packs = packs.Where(x => x.Installed);
            }

            return packs.ToList();
        }

        /// <summary>
        /// Returns the matching packs in the current list order, not in the order of ids, and skips
        /// ids that have no loaded pack.
        /// </summary>
        public List<Pack> GetPacks(IEnumerable<PackId> ids) {
            if (ids == null) {
                throw new ArgumentNullException(nameof(ids));
            }

            ThrowIfNotLoadedOnce();

            // The set relies on PackId Equals and GetHashCode, so duplicate ids collapse and each
            // pack appears at most once.
            var idSet = new HashSet<PackId>(ids);
            var retPacks = new List<Pack>();
            foreach (Pack pack in _packs) {
                PackId id = pack.Id;
                if (idSet.Contains(id)) {
                    retPacks.Add(pack);
                }
            }

            return retPacks;
        }

        protected override void OnInitialize() {
            UnityEngine.Object.DontDestroyOnLoad(Behaviour);

            // Every workshop change starts its own Load, so several loads can overlap and the last
            // one to finish decides the list.
            SteamWorkshopHelper.Changed += () => StartCoroutine(Load());
        }

        public IEnumerator Load() {
            Loading = true;

            // Fetched into a list of its own and swapped in whole: several workshop changes at once
            // start several loads, which would otherwise all add their packs to the one list.
            var packs = new List<Pack>();
            var fetcher = new PackFetcher();
            yield return fetcher.Fetch(packs);
            _packs.Clear();
            _packs.AddRange(packs);
            // _loaded must be true before Sort runs, because Sort calls GetPacks(ids), which would
            // otherwise throw.
            _loaded = true;
            Sort();

            Loading = false;
            Changed?.Invoke();
        }

        private void Sort() {
            var basePacks = _packs.Where(x => x is BasePack).ToList();
            TopologySort.Sort(
                _packs,
                pack => {
                    var dependentPacks = new List<Pack>();
                    // A base pack gets no implicit dependency on other base packs, which keeps
                    // base packs from forming a cycle among themselves.
                    if (!(pack is BasePack)) {
                        dependentPacks.AddRange(basePacks);
                    }

                    var dependencyIds = pack.GetDependencies().ToList();
                    if (dependencyIds.Count > 0) {
                        // Because this list follows pack order and omits absent ids, each declared
                        // id is looked up again by equality. Missing ones are logged as "(not
                        // present)" and add no dependency.
                        List<Pack> packs = GetPacks(dependencyIds);

                        var dependencyNames = new List<string>();
                        foreach (PackId dependencyId in dependencyIds) {
                            Pack dependentPack = packs.FirstOrDefault(x => x.Id == dependencyId);
                            if (dependentPack != null) {
                                dependencyNames.Add(dependentPack.ToString());
                            } else {
                                dependencyNames.Add($"{dependencyId} (not present)");
                            }
                        }

                        Logger.Log($">>> {pack} depends on {string.Join(", ", dependencyNames)}");
                        dependentPacks.AddRange(packs);
                    }

                    return dependentPacks;
                },
                throwOnCycle: true,
                item => Logger.Log(item.ToString())
            );
        }

        /// <summary>
        /// Guards both queries so that callers cannot read an empty list before the first fetch has
        /// finished.
        /// </summary>
        private void ThrowIfNotLoadedOnce() {
            if (!_loaded) {
                throw new InvalidOperationException("You should yield Load() at least once before accessing packs list.");
            }
        }
    }
}
