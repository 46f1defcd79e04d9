/*
 * Keeps the asset ids marked as favorite and saves them as a count followed by each id.
 */
using QuateRel.Serialization;

namespace QuateRel.UI
{
    [SchemaVersion(1)]
    public class AssetFavoritesManager : LazyManager<AssetFavoritesManager>, IStateSerializable
    {
        private readonly UniqueList<int> _assetIds = new UniqueList<int>();

        public bool GetFavoriteState(int assetId)
        {
            return _assetIds.Contains(assetId);
        }

        public void Read(StateBinaryReader reader)
        {
            // Saves older than schema 1 hold no favorites data, so nothing is read and the set
            // keeps its current contents.
            if (SchemaVersion<AssetFavoritesManager>.OlderThan(1))
            {
                return;
            }

            // The count is read first, and then exactly that many ids, matching the layout Write
            // produces.
            var count = reader.ReadInt();
            for (var i = 0; i < count; i++)
            {
                _assetIds.Add(reader.ReadInt());
            }
        }

        public void SetFavorite(int assetId, bool set)
        {
            if (set)
            {
                _assetIds.Add(assetId);
            }
            else
            {
                _assetIds.QuickRemove(assetId);
            }
        }

        public void Write(StateBinaryWriter writer)
        {
            writer.WriteInt(_assetIds.Count);
            for (var i = 0; i < _assetIds.Count; i++)
            {
                writer.WriteInt(_assetIds[i]);
            }
        }
    }
}
