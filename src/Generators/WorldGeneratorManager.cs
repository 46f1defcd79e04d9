/*
 * Holds a replaceable factory for world generators, defaulting to WorldGenerator.
 */
using System;

namespace QuateRel.Generators
{
    public class WorldGeneratorManager : LazyManager<WorldGeneratorManager>
    {
        public Func<IWorldGenerator> Factory { get; set; } = () => new WorldGenerator();
    }
}
