/*
 * Holds a building of any type together with an Xyz value, as public fields.
 */
namespace QuateRel
{
    public struct BuildingVoxel<T>
    {
        public BuildingVoxel(T building, Xyz xyz)
        {
            Building = building;
            Xyz = xyz;
        }

        public T Building;

        public Xyz Xyz;
    }
}
