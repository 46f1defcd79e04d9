/*
 * Tracks one ground-cover patch per column and grows it over world time. A patch holds a colour
 * whose alpha is the cover density, the height it sits at, and a cap on alpha. Patches below their
 * cap are queued in _dirty. Each unpaused update samples up to five random queued columns and
 * grows the first one that already has cover or borders a non-static patch dense enough to spread,
 * then stops. Every change marks the column dirty in WorldManager. Write and Read store the three
 * collections in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel
{
    public class CoverManager : LazyManager<CoverManager>, IStateSerializable
    {
        /// <summary>
        /// Alpha gained per unit of world time since the patch last grew.
        /// </summary>
        private const byte GrowSpeed = 1;

        /// <summary>
        /// Neighbours more than two cells apart in height cannot seed each other.
        /// </summary>
        private const int MaxHeightDifferenceToSpread = 2;

        /// <summary>
        /// Alpha a neighbour needs before it can seed an empty patch; it also scales the upper
        /// clamp on one growth step.
        /// </summary>
        private const int SpreadThreshold = 80;

        private const int TriesPerUpdate = 5;

        private readonly UniqueList<Xz> _dirty = new UniqueList<Xz>();

        private readonly Dictionary<Xz, Patch> _patches = new Dictionary<Xz, Patch>();

        private readonly HashSet<Xz> _static = new HashSet<Xz>();

        /// <summary>
        /// When set, ClearStaticCover resets the patch to full default cover instead of none.
        /// </summary>
        public bool ClearStaticCoverWithMaxValue { get; set; }

        /// <summary>
        /// Acts only on a static patch at the same height. The reset patch loses its static mark
        /// and takes default colour.
        /// </summary>
        public void ClearStaticCover(Xyz xyz)
        {
            var xz = (Xz)xyz;
            if (_patches.TryGetValue(xz, out var patch) && patch.Y == xyz.Y && _static.Contains(xz))
            {
                SetDefaultCover(xyz, ClearStaticCoverWithMaxValue ? 1 : 0);
            }
        }

        /// <summary>
        /// Fields must be read in exactly the order Write emits them. Entries are added to the
        /// existing collections, so a key already present makes Dictionary.Add throw.
        /// </summary>
        public void Read(StateBinaryReader reader)
        {
            var count = reader.ReadInt();
            for (int i = 0; i < count; i++)
            {
                _patches.Add(reader.ReadXz(), new Patch {
                    Color = reader.ReadColor(true),
                    Y = reader.ReadInt(),
                    LastGrowTime = reader.ReadFloat(),
                    MaxAlpha = reader.ReadByte()
                });
            }
            _dirty.AddRange(reader.ReadXzArray());
            foreach (var item in reader.ReadXzArray())
            {
                _static.Add(item);
            }
        }

        /// <summary>
        /// canSpread false marks the column static and takes it off the growth queue. canSpread
        /// true only clears the static mark and does not queue the patch.
        /// </summary>
        public void SetCover(Xyz xyz, Color32 color, float value = 1f, bool canSpread = true)
        {
            var xz = (Xz)xyz;
            _patches[xz] = InitializePatch(xyz, value, color);
            if (canSpread)
            {
                _static.Remove(xz);
            }
            else
            {
                _static.Add(xz);
                _dirty.QuickRemove(xz);
            }
            Manager<WorldManager>.Current.MarkVoxelDirty(xz);
        }

        /// <summary>
        /// Throws if the column has no patch. With MaxAlpha 200, value 0.5 gives 127.5, truncated
        /// to 127, while value 1 is capped at 200.
        /// </summary>
        public void SetCoverValue(Xz xz, float value)
        {
            var patch = _patches[xz];
            var color = patch.Color;
            byte alpha = (byte)Mathf.Min(value * 255, patch.MaxAlpha);
            patch.Color = color.WithAlpha(alpha);
            _patches[xz] = patch;
            Manager<WorldManager>.Current.MarkVoxelDirty(xz);
        }

        public void SetDefaultCover(Xyz xyz, float value = 0)
        {
            var xz = (Xz)xyz;
            _static.Remove(xz);
            Patch newPatch = InitializePatch(xyz, value);
            _patches[xz] = newPatch;
            // A patch stays queued for growth only while it is below its cap; a full patch leaves
            // the queue.
            if (newPatch.Color.a < newPatch.MaxAlpha)
            {
                _dirty.Add(xz);
            }
            else
            {
                _dirty.QuickRemove(xz);
            }
            Manager<WorldManager>.Current.MarkVoxelDirty(xz);
        }

        public void Write(StateBinaryWriter writer)
        {
            writer.WriteInt(_patches.Count);
            foreach (var item in _patches)
            {
                writer.WriteXz(item.Key);
                var patch = item.Value;
                writer.WriteColor(patch.Color, true);
                writer.WriteInt(patch.Y);
                writer.WriteFloat(patch.LastGrowTime);
                writer.WriteByte(patch.MaxAlpha);
            }
            writer.WriteXzArray(_dirty.ToArray());
            writer.WriteXzArray(_static.ToArray());
        }

        /// <summary>
        /// Leaves _static untouched.
        /// </summary>
        internal void ClearPatches()
        {
            _patches.Clear();
            _dirty.Clear();
        }

        /// <summary>
        /// Creates a full-value default patch for a column seen for the first time, without
        /// queueing it. A patch at another height renders clear, so cover shows only at the patch's
        /// Y.
        /// </summary>
        internal Color32 GetRenderColor(Xyz xyz)
        {
            var xz = (Xz)xyz;
            if (!_patches.TryGetValue(xz, out var patch))
            {
                patch = InitializePatch(xyz, 1);
                _patches[xz] = patch;
            }
            if (patch.Y != xyz.Y)
            {
                return Color.clear;
            }
            return patch.Color;
        }

        protected override void OnUpdate()
        {
            if (LazyManager<TimeManager>.Current.Paused)
            {
                return;
            }
            for (int i = 0; i < TriesPerUpdate; i++)
            {
                if (_dirty.Count == 0)
                {
                    return;
                }
                // A random pick spreads growth across the queue rather than favouring early
                // entries.
                int randIndex = Random.Range(0, _dirty.Count);
                Xz rand = _dirty[randIndex];
                var patch = _patches[rand];
                bool shouldGrow = false;
                if (patch.Color.a > 0)
                {
                    shouldGrow = true;
                }
                else
                {
                    for (int x = -1; x <= 1; x++)
                    {
                        for (int z = -1; z <= 1; z++)
                        {
                            // Keeps only the four edge neighbours, dropping the centre and
                            // diagonals. A neighbour with no patch is skipped.
                            if (Mathf.Abs(x) != Mathf.Abs(z))
                            {
                                var adjacent = new Xz(rand.X + x, rand.Z + z);
                                if (!_static.Contains(adjacent) && _patches.TryGetValue(adjacent, out var adjacentPatch) && CanSpread(patch, adjacentPatch))
                                {
                                    // Resetting the clock makes a freshly seeded patch grow by the
                                    // minimum of 1, not by a step sized by how long it sat empty.
                                    patch.LastGrowTime = LazyManager<TimeManager>.Current.WorldTime;
                                    shouldGrow = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (shouldGrow)
                {
                    // The step is elapsed time times GrowSpeed, at least 1 and at most
                    // MaxAlpha*SpreadThreshold, then cut to the room left under the cap. With 30
                    // units elapsed, alpha 100 and cap 120, the clamp gives 30 and the room is 20,
                    // so alpha becomes 120 and the patch leaves the queue.
                    int alphaChange = (int)Mathf.Clamp(GrowSpeed * (LazyManager<TimeManager>.Current.WorldTime - patch.LastGrowTime), 1, patch.MaxAlpha * SpreadThreshold);
                    alphaChange = Mathf.Min(alphaChange, patch.MaxAlpha - patch.Color.a);
                    patch.LastGrowTime = LazyManager<TimeManager>.Current.WorldTime;
                    patch.Color.a += (byte)alphaChange;
                    _patches[rand] = patch;
                    Manager<WorldManager>.Current.MarkVoxelDirty(rand);
                    if (patch.Color.a == patch.MaxAlpha)
                    {
                        _dirty.QuickRemoveAt(randIndex);
                    }
                    // Only one patch grows per update; tries that find nothing to grow simply move
                    // on to another random pick.
                    return;
                }
            }
        }

        private static Patch InitializePatch(Xyz xyz, float value, Color32? color = null)
        {
            // The cap is the lower of warmth-scaled 255 and the voxel's own alpha. Coldness 0.5
            // gives 127.5; with voxel alpha 255 that truncates to 127.
            byte maxAlpha = (byte)Mathf.Min((1 - Manager<WorldManager>.Current.GetColdness(xyz)) * 255, Manager<WorldManager>.Current.GetVoxel(xyz).Color.a);
            byte alpha = (byte)Mathf.Min(value * 255, maxAlpha);
            return new Patch {
                Color = (color ?? Manager<WorldManager>.Current.GetOriginalCoverColor((Xz)xyz)).WithAlpha(alpha),
                Y = xyz.Y,
                LastGrowTime = LazyManager<TimeManager>.Current.WorldTime,
                MaxAlpha = maxAlpha
            };
        }

        /// <summary>
        /// Spreading needs both conditions: heights within MaxHeightDifferenceToSpread and
        /// neighbour alpha at least SpreadThreshold.
        /// </summary>
        private bool CanSpread(Patch patch, Patch adjacentPatch)
        {
            bool heightDifferenceOk = Mathf.Abs(patch.Y - adjacentPatch.Y) <= MaxHeightDifferenceToSpread;
            bool thresholdExceeded = adjacentPatch.Color.a >= SpreadThreshold;
            return heightDifferenceOk && thresholdExceeded;
        }

        /// <summary>
        /// A struct held by value in the dictionary, so every edit must be written back with
        /// _patches[key] = patch.
        /// </summary>
        private struct Patch
        {
            public Color32 Color;
            public float LastGrowTime;
            public byte MaxAlpha;
            public int Y;
        }
    }
}
