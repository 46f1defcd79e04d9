namespace QuateRel.Generators
{
    public class WorldGenerator : IWorldGenerator
    {
    }
}
