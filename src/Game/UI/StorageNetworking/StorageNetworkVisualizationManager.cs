/*
 * Draws connection indicators between registered nodes and tints the selected node's building and
 * the buildings linked to it. Add and Remove throw on a duplicate or unknown node. Add, Remove,
 * Select and NodeChanged events for registered nodes only mark the state dirty, and OnLateUpdate
 * then rebuilds every indicator at most once per frame. Select applies tints, forced indicators
 * and range drawing immediately, and Select(null) undoes them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.UI;

namespace QuateRel.Game.UI.StorageNetworking
{
    public class StorageNetworkVisualizationManager : Manager<StorageNetworkVisualizationManager>
    {
        /// <summary>
        /// Buildings changed by the current selection, kept so Select(null) can reset their tint.
        /// </summary>
        private readonly List<Building> _affectedBuildings = new List<Building>();

        /// <summary>
        /// Directed pairs stored once each, so a link found from both of its registered ends is not
        /// drawn twice.
        /// </summary>
        private readonly UniqueList<(IStorageNetworkNode Source, IStorageNetworkNode Target)> _connections = new UniqueList<(IStorageNetworkNode, IStorageNetworkNode)>();

        private readonly List<ConnectionIndicator> _indicators = new List<ConnectionIndicator>();

        private readonly UniqueList<IStorageNetworkNode> _nodes = new UniqueList<IStorageNetworkNode>();

        private bool _dirty;

        private IStorageNetworkNode _selectedNode;

        public void Add(IStorageNetworkNode node)
        {
            if (!_nodes.Add(node))
            {
                throw new InvalidOperationException("Node already added to visualization.");
            }
            _dirty = true;
        }

        public void Remove(IStorageNetworkNode node)
        {
            if (!_nodes.QuickRemove(node))
            {
                throw new InvalidOperationException("Node has not added to visualization.");
            }
            _dirty = true;
        }

        /// <summary>
        /// Selecting the current node again does nothing. The selected building gets a null tint
        /// with restore and force, while each linked building gets the company tint.
        /// </summary>
        public void Select(IStorageNetworkNode node)
        {
            if (_selectedNode != node)
            {
                _selectedNode = node;
                _dirty = true;
                if (node != null)
                {
                    var sourceBuilding = node.Building as StorageNetworkBuilding;
                    LazyManager<RangeVisualizationManager>.Current.Draw(sourceBuilding);
                    AffectBuilding(node.Building, null);
                    // The pooled node list is returned when disposed at the end of the scope.
                    using var connectedNodes = StorageNetworkHelper.TakeConnectedNodes(node);
                    for (int i = 0; i < connectedNodes.Count; i++)
                    {
                        var building = connectedNodes[i].Building;
                        AffectBuilding(building, GameColors.WhiteModeCompanyTintColor);
                    }
                }
                else
                {
                    LazyManager<RangeVisualizationManager>.Current.Clear();
                    LazyManager<ForceIndicatorVisibilityManager>.Current.Reset();
                    // Null entries are skipped.
                    foreach (var building in _affectedBuildings)
                    {
                        if (building != null)
                        {
                            building.SetTint(null);
                        }
                    }
                    _affectedBuildings.Clear();
                }
            }
        }

        /// <summary>
        /// Subscribes once for the manager's lifetime. Changes to nodes that are not registered are
        /// ignored.
        /// </summary>
        protected override void OnInitialize()
        {
            LazyManager<StorageNetworkManager>.Current.NodeChanged += delegate (IStorageNetworkNode node)
            {
                if (_nodes.Contains(node))
                {
                    _dirty = true;
                }
            };
        }

        /// <summary>
        /// Rebuilds from scratch: removes every indicator, collects pairs from the source and
        /// target lists of each registered visualization node, and keeps pairs whose two ends are
        /// both visualization nodes.
        /// </summary>
        protected override void OnLateUpdate()
        {
            if (!_dirty)
            {
                return;
            }
            foreach (var indicator in _indicators)
            {
                Manager<IndicatorManager>.Current.RemoveIndicator(indicator);
            }
            _indicators.Clear();
            _connections.Clear();
            for (int i = 0; i < _nodes.Count; i++)
            {
                var node = _nodes[i];
                if (node is IStorageNetworkVisualizationNode)
                {
                    var sourceNodes = LazyManager<StorageNetworkManager>.Current.GetSourceNodes(node);
                    var targetNodes = LazyManager<StorageNetworkManager>.Current.GetTargetNodes(node);
                    for (int j = 0; j < sourceNodes.Count; j++)
                    {
                        var sourceNode = sourceNodes[j];
                        if (sourceNode is IStorageNetworkVisualizationNode)
                        {
                            _connections.Add((sourceNode, node));
                        }
                    }
                    for (int j = 0; j < targetNodes.Count; j++)
                    {
                        if (targetNodes[j] is IStorageNetworkVisualizationNode)
                        {
                            _connections.Add((node, targetNodes[j]));
                        }
                    }
                }
            }
            for (int i = 0; i < _connections.Count; i++)
            {
                var connection = _connections[i];
                var (source, target) = connection;
                // Marks a pair whose reverse link also exists. With both A→B and B→A present, both
                // indicators get isInverted true.
                var isInverted = _connections.Contains((target, source));
                _indicators.Add(ConnectionIndicator.For(source, target, GetAppearance(source, target), isInverted));
            }
            _dirty = false;
        }

        /// <summary>
        /// Records the building for the later reset. A null color means restore and force instead
        /// of a tint, and storage network buildings also get their indicator forced.
        /// </summary>
        private void AffectBuilding(Building building, Color? color)
        {
            _affectedBuildings.Add(building);
            if (color.HasValue)
            {
                building.SetTint(color);
            }
            else
            {
                building.SetTint(null, restore: true, force: true);
            }
            if (building is StorageNetworkBuilding storageNetworkBuilding)
            {
                storageNetworkBuilding.ForceIndicator();
            }
        }

        /// <summary>
        /// A directional appearance is used only when both ends allow configuration and one end is
        /// the selected node; otherwise Default. The casts rely on OnLateUpdate building pairs only
        /// from visualization nodes.
        /// </summary>
        private ConnectionIndicator.Appearance GetAppearance(IStorageNetworkNode source, IStorageNetworkNode target)
        {
            if (!((IStorageNetworkVisualizationNode)source).AllowConfigureConnection ||
                !((IStorageNetworkVisualizationNode)target).AllowConfigureConnection)
            {
                return ConnectionIndicator.Appearance.Default;
            }
            if (source == _selectedNode)
            {
                return ConnectionIndicator.Appearance.SourceToTarget;
            }
            if (target == _selectedNode)
            {
                return ConnectionIndicator.Appearance.TargetToSource;
            }
            return ConnectionIndicator.Appearance.Default;
        }
    }
}
