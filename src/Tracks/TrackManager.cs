/*
 * Caches track assets and pools track instances for reuse, keyed by asset id, rotation, track type
 * and embankment flag. Assets are made on first request by the subclass's GetAssetInternal. Take
 * pops an inactive pooled instance from the matching list, or instantiates the cached asset when
 * the list is empty. Release resets a track, deactivates it and pushes it back. OnInitialize
 * installs both value factories, so it must run before any of these calls. _pooledTracks guards
 * against taking or releasing the same track twice, and the counters feed a debug overlay.
 */
namespace QuateRel.Tracks
{
	using System;
	using System.Collections.Generic;
	using QuateRel.Buildings;
	using UnityEngine;

	public abstract class TrackManager<T, TTrack, TTrackType> : LazyManager<T>
		where T : TrackManager<T, TTrack, TTrackType>, new()
		where TTrack : Track
	{
		public TTrack GetAsset(int assetId, BuildingRotation rotation, TTrackType trackType, bool withSurroundings = false)
		{
			// withSurroundings fills the same key slot that Take calls withEmbankment.
			return _assets[assetId, rotation, trackType, withSurroundings];
		}

		public void Release(TTrack track)
		{
			// The counter is bumped before the checks, so rejected releases are counted too.
			_releaseCount++;

			if (track.IsBuilt)
			{
				throw new InvalidOperationException("Can't release already built track.");
			}

			if (!_pooledTracks.Add(track))
			{
				throw new InvalidOperationException("Can't release track twice.");
			}

			OnReleasing(track);
			track.gameObject.SetActive(false);
			// The list is chosen from the track's own type and embankment as reported by the
			// subclass. These must match the values used in Take, or the track lands in a
			// different list.
			_pool[track.AssetId, track.Rotation, GetTrackType(track), GetWithEmbankment(track)].Add(track);
		}

		public TTrack Take(int assetId, BuildingRotation rotation, TTrackType trackType, bool withEmbankment)
		{
			_takeCount++;
			var tracks = _pool[assetId, rotation, trackType, withEmbankment];

			if (tracks.Count > 0)
			{
				var track = tracks.Pop();
				track.gameObject.SetActive(true);

				if (track.IsBuilt)
				{
					throw new InvalidOperationException("Can't take already built track.");
				}

				if (!_pooledTracks.Remove(track))
				{
					throw new InvalidOperationException("Can't take track twice.");
				}

				return track;
			}
			else
			{
				_instantiateCount++;
				// A fresh instance is not in _pooledTracks. It only enters that set when it is
				// released.
				return UnityEngine.Object.Instantiate(GetAsset(assetId, rotation, trackType, withEmbankment));
			}
		}

		protected Transform Parent { get; private set; }

		protected abstract TTrack GetAssetInternal(int assetId, BuildingRotation rotation, TTrackType trackType, bool withEmbankment);
		protected abstract TTrackType GetTrackType(TTrack track);
		protected abstract bool GetWithEmbankment(TTrack track);

		protected override void OnInitialize()
		{
			// An inactive parent under the manager's behaviour transform keeps any object placed
			// beneath it inactive in the Unity hierarchy.
			Parent = new GameObject("Assets").transform;
			Parent.SetParent(Behaviour.transform);
			Parent.gameObject.SetActive(false);
			_assets.ValueFactory = GetAssetInternal;
			// The pool factory ignores the key and returns an empty list, so the first lookup of
			// any key creates its list.
			_pool.ValueFactory = (assetId, rotation, trackType, withEmbankment) => new List<TTrack>();
		}

		protected virtual void OnReleasing(TTrack track)
		{
			// Ownership, rebuild state and tint are cleared so that a reused track carries nothing
			// over. Overrides should call this base method.
			track.Parent = null;
			track.Company = null;
			track.City = null;
			track.RebuildMode = RebuildMode.Default;
			track.RebuildIndex = 0;
			track.SetTint(null);
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();

			if (DebugSettings.TrackPool)
			{
				GUIHelper.Draw(() =>
				{
					GUILayout.TextArea($"{typeof(TTrack).Name} pool: {_pooledTracks.Count} [{_instantiateCount} instantiate] [{_takeCount} take] [{_releaseCount} release] [{_pool.Count} lists]");
				});
			}
		}

		private readonly LazyDictionary4<int, BuildingRotation, TTrackType, bool, TTrack> _assets = new();
		private readonly LazyDictionary4<int, BuildingRotation, TTrackType, bool, List<TTrack>> _pool = new();
		private readonly HashSet<TTrack> _pooledTracks = new();
		private int _instantiateCount;
		private int _releaseCount;
		private int _takeCount;
	}
}
