/*
 * Represents a vehicle destination at a station location, with either an explicit list of platform
 * indexes or null meaning every platform. Invalidate recomputes the stop connections and the
 * average position of the selected platforms that are not removed, and both constructors call it
 * so Stops and Target are filled. GetSelectedPlatforms also normalizes the index list: it drops
 * indexes beyond the station's platform count and switches to null when every platform ends up
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Serialization;
using QuateRel.Tracks;

namespace QuateRel.Tracks
{
	public class VehicleStationDestination : IVehicleDestination
	{
		public VehicleStationDestination(VehicleStationLocation location, IEnumerable<int> selectedPlatformIndexes)
		{
			// The indexes are copied so later changes to the caller's sequence have no effect;
			// null keeps the any-platform mode.
			_selectedPlatformIndexes = selectedPlatformIndexes != null ? new List<int>(selectedPlatformIndexes) : null;
			Location = location ?? throw new ArgumentNullException(nameof(location));
			Invalidate();
		}

		/// <summary>
		/// The saved Target is kept unless Invalidate finds at least one platform that is not
		/// removed.
		/// </summary>
		public VehicleStationDestination(StateBinaryReader reader)
		{
			Read(reader);
			Invalidate();
		}


		public bool AnyTrack => _selectedPlatformIndexes == null;

		public VehicleStationLocation Location { get; private set; }

		public string Name => Location.Name;

		public HashSet<TrackConnection> Stops { get; } = new();

		public Vector3 Target { get; private set; }

		VehicleDestinationLocation IVehicleDestination.Location => Location;


		IVehicleDestination IVehicleDestination.Clone()
		{
			// The object initializer runs after the constructor's Invalidate, so the clone keeps
			// this Target even when no platform is present.
			return new VehicleStationDestination(Location, _selectedPlatformIndexes) {Target = Target};
		}

		public ImmutableList<int> GetSelectedPlatformIndexes()
		{
			if (Location.IsDead)
			{
				throw new InvalidOperationException("Can't access tracks when destination vehicle station is removed.");
			}

			// Null expands to every platform index, for example [0, 1, 2] for three platforms.
			return (_selectedPlatformIndexes ?? Enumerable.Range(0, Location.VehicleStation.Platforms.Length).ToList()).ToImmutableList();
		}

		public ImmutableList<VehicleStationPlatform> GetSelectedPlatforms()
		{
			if (Location.IsDead)
			{
				throw new InvalidOperationException("Can't access tracks when destination vehicle station is removed.");
			}

			// The list is reused across calls; callers get an immutable list built from it.
			_selectedPlatforms.Clear();

			if (_selectedPlatformIndexes != null)
			{
				foreach (var index in _selectedPlatformIndexes)
				{
					// Out-of-range indexes are dropped: [0, 5] on a three-platform station keeps
					// only platform 0.
					if (index < Location.VehicleStation.Platforms.Length)
					{
						_selectedPlatforms.Add(Location.VehicleStation.Platforms[index]);
					}
				}

				_selectedPlatformIndexes.Clear();

				// For example, [2, 0, 1] on three platforms selects all three and becomes null.
				if (_selectedPlatforms.Count == Location.VehicleStation.Platforms.Length)
				{
					// consider "AnyTrack"
					_selectedPlatformIndexes = null;
				}
				else
				{
					foreach (var platform in _selectedPlatforms)
					{
						// Indexes are rebuilt from the platforms' positions, so the list is stored
						// in the cleaned form.
						_selectedPlatformIndexes.Add(Array.IndexOf(Location.VehicleStation.Platforms, platform));
					}
				}
			}
			else
			{
				_selectedPlatforms.AddRange(Location.VehicleStation.Platforms);
			}

			return _selectedPlatforms.ToImmutableList();
		}

		/// <summary>
		/// Hashes id, name, dead flag and the selection count; changing which indexes are selected
		/// without changing their count leaves the value unchanged.
		/// </summary>
		public int GetVersion()
		{
			var hashCode = new HashCode();

			hashCode.Add(Location.Id);
			hashCode.Add(Location.Name);
			hashCode.Add(Location.IsDead);
			hashCode.Add(_selectedPlatformIndexes?.Count ?? 0);

			return hashCode.ToHashCode();
		}

		public void Invalidate()
		{
			Stops.Clear();

			// A dead location leaves Stops empty and Target unchanged.
			if (Location.IsDead)
			{
				return;
			}

			var targetHits = 0;
			var target = new Vector3();
			var selectedPlatforms = GetSelectedPlatforms();
			for (var i = 0; i < selectedPlatforms.Count; i++)
			{
				var track = selectedPlatforms[i];
				if (track.Removed == false)
				{
					target += track.Position;
					Stops.Add(track.Stop1);
					if (track.Stop2 != null)
					{
						Stops.Add(track.Stop2);
					}

					targetHits++;
				}
			}

			if (targetHits > 0)
			{
				// The mean of the live platforms' positions; for example, (0,0,0) and (10,0,4)
				// give (5,0,2).
				Target = target / targetHits;
			}
		}

		public void Read(StateBinaryReader reader)
		{
			Target = reader.ReadVector3();
			// The location is resolved by id through the manager and cast to a station location.
			Location = (VehicleStationLocation) LazyManager<VehicleDestinationLocationManager>.Current.Get(reader.ReadInt());
			if (reader.ReadBool())
			{
				_selectedPlatformIndexes = new List<int>(reader.ReadIntArray());
			}
		}

		public void Write(StateBinaryWriter writer)
		{
			writer.WriteVector3(Target);
			writer.WriteInt(Location.Id);

			var usingSelectedTracks = _selectedPlatformIndexes != null;
			// The flag tells Read whether an index array follows.
			writer.WriteBool(usingSelectedTracks);
			if (usingSelectedTracks)
			{
				writer.WriteIntArray(_selectedPlatformIndexes);
			}
		}


		private readonly List<VehicleStationPlatform> _selectedPlatforms = new();
		private List<int> _selectedPlatformIndexes;
	}
}
