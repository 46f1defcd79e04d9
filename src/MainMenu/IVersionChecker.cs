/*
 * Declares an asynchronous lookup that returns a promise of a BuildVersion.
 */
namespace QuateRel.MainMenu
{
    public interface IVersionChecker
    {
        Promise<BuildVersion> GetLatestVersion();
    }
}
