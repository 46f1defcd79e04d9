using UnityEngine;
using UnityEngine.Rendering;
using QuateRel.Meshers;

namespace QuateRel
{
    /// <summary>
    /// A highlight mesh made of quads laid over voxels, drawn with its own material. Subclasses
    /// add quads with MeshQuad; the mesh is rebuilt in LateUpdate after changes. ColorOverride and
    /// Opacity go to the material's "_ColorOverride" and "_Opacity" properties.
    /// </summary>
    public abstract class VoxelSelectionBase
    {
        private static readonly int _colorOverridePropertyId = Shader.PropertyToID("_ColorOverride");
        private static readonly int _opacityPropertyId = Shader.PropertyToID("_Opacity");

        private readonly GameObject _gameObject;
        private readonly Material _material;
        private readonly Mesh _mesh;
        private readonly MeshData _meshData = new MeshData();
        private Color? _colorOverride;
        private bool _dirty;
        private float _opacity = 1f;

        protected VoxelSelectionBase(Material material)
        {
            _material = material;
            // 32-bit indices so large selections can pass 65535 vertices.
            _mesh = new Mesh
            {
                indexFormat = IndexFormat.UInt32
            };
            _mesh.MarkDynamic();

            _gameObject = new GameObject(GetType().Name);
            _gameObject.AddComponent<MeshFilter>().sharedMesh = _mesh;
            _gameObject.AddComponent<MeshRenderer>().sharedMaterial = material;
            _gameObject.AddComponent<UpdateBehaviour>().OnLateUpdateAction = Invalidate;
        }

        public Color? ColorOverride
        {
            get => _colorOverride;
            set
            {
                _colorOverride = value;
                if (value.HasValue)
                {
                    _material.SetColor(_colorOverridePropertyId, value.Value);
                }
            }
        }

        public bool Enabled
        {
            get => _gameObject.activeSelf;
            set => _gameObject.SetActive(value);
        }

        public float Opacity
        {
            get => _opacity;
            set
            {
                _opacity = value;
                _material.SetFloat(_opacityPropertyId, value);
            }
        }

        public void Clear()
        {
            _meshData.Clear();
            _dirty = true;
        }

        public void Destroy()
        {
            _meshData.Clear();
            Object.Destroy(_mesh);
            Object.Destroy(_gameObject);
        }

        /// <summary>
        /// Adds one quad with corners position, +right, +right+bottom and +bottom.
        /// </summary>
        protected void MeshQuad(Vector3 position, Vector3 right, Vector3 bottom, Vector3 normal, Vector2 uvMin, Vector2 uvMax, Color color)
        {
            SelectionHelper.MeshQuad(_meshData, position, right, bottom, normal, uvMin, uvMax, color);
            _dirty = true;
        }

        private void Invalidate()
        {
            if (!_dirty)
            {
                return;
            }

            _meshData.Apply(_mesh);
            _dirty = false;
        }
    }
}
