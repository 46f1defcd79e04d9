/*
 * Collects the packs to load into a caller-supplied list, as a coroutine. Base packs are always
 * added. Command-line flags decide whether local folders under Content and then subscribed Steam
 * Workshop packs are added too. The caller's list is held in `_packs` only while `Fetch` runs, and
 * a second `Fetch` in that time throws. When every source is done, the list is sorted by
 * `DefaultOrderPackComparer` and logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QuateRel.AssetManagement {
	public class PackFetcher {
		public enum FetchBehavior {
			BaseOnly,
			BaseAndLocal,
			All
		}

		private readonly Logger<PackFetcher> _logger = new Logger<PackFetcher>();

		private static readonly string[] _basePackDirectories = {
			"base"
		};

		public static DirectoryInfo ContentDirectory { get; } = new DirectoryInfo("Content");
		private List<Pack> _packs;

		/// <summary>
		/// True between the start of `Fetch` and its final step, which resets `_packs` to null.
		/// </summary>
		public bool Fetching => _packs != null;

		public IEnumerator Fetch(List<Pack> packs) {
			if (Fetching) {
				throw new InvalidOperationException("Already fetching.");
			}
			_packs = packs;
			AddBasePacks();
			FetchBehavior fetchBehavior = GetFetchBehavior();
			if (fetchBehavior != FetchBehavior.BaseOnly) {
				AddLocalPacks();
				if (fetchBehavior != FetchBehavior.BaseAndLocal) {
					// The nested enumerator is yielded, so whoever drives this coroutine must run
					// the Steam fetch to completion before sorting happens.
					yield return AddSteamPacks();
				}
			}
			_packs.Sort(new DefaultOrderPackComparer());
			LogFetchedPacks();
			_packs = null;
		}

		private void AddBasePacks() {
			string[] basePackDirectories = _basePackDirectories;
			foreach (string text in basePackDirectories) {
				// For the entry "base" this builds directory Content/base with the text keys
				// "base/base_pack_title" and "base/base_pack_description".
				BasePack pack = new BasePack(new DirectoryInfo("Content/" + text), text + "/" + text + "_pack_title", text + "/" + text + "_pack_description");
				AddPack(pack);
			}
		}

		private void AddLocalPacks() {
			// Subfolders are visited in name order, and any folder named like a base pack is
			// skipped because `AddBasePacks` already added it.
			foreach (DirectoryInfo directory in (from x in ContentDirectory.GetDirectories()
			                                orderby x.Name
			                                select x).Where((DirectoryInfo x) => !_basePackDirectories.Contains(x.Name))) {
				LocalPack pack = new LocalPack(directory);
				try {
					if (pack.HasMetadata()) {
						pack.LoadMetadata();
						// Packs whose metadata marks them hidden are parsed but left out of the
						// list.
						if (!pack.IsHidden) {
							AddPack(pack);
						}
					} else {
						_logger.LogWarning($"{pack} has no mod.json and won't be loaded.");
					}
				} catch (Exception exception) {
					_logger.LogException(exception);
					_logger.LogError($"Failed to parse mod.json for {pack}.");
				}
			}
		}

		private void AddPack(Pack pack) {
			_packs.Add(pack);
		}

		private IEnumerator AddSteamPacks() {
			Promise<List<SteamPack>> promise = SteamWorkshopHelper.FetchSubscribedPacks();
			yield return promise;
			// If the Workshop fetch fails, no Steam packs are added and the fetch still finishes
			// with the base and local packs.
			if (!promise.IsFailed) {
				foreach (SteamPack result in promise.Result) {
					AddPack(result);
				}
			} else {
				UnityEngine.Debug.LogException(promise.Exception);
			}
		}

		private FetchBehavior GetFetchBehavior() {
			string[] commandLineArgs = Environment.GetCommandLineArgs();
			// "--no-mods" is checked first, so it wins when both flags are given.
			if (commandLineArgs.Contains("--no-mods")) {
				_logger.Log("--no-mods set, only base packs are fetched.");
				return FetchBehavior.BaseOnly;
			}
			if (commandLineArgs.Contains("--no-remote-mods")) {
				_logger.Log("--no-remote-mods set, only base and local packs are fetched.");
				return FetchBehavior.BaseAndLocal;
			}
			return FetchBehavior.All;
		}

		private void LogFetchedPacks() {
			_logger.Log(string.Join(", ", _packs));
		}
	}
}
