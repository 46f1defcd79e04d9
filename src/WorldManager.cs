/*
 * Keeps the editable voxel terrain: column heights and voxels are filled lazily from the world
 * generator on first read, and edits are stored over the generated values. Tall buildings, chunks
 * and a separate preview layer are kept in dictionaries that share the same coordinates. Height
 * and voxel edits mark the affected 10×10 chunks dirty, and the late update remeshes them into
 * land and water renderers and decorates each chunk once. Reads of any column first make sure its
 * chunk exists, so that Write saves it. Read must consume exactly the sequence Write produces:
 * heights, then voxels, then chunks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Generators;
using QuateRel.Meshers;
using QuateRel.Serialization;

namespace QuateRel
{
    public class WorldManager : Manager<WorldManager>, IStateSerializable
    {
        /// <summary>
        /// Width of a chunk in columns; the chunk key and border arithmetic below use the literal
        /// 10, so both must change together.
        /// </summary>
        public const int ChunkSize = 10;
        /// <summary>
        /// Each value is either a single Building or a List&lt;Building&gt;, so a position holding
        /// one building needs no list allocation.
        /// </summary>
        private readonly Dictionary<Xyz, object> _buildings = new Dictionary<Xyz, object>();
        private readonly Dictionary<Xz, Chunk> _chunks = new Dictionary<Xz, Chunk>();
        private readonly List<Chunk> _chunksList = new List<Chunk>();
        /// <summary>
        /// Chunk keys (not column coordinates) waiting to be remeshed in the next late update.
        /// </summary>
        private readonly UniqueList<Xz> _dirtyChunkKeys = new UniqueList<Xz>();
        private readonly Dictionary<Xz, int> _heights = new Dictionary<Xz, int>();
        private readonly MeshData _landMeshData = new MeshData();
        /// <summary>
        /// The two preview dictionaries overlay the real ones while preview is requested, so edits
        /// can be shown and then dropped by ResetPreview.
        /// </summary>
        private readonly Dictionary<Xz, int> _previewHeights = new Dictionary<Xz, int>();
        private readonly Dictionary<Xyz, Voxel> _previewVoxels = new Dictionary<Xyz, Voxel>();
        private readonly Dictionary<Xyz, Voxel> _voxels = new Dictionary<Xyz, Voxel>();
        private readonly MeshData _waterMeshData = new MeshData();
        private static readonly int _lavaHeightPropertyId = Shader.PropertyToID("_LavaHeight");
        private IWorldGenerator _generator;
        /// <summary>
        /// Number of levels between MinHeight and MaxHeight inclusive: 31 - (-32) + 1 = 64.
        /// </summary>
        public const int Height = 64;
        public const int MaxHeight = 31;
        public const int MinHeight = -32;
        public Transform ChunksParent { get; private set; }

        public QuickMesher Mesher { get; private set; }

        public Transform PlantsParent { get; private set; }

        /// <summary>
        /// Moves the column surface to xyz.Y in whichever direction is needed; returns false when
        /// the surface is already there.
        /// </summary>
        public bool FlattenHeight(Xyz xyz, bool emitDust, bool preview = false)
        {
            var z = GetHeight(xyz, preview);
            if (z > xyz.Y)
                return LowerHeight(xyz, emitDust, preview);
            return z < xyz.Y && RaiseHeight(xyz, emitDust, preview);
        }

        public Biome GetBiome(Xz xz)
        {
            return _generator.GetBiome(xz);
        }

        /// <summary>
        /// Appends to the caller's list rather than returning one, so pooled lists can be filled;
        /// handles both the single-building and list forms stored in _buildings.
        /// </summary>
        public void GetBuildingList<T>(Xyz xyz, List<T> buildings) where T : Building
        {
            _buildings.TryGetValue(xyz, out var obj);
            if (obj == null)
                return;
            if (obj is T t)
            {
                buildings.Add(t);
                return;
            }

            if (obj is not List<Building> buildingList)
                return;
            foreach (var building in buildingList)
                if (building is T t1)
                    buildings.Add(t1);
        }

        public object GetBuildings(Xyz xyz)
        {
            _buildings.TryGetValue(xyz, out var obj);
            return obj;
        }

        public Chunk GetChunk(Xz xz)
        {
            return GetChunkByKey(GetChunkKey(xz));
        }

        public float GetColdness(Xyz xyz)
        {
            return _generator.ComputeColdness(xyz);
        }

        /// <summary>
        /// Calling GetChunk creates the chunk entry, so any column that is read is saved with its
        /// chunk. A missing height is taken from the generator, clamped to [-32, 31], and cached in
        /// the real layer even when preview is asked for.
        /// </summary>
        public int GetHeight(Xz xz, bool preview = false)
        {
            GetChunk(xz);
            if (TryGetHeightInternal(xz, out var y, preview))
                return y;
            SetHeightInternal(xz, y = Mathf.Clamp(_generator.GetOriginalHeight(xz), MinHeight, MaxHeight), false);
            return y;
        }

        public Color32 GetOriginalColor(Xyz xyz)
        {
            return _generator.ComputeVoxel(xyz).Color;
        }

        public Color32 GetOriginalCoverColor(Xz xz)
        {
            return _generator.GetCoverColor(xz);
        }

        public int GetOriginalHeight(Xz xz)
        {
            return _generator.GetOriginalHeight(xz);
        }

        public Xyz GetSurface(Xz xz)
        {
            return new Xyz(xz.X, GetHeight(xz), xz.Z);
        }

        public Voxel GetSurfaceVoxel(Xz xz, out Xyz position)
        {
            GetChunk(xz);
            return GetVoxel(position = new Xyz(xz.X, GetHeight(xz), xz.Z));
        }

        /// <summary>
        /// Unstored voxels at or below the surface come from the generator. Voxels above it stay
        /// the default Voxel. Both are cached, so each position is computed once.
        /// </summary>
        public Voxel GetVoxel(Xyz xyz, bool preview = false)
        {
            ++Counters.GetVoxel;
            GetChunk(xyz);
            Voxel voxel;
            if (!TryGetVoxelInternal(xyz, out voxel, preview))
            {
                if (xyz.Y <= GetHeight(xyz))
                    voxel = _generator.ComputeVoxel(xyz);
                SetVoxelInternal(xyz, voxel, false);
            }

            return voxel;
        }

        public bool IsOnSurface(Xyz xyz)
        {
            return GetHeight(xyz) == xyz.Y;
        }

        public bool IsPlain(Xz xz)
        {
            return _generator.IsPlain(xz);
        }

        /// <summary>
        /// Clears voxels from the old height down to, but not including, the target level, clamped
        /// to MinHeight. From height 5 to Y 2, levels 5, 4 and 3 become empty and the height
        /// becomes 2. The starting height is read from the real layer.
        /// </summary>
        public bool LowerHeight(Xyz xyz, bool emitDust, bool preview = false)
        {
            var xz = (Xz) xyz;
            var height = GetHeight(xz);
            var index1 = Mathf.Max(xyz.Y, MinHeight);
            if (height <= index1)
                return false;
            // Voxels of levels height down to index1 + 1 are set to the default Voxel.
            for (var Y = height; Y > index1; --Y)
                SetVoxelInternal(new Xyz(xz.X, Y, xz.Z), new Voxel(), preview);
            if (!preview)
            {
                // Buildings are removed one level higher than the cleared voxels, from height + 1
                // down.
                for (var Y = height + 1;
                    Y > index1;
                    --Y)
                    BuildingHelper.RemoveAllBuildings(new Xyz(xz.X, Y, xz.Z));
                if (emitDust)
                {
                    var xyz1 = new Xyz(xz.X, index1, xz.Z);
                    // Dust takes the color of the voxel that is now on top.
                    LazyManager<ParticleManager>.Current.EmitDust(xyz1, GetVoxel(new Xyz((Vector3) xyz1)).Color);
                }

                LazyManager<CoverManager>.Current.SetDefaultCover(xyz, 0f);
            }

            SetHeightInternal(xz, index1, preview);
            MarkVoxelDirty(xz);
            return true;
        }

        public void MarkChunkDirty(Xz xz)
        {
            _dirtyChunkKeys.Add(GetChunkKey(xz));
        }

        /// <summary>
        /// A column on a chunk border also dirties the neighbouring chunk, and a corner column also
        /// dirties the diagonal one. Because C# % keeps the sign, x = -1 gives (x + 1) % 10 == 0,
        /// so offset +1 reaches chunk 0, and x = -10 gives offset -1. This matches the floor in
        /// GetChunkKey.
        /// </summary>
        public void MarkVoxelDirty(Xz xz)
        {
            MarkChunkDirty(xz);
            var num1 = xz.X % 10 == 0 ? -1 : ((xz.X + 1) % 10 == 0 ? 1 : 0);
            var num2 = xz.Z % 10 == 0 ? -1 : ((xz.Z + 1) % 10 == 0 ? 1 : 0);
            if (num1 != 0)
                MarkChunkDirty(xz + new Xz(num1, 0));
            if (num2 != 0)
                MarkChunkDirty(xz + new Xz(0, num2));
            if (num1 == 0 || num2 == 0)
                return;
            MarkChunkDirty(xz + new Xz(num1, num2));
        }

        public void OnWorldSettingsInitialized()
        {
            _generator.OnGameSettingsInitialized();
            Mesher.OnGameSettingsInitialized();
        }

        /// <summary>
        /// Sets the column height to xyz.Y whatever the previous height was. SetVoxel, by contrast,
        /// leaves the height unchanged.
        /// </summary>
        public void PutVoxel(Xyz xyz, Voxel voxel)
        {
            var xz = (Xz) xyz;
            SetVoxelInternal(xyz, voxel, false);
            SetHeightInternal(xz, xyz.Y, false);
            MarkVoxelDirty(xz);
        }

        /// <summary>
        /// Fills levels height + 1 up to the target, capped at MaxHeight, with the generator's body
        /// color for the column. From height 2 to Y 5, levels 3, 4 and 5 are filled.
        /// </summary>
        public bool RaiseHeight(Xyz xyz, bool emitDust, bool preview = false)
        {
            var xz = (Xz) xyz;
            var height = GetHeight(xz);
            var index1 = Mathf.Min(xyz.Y, MaxHeight);
            if (height >= index1)
                return false;
            var bodyColor = _generator.GetBodyColor(xz);
            for (var index2 = height + 1; index2 <= index1; ++index2)
                SetVoxelInternal(new Xyz(xz.X, index2, xz.Z),
                    new Voxel
                    {
                        Color = bodyColor
                    }, preview);
            if (!preview)
            {
                for (var Y = height + 1;
                    Y <= index1;
                    ++Y)
                    BuildingHelper.RemoveAllBuildings(new Xyz(xz.X, Y, xz.Z));
                if (emitDust)
                {
                    var xyz1 = new Xyz(xz.X, index1, xz.Z);
                    LazyManager<ParticleManager>.Current.EmitDust(xyz1, bodyColor);
                }

                LazyManager<CoverManager>.Current.SetDefaultCover(xyz, 0f);
            }

            SetHeightInternal(xz, index1, preview);
            MarkVoxelDirty(xz);
            return true;
        }

        /// <summary>
        /// Sections are read in the order Write emits them, and entries overwrite what is already
        /// in the dictionaries.
        /// </summary>
        public void Read(StateBinaryReader reader)
        {
            {
                var count = reader.ReadInt();
                for (var index = 0; index < count; ++index)
                {
                    var xz = reader.ReadXz();
                    var num = reader.ReadInt();
                    _heights[xz] = num;
                }
            }
            {
                var count = reader.ReadInt();
                for (var index = 0; index < count; ++index)
                {
                    var xyz = reader.ReadXyz();
                    Voxel voxel = reader.ReadVoxel();
                    _voxels[xyz] = voxel;
                }
            }
            {
                var count = reader.ReadInt();
                for (var index = 0; index < count; ++index)
                {
                    Xz xz = reader.ReadXz();
                    var chunk = new Chunk(xz);
                    chunk.Read(reader);
                    _chunks[xz] = chunk;
                    _chunksList.Add(chunk);
                    // Only chunks already decorated are queued for remeshing, so their meshes are
                    // rebuilt without running Decorate again.
                    if (chunk.Decorated)
                        MarkChunkDirty(chunk.Min);
                }
            }
        }

        /// <summary>
        /// Drops the land and water meshes of every chunk and flags them for first render; this
        /// does not queue them as dirty.
        /// </summary>
        public void RegenerateAll()
        {
            foreach (var chunk in _chunksList)
            {
                chunk.PendingFirstRender = true;
                chunk.Land?.Clear();
                chunk.Water?.Clear();
            }
        }

        /// <summary>
        /// Marks each previewed column dirty before the preview data is cleared, so those chunks
        /// are remeshed from the real layer.
        /// </summary>
        public void ResetPreview()
        {
            foreach (var key in _previewVoxels.Keys)
                MarkVoxelDirty(key);
            foreach (var key in _previewHeights.Keys)
                MarkVoxelDirty(key);
            _previewVoxels.Clear();
            _previewHeights.Clear();
        }

        /// <summary>
        /// A list of two or more is copied, so later changes to the caller's list do not reach the
        /// stored one. One building is stored alone. An empty list stores null while keeping the
        /// key.
        /// </summary>
        public void SetBuildingList(Xyz xyz, List<Building> buildings)
        {
            object obj = null;
            if (buildings.Count > 1)
            {
                obj = new List<Building>(buildings);
                ++Counters.ChunkBuildingsList;
            }
            else if (buildings.Count > 0)
                obj = buildings[0];
            _buildings[xyz] = obj;
        }

        public void SetBuildings(Xyz xyz, object buildings)
        {
            _buildings[xyz] = buildings;
        }

        public void SetVoxel(Xyz xyz, Voxel voxel, bool preview = false)
        {
            SetVoxelInternal(xyz, voxel, preview);
            MarkVoxelDirty(xyz);
        }

        /// <summary>
        /// The returned list comes from PooledList&lt;T&gt;.Take and holds only buildings of type T
        /// at that position.
        /// </summary>
        public PooledList<T> TakeBuildings<T>(Xyz xyz) where T : Building
        {
            var pooledList = PooledList<T>.Take();
            GetBuildingList(xyz, pooledList);
            return pooledList;
        }

        public PooledList<Building> TakeBuildings(Xyz xyz)
        {
            return TakeBuildings<Building>(xyz);
        }

        /// <summary>
        /// Unlike GetHeight, this does not fall back to the generator, so it returns false for
        /// columns that were never read or edited.
        /// </summary>
        public bool TryGetHeight(Xz xz, out int height, bool preview = false)
        {
            GetChunk(xz);
            return TryGetHeightInternal(xz, out height, preview);
        }

        public bool TryGetVoxel(Xyz xyz, out Voxel voxel)
        {
            GetChunk(xyz);
            return TryGetVoxelInternal(xyz, out voxel, false);
        }

        /// <summary>
        /// Writes each dictionary as a count followed by its entries. Read depends on this exact
        /// order.
        /// </summary>
        public void Write(StateBinaryWriter writer)
        {
            writer.WriteInt(_heights.Count);
            foreach (var height in _heights)
            {
                writer.WriteXz(height.Key);
                writer.WriteInt(height.Value);
            }

            writer.WriteInt(_voxels.Count);
            foreach (var voxel in _voxels)
            {
                writer.WriteXyz(voxel.Key);
                writer.WriteVoxel(voxel.Value);
            }

            writer.WriteInt(_chunks.Count);
            foreach (var chunk in _chunks)
            {
                writer.WriteXz(chunk.Key);
                chunk.Value.Write(writer);
            }
        }

        /// <summary>
        /// Drops every cached and edited voxel while heights stay, so later GetVoxel calls
        /// regenerate voxels against the kept heights.
        /// </summary>
        internal void ClearGeneratorCache()
        {
            _voxels.Clear();
            _generator.ClearCache();
        }

        /// <summary>
        /// Creates the scene parents and the generator before anything else reads terrain; the
        /// shadow subscription rebuilds renderers when the setting changes.
        /// </summary>
        protected override void OnInitialize()
        {
            ChunksParent = new GameObject("Chunks").transform;
            PlantsParent = new GameObject("Plants").transform;
            _generator = LazyManager<WorldGeneratorManager>.Current.Factory();
            Mesher = new QuickMesher();
            Manager<Settings>.Current.LandscapeShadows.Subscribe(OnLandscapeShadowsChanged, false);
        }

        protected override void OnLateUpdate()
        {
            RemeshDirtyChunks();
        }

        protected override void OnUpdate()
        {
            // Pushes the current lava height to a global shader property every frame.
            Shader.SetGlobalFloat(_lavaHeightPropertyId, WorldSettings.Current.LavaHeight);
            Counters.Chunks = ChunksParent.childCount;
            Counters.Plants = PlantsParent.childCount;
        }

        /// <summary>
        /// Creates a renderer only when the mesh has vertices, and destroys it and clears the
        /// reference when the mesh is empty, so empty chunks own no objects.
        /// </summary>
        private void ApplyMeshData(ref ChunkRenderer? chunkRenderer, MeshData meshData, string name,
            Material material, bool meshCollider, bool? castShadows)
        {
            if (meshData.Vertices.Count > 0)
            {
                if (chunkRenderer == null)
                    chunkRenderer = new ChunkRenderer(ChunksParent, name, material, meshCollider, castShadows);
                chunkRenderer.Value.ApplyMeshData(meshData);
            }
            else
            {
                if (chunkRenderer == null)
                    return;
                chunkRenderer.Value.Destroy();
                chunkRenderer = null;
            }
        }

        private Chunk GetChunkByKey(Xz chunkKey)
        {
            if (!_chunks.TryGetValue(chunkKey, out var chunk))
            {
                _chunks[chunkKey] = chunk = new Chunk(chunkKey);
                _chunksList.Add(chunk);
            }

            return chunk;
        }

        private Xz GetChunkKey(Xz xz)
        {
            // The floor keeps negative coordinates in the correct chunk: x = -1 gives -0.1, which
            // floors to -1, while x = 25 gives 2.
            return new(Mathf.FloorToInt(xz.X / 10f), Mathf.FloorToInt(xz.Z / 10f));
        }

        private void OnLandscapeShadowsChanged(bool value)
        {
            foreach (var chunk in _chunksList)
            {
                chunk.Land?.InvalidateMeshRenderer();
                chunk.Water?.InvalidateMeshRenderer();
            }
        }

        private void RemeshDirtyChunk(Chunk chunk)
        {
            ++Counters.Remesh;
            var min = chunk.Min;
            var max = chunk.Max;
            // The two MeshData buffers are shared between chunks, so each is applied right after
            // Fill and before the next chunk reuses it.
            Mesher.Fill(min, max, _landMeshData, _waterMeshData);
            ApplyMeshData(ref chunk.Land, _landMeshData, "Land", R.Materials.LandMaterial, true, null);
            ApplyMeshData(ref chunk.Water, _waterMeshData, "Water", R.Materials.WaterMaterial, false, false);
            // Decorate runs once per chunk, after its first mesh is built.
            if (!chunk.Decorated)
            {
                _generator.Decorate(chunk);
                chunk.Decorated = true;
            }

            chunk.PendingFirstRender = false;
            ++chunk.Version;
        }

        private void RemeshDirtyChunks()
        {
            // Count is read on every pass, so keys added during remeshing are handled in the same
            // update before the list is cleared.
            for (var index = 0; index < _dirtyChunkKeys.Count; ++index)
                RemeshDirtyChunk(GetChunkByKey(_dirtyChunkKeys[index]));
            _dirtyChunkKeys.Clear();
        }

        private void SetHeightInternal(Xz xz, int height, bool preview)
        {
            (preview ? _previewHeights : _heights)[xz] = height;
        }

        private void SetVoxelInternal(Xyz xyz, Voxel voxel, bool preview)
        {
            (preview ? _previewVoxels : _voxels)[xyz] = voxel;
        }

        private bool TryGetHeightInternal(Xz xz, out int height, bool preview)
        {
            // The preview layer is checked first and the real layer is the fallback, so preview
            // reads see edits on top of real data.
            if (preview && _previewHeights.TryGetValue(xz, out height))
                return true;
            return _heights.TryGetValue(xz, out height);
        }

        private bool TryGetVoxelInternal(Xyz xyz, out Voxel voxel, bool preview)
        {
            if (preview && _previewVoxels.TryGetValue(xyz, out voxel))
                return true;
            return _voxels.TryGetValue(xyz, out voxel);
        }
    }
}
