/*
 * Declares read-only display strings for a pack: title, description, owner, build, size, updated
 * and URL.
 */
namespace QuateRel.AssetManagement.UI
{
    public interface IPackDetails
    {
        string Build { get; }

        string Description { get; }

        string Owner { get; }

        string Size { get; }

        string Title { get; }

        string Updated { get; }

        string Url { get; }
    }
}
