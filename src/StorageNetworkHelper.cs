/*
 * Returns the nodes connected to a storage-network node in a pooled list that the caller receives.
 * A built building uses the network manager's target and source nodes; otherwise the node reports
 * its own connections.
 */
namespace QuateRel
{
    public static class StorageNetworkHelper
    {
        public static PooledUniqueList<IStorageNetworkNode> TakeConnectedNodes(IStorageNetworkNode node)
        {
            var result = PooledUniqueList<IStorageNetworkNode>.Take();

            if (node.Building.IsBuilt)
            {
                var targetNodes = LazyManager<StorageNetworkManager>.Current.GetTargetNodes(node);

                for (var i = 0; i < targetNodes.Count; i++)
                {
                    result.Add(targetNodes[i]);
                }

                var sourceNodes = LazyManager<StorageNetworkManager>.Current.GetSourceNodes(node);

                for (var i = 0; i < sourceNodes.Count; i++)
                {
                    result.Add(sourceNodes[i]);
                }
            }
            else
            {
                // The same buffer is passed for both outputs, so both kinds of connection land in
                // one list. It is copied into the result before the using block returns the
                // buffer.
                using (var buffer1 = PooledList<IStorageNetworkNode>.Take())
                {
                    node.GetConnectedNodes(buffer1, buffer1);
                    result.AddRange(buffer1);
                }
            }

            return result;
        }
    }
}
