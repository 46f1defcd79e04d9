/*
 * Singleton holding the name of the save last written or loaded.
 */
namespace QuateRel.Serialization
{
    public class CurrentSaveMetadata : LazyManager<CurrentSaveMetadata>
    {
        public string Name { get; internal set; }
    }
}
