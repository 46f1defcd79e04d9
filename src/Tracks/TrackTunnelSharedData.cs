/*
 * Holds the meshes, depth limits and research shared by track tunnel buildings, and builds one
 * mesh per TrackTunnelType by combining the base Mesh with end caps. The constructor installs the
 * builder as the ValueFactory of a LazyDictionary, and GetMesh reads through that dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Researches;

namespace QuateRel.Tracks
{
    public abstract class TrackTunnelSharedData : BuildingSharedData
    {
        private readonly LazyDictionary<TrackTunnelType, Mesh> _typeToMesh = new LazyDictionary<TrackTunnelType, Mesh>();

        public TrackTunnelSharedData()
        {
            // The factory reads Mesh, InCapMesh and OutCapMesh when it runs, so they must be
            // assigned before GetMesh is first called for a type.
            _typeToMesh.ValueFactory = type =>
            {
                // Empty returns the base Mesh object itself rather than a combined copy.
                if (type == TrackTunnelType.Empty)
                {
                    return Mesh;
                }
                List<CombineInstance> combine1 = new List<CombineInstance>();
                List<CombineInstance> combine2 = combine1;
                CombineInstance combineInstance1 = new CombineInstance();
                combineInstance1.mesh = Mesh;
                List<CombineInstance> combineInstanceList1 = combine2;
                Matrix4x4 matrix4x4_1 = Matrix4x4.TRS(new Vector3(), Quaternion.Euler(0.0f, 0.0f, 0.0f), Vector3.one);
                combineInstance1.transform = matrix4x4_1;
                combineInstanceList1.Add(combineInstance1);
                List<CombineInstance> combineInstanceList2 = combine1;
                // The type is tested as flags: In adds a cap one unit back along z and Out adds
                // one one unit forward, so In and Out together give three pieces.
                if ((type & TrackTunnelType.In) == TrackTunnelType.In)
                {
                    Mesh mesh = InCapMesh;
                    bool flag = false;
                    // With no InCapMesh the out cap is reused, turned 180 degrees about the y axis
                    // to face the other end.
                    if (mesh == null)
                    {
                        mesh = OutCapMesh;
                        flag = true;
                    }
                    List<CombineInstance> combineInstanceList3 = combineInstanceList2;
                    CombineInstance combineInstance2 = new CombineInstance();
                    combineInstance2.mesh = mesh;
                    Matrix4x4 matrix4x4_2 = Matrix4x4.TRS(new Vector3(0.0f, 0.0f, -1f), Quaternion.Euler(0.0f, (flag ? 180 : 0), 0.0f), Vector3.one);
                    combineInstance2.transform = matrix4x4_2;
                    combineInstanceList3.Add(combineInstance2);
                }
                if ((type & TrackTunnelType.Out) == TrackTunnelType.Out)
                {
                    List<CombineInstance> combineInstanceList3 = combineInstanceList2;
                    CombineInstance combineInstance2 = new CombineInstance();
                    combineInstance2.mesh = OutCapMesh;
                    Matrix4x4 matrix4x4_2 = Matrix4x4.TRS(new Vector3(0.0f, 0.0f, 1f), Quaternion.Euler(0.0f, 0.0f, 0.0f), Vector3.one);
                    combineInstance2.transform = matrix4x4_2;
                    combineInstanceList3.Add(combineInstance2);
                }
                // A new Mesh is created for each non-Empty type the factory builds.
                Mesh mesh1 = new Mesh();
                mesh1.CombineMeshes(combineInstanceList2.ToArray());
                return mesh1;
            };
        }

        public int DefaultDepth { get; set; }

        public Mesh InCapMesh { get; set; }

        public int MaxDepth { get; set; }

        public Mesh Mesh { get; set; }

        public int MinDepth { get; set; }

        public Mesh OutCapMesh { get; set; }

        public Research Research { get; set; }

        protected Mesh GetMesh(TrackTunnelType type)
        {
            return _typeToMesh[type];
        }
    }
}
