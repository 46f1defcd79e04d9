/*
 * Keeps a set of selected Xz grid positions, each with a colour, and draws them through its own
 * GameObject and dynamic mesh. Select records each new position, widens the Min/Max bounds, and
 * notes the world chunk the position falls in along with that chunk's Version. An UpdateBehaviour
 * calls Invalidate on every LateUpdate. The whole mesh is rebuilt when the selection changed or
 * when any tracked chunk's Version moved: the abstract per-position Select is run for every
 * position into the shared MeshData, which is then applied to the mesh and cleared. Read and Write
 * handle positions and colours in insertion order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using QuateRel.Meshers;
using QuateRel.Serialization;

namespace QuateRel
{
    public abstract class SurfaceSelectionBase
    {
        private readonly GameObject _gameObject;
        private readonly Mesh _mesh;
        private readonly MeshData _meshData;
        /// <summary>
        /// The set only stops the same chunk from being added twice; the lists below hold the data.
        /// </summary>
        private readonly HashSet<Chunk> _chunkHashSet = new HashSet<Chunk>();
        /// <summary>
        /// _chunks and _chunkVersions are parallel lists. Index i holds a chunk and the Version
        /// last seen for it.
        /// </summary>
        private readonly List<Chunk> _chunks = new List<Chunk>();
        private readonly List<int> _chunkVersions = new List<int>();
        /// <summary>
        /// This list is parallel to Positions by index.
        /// </summary>
        private readonly List<Color> _colors = new List<Color>();
        private readonly HashSet<Xz> _positionHashSet = new HashSet<Xz>();
        private bool _dirty;

        /// <summary>
        /// Max starts at int.MinValue and Min at int.MaxValue, so the first Select sets both to
        /// that position. An empty selection leaves Min above Max.
        /// </summary>
        public Xz Max { get; private set; } = new Xz(int.MinValue, int.MinValue);

        public Xz Min { get; private set; } = new Xz(int.MaxValue, int.MaxValue);

        public List<Xz> Positions { get; } = new List<Xz>();

        public SurfaceSelectionBase(Material material)
        {
            _meshData = new MeshData();

            _mesh = new Mesh()
            {
                indexFormat = IndexFormat.UInt32
            };
            _mesh.MarkDynamic();

            _gameObject = new GameObject(GetType().Name);
            _gameObject.AddComponent<MeshFilter>().sharedMesh = _mesh;
            _gameObject.AddComponent<MeshRenderer>().sharedMaterial = material;
            // Invalidate runs on every late update of the hosting object.
            _gameObject.AddComponent<UpdateBehaviour>().OnLateUpdateAction = Invalidate;
        }

        public bool Visible
        {
            get => _gameObject.activeInHierarchy;
            set => _gameObject.SetActive(value);
        }

        public void Clear()
        {
            _positionHashSet.Clear();
            Positions.Clear();
            Min = new Xz(int.MaxValue, int.MaxValue);
            Max = new Xz(int.MinValue, int.MinValue);

            _colors.Clear();

            _chunkHashSet.Clear();
            _chunks.Clear();
            _chunkVersions.Clear();

            // The next Invalidate then applies the now empty MeshData, so the old geometry is
            // replaced.
            _dirty = true;
        }

        public void Destroy()
        {
            Clear();
            UnityEngine.Object.Destroy(_mesh);
            UnityEngine.Object.Destroy(_gameObject);
        }

        public void Read(StateBinaryReader reader)
        {
            var count = reader.ReadInt();
            for (var i = 0; i < count; i++)
            {
                // C# evaluates arguments left to right, so the Xz is read before the colour, which
                // matches Write. Going through Select drops duplicates and rebuilds the bounds and
                // the chunk lists.
                Select(reader.ReadXz(), reader.ReadColor(true));
            }
        }

        public bool Select(Xz xz, Color color)
        {
            // A position that is already selected returns false and changes nothing, including its
            // colour.
            if (_positionHashSet.Add(xz))
            {
                Positions.Add(xz);
                _colors.Add(color);

                var chunk = Manager<WorldManager>.Current.GetChunk(xz);
                // A chunk's Version is recorded only the first time the chunk is seen.
                if (_chunkHashSet.Add(chunk))
                {
                    _chunks.Add(chunk);
                    _chunkVersions.Add(chunk.Version);
                }

                Min = Xz.Min(Min, xz);
                Max = Xz.Max(Max, xz);

                _dirty = true;

                return true;
            }
            return false;
        }

        public void Write(StateBinaryWriter writer)
        {
            var count = Positions.Count;
            writer.WriteInt(count);
            for (var i = 0; i < count; i++)
            {
                writer.WriteXz(Positions[i]);
                writer.WriteColor(_colors[i], true);
            }
        }

        /// <summary>
        /// Implementations append one position's geometry to meshData. They are also given the full
        /// set of selected positions.
        /// </summary>
        protected abstract void Select(MeshData meshData, HashSet<Xz> positionHashSet, Xz xz, Color color);

        private void Invalidate()
        {
            // The chunk scan runs only when no selection change is pending. It stores each changed
            // Version, so one chunk change leads to one rebuild.
            var dirty = _dirty;
            if (!dirty)
            {
                for (var i = 0; i < _chunks.Count; i++)
                {
                    if (_chunkVersions[i] != _chunks[i].Version)
                    {
                        _chunkVersions[i] = _chunks[i].Version;
                        dirty = true;
                    }
                }
            }
            if (dirty)
            {
                for (var i = 0; i < Positions.Count; i++)
                {
                    Select(_meshData, _positionHashSet, Positions[i], _colors[i]);
                }

                // Clearing after Apply leaves MeshData empty for the next rebuild, which starts
                // again from all positions.
                _meshData.Apply(_mesh);
                _meshData.Clear();
            }

            // The flag is reset after every call, whether or not a rebuild happened.
            _dirty = false;
        }
    }
}
