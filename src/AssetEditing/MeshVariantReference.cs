namespace QuateRel.AssetEditing
{
    public class MeshVariantReference
    {
    }
}
