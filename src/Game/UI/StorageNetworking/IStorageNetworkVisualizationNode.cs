/*
 * Extends a storage network node with a world position, a screen offset and a
 * connection-configuration flag.
 */
using UnityEngine;

namespace QuateRel.Game.UI.StorageNetworking
{
    public interface IStorageNetworkVisualizationNode : IStorageNetworkNode
    {
        Vector3 WorldPosition { get; }

        Vector2 ScreenOffset { get; }

        bool AllowConfigureConnection { get; }
    }
}
