/*
 * Wraps one GameObject with its own dynamic mesh, renderer and optional collider, so new mesh data
 * can be applied in place and later released. Copies of the struct refer to the same Unity
 * objects.
 */
using UnityEngine;
using UnityEngine.Rendering;
using QuateRel.Meshers;

namespace QuateRel;

public struct ChunkRenderer
{
    private readonly GameObject _gameObject;

    private readonly MeshCollider _meshCollider;

    private readonly MeshFilter _meshFilter;

    private readonly MeshRenderer _meshRenderer;

    private readonly Mesh _mesh;

    private readonly bool? _castShadows;

    public ChunkRenderer(Transform parent, string name, Material material, bool meshCollider, bool? castShadows)
    {
        _gameObject = new GameObject(name);
        _gameObject.transform.parent = parent;

        _mesh = new Mesh { name = name };
        _mesh.MarkDynamic();

        _meshFilter = _gameObject.AddComponent<MeshFilter>();
        _meshFilter.sharedMesh = _mesh;

        _meshRenderer = _gameObject.AddComponent<MeshRenderer>();
        _meshRenderer.sharedMaterial = material;
        _meshRenderer.lightProbeUsage = LightProbeUsage.Off;
        _meshRenderer.reflectionProbeUsage = ReflectionProbeUsage.Off;

        // The collider is null when not requested, so ApplyMeshData skips it.
        _meshCollider = meshCollider ? _gameObject.AddComponent<MeshCollider>() : null;

        _castShadows = castShadows;
        InvalidateMeshRenderer();
    }

    public void InvalidateMeshRenderer()
    {
        // The ?? binds before ?:, so a value fixed in the constructor wins and null falls back to
        // the landscape shadows setting.
        _meshRenderer.shadowCastingMode = _castShadows ?? Manager<Settings>.Current.LandscapeShadows.Value ? ShadowCastingMode.On : ShadowCastingMode.Off;
    }

    public void ApplyMeshData(MeshData meshData)
    {
        meshData.Apply(_mesh);
        if (_meshCollider != null)
        {
            // Reassigning sharedMesh makes the collider pick up the new geometry.
            _meshCollider.sharedMesh = _mesh;
        }
    }

    public void Clear()
    {
        _mesh.Clear();
    }

    public void Destroy()
    {
        // The mesh was created with new Mesh, so destroying the GameObject alone would not free
        // it.
        Object.Destroy(_gameObject);
        Object.Destroy(_mesh);
    }
}
