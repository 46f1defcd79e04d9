/*
 * Vehicle interior giving a mesh, submesh meshes by index, and applying itself to units.
 */
namespace QuateRel.Tracks;

public interface IVehicleInterior
{
    bool HideExterior { get; }

    UnityEngine.Mesh Mesh { get; }

    int SubmeshCount { get; }

    void Apply(VehicleUnit unit);

    UnityEngine.Mesh GetSubmeshMesh(int index);
}
