/*
 * Shows one storage network node in a window tab: the nodes it is linked to, the items its enabled
 * sources offer and the items its enabled targets accept. Create instantiates the tab prefab and
 * adds the component, and Initialize must run next, because every later method reads the node and
 * child transforms it caches. OnSelect fills the source and target lists, builds the
 * connected-node grid, subscribes to node and tool events, registers the node for visualization
 * and requests white mode, and OnDeselect undoes each of those steps. The item sections are
 * refreshed once a second by Update and through the shared StorageNetworkTabHelper, which writes
 * into the containers passed to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI.StorageNetworking
{
    public class StorageNetworkTab :
        MonoBehaviour,
        IWindowTabSelectHandler,
        IWindowTabDeselectHandler,
        IWindowTabFocusHandler,
        IWindowTabBlurHandler
    {
        /// <summary>
        /// Nodes that feed into _node. StorageNetworkTabHelper refills this list on each
        /// connected-node rebuild, and the per-second item refresh reads it again without
        /// refetching.
        /// </summary>
        private readonly List<IStorageNetworkNode> _sourceNodes = new List<IStorageNetworkNode>();

        private readonly List<IStorageNetworkNode> _targetNodes = new List<IStorageNetworkNode>();

        private Transform _body;

        private Transform _connectedNodesGrid;

        private Panel _head;

        /// <summary>
        /// The node this tab describes. It is set once in Initialize and compared by reference in
        /// OnNodeChanged.
        /// </summary>
        private IStorageNetworkNode _node;

        /// <summary>
        /// Unscaled time at selection. Update passes it to TimeHelper.OncePerUnscaledTime along
        /// with a one-second interval.
        /// </summary>
        private float _offset;

        private Transform _placeholder;

        private Transform _separator;

        private Transform _sourcesContainer;

        private RectTransform _sourcesItemsContainer;

        private Transform _targetsContainer;

        private RectTransform _targetsItemsContainer;

        public static StorageNetworkTab Create()
        {
            return Create<StorageNetworkTab>();
        }

        /// <summary>
        /// Generic so that derived tabs get the same prefab. The component is only added here, so
        /// Initialize must still be called before the tab is selected.
        /// </summary>
        public static T Create<T>() where T : StorageNetworkTab
        {
            var layoutElement = Instantiate(R.Game.UI.StorageNetworking.StorageNetworkTab);
            return layoutElement.gameObject.AddComponent<T>();
        }

        /// <summary>
        /// Caches the child transforms that every other method uses, found by hierarchy path, and
        /// writes the localized section labels in upper case.
        /// </summary>
        public virtual void Initialize(IStorageNetworkNode node)
        {
            _node = node;
            _head = transform.Find<Panel>("Head");
            _body = transform.Find("Body");
            _sourcesContainer = transform.Find("Body/Sources");
            _sourcesItemsContainer = _sourcesContainer.Find<ScrollRect>("ScrollView").content;
            _targetsContainer = transform.Find("Body/Targets");
            _targetsItemsContainer = _targetsContainer.Find<ScrollRect>("ScrollView").content;
            _connectedNodesGrid = transform.Find<ScrollRect>("Head/ConnectedNodes/ScrollView").content;
            _placeholder = transform.Find("Placeholder");
            _separator = transform.Find("Separator");

            _sourcesContainer.Find<Text>("Label").text = S.StorageNetworkTabAvailable.ToUpper();
            _targetsContainer.Find<Text>("Label").text = S.StorageNetworkTabAccepted.ToUpper();
            transform.Find<Text>("Head/ConnectedNodes/Label").text = S.StorageNetworkTabConnected.ToUpper();
            _placeholder.Find<Text>("Text").text = S.StorageNetworkTabPlaceholder;
        }

        /// <summary>
        /// Clears the map selection only when no tool is active.
        /// </summary>
        public void OnBlur()
        {
            if (UIManager.Current.Tool == null)
            {
                Manager<StorageNetworkVisualizationManager>.Current.Select(null);
            }
        }

        /// <summary>
        /// Each step mirrors one in OnSelect. Skipping the Remove call would make the visualization
        /// manager's Add throw on the next select, because the node would still be registered.
        /// Deselecting without a prior select makes Remove throw.
        /// </summary>
        public void OnDeselect()
        {
            LazyManager<StorageNetworkManager>.Current.NodeChanged -= OnNodeChanged;
            Manager<StorageNetworkVisualizationManager>.Current.Remove(_node);
            LazyManager<WhiteMode>.Current.Release();
            UIManager.Current.ToolChanging -= OnToolChanging;
            UIManager.Current.ToolChanged -= OnToolChanged;
        }

        public void OnFocus()
        {
            if (UIManager.Current.Tool == null)
            {
                Manager<StorageNetworkVisualizationManager>.Current.Select(_node);
            }
        }

        /// <summary>
        /// InvalidateConnectedNodes runs first because it fills _sourceNodes and _targetNodes,
        /// which the periodic refresh in Update reuses.
        /// </summary>
        public void OnSelect()
        {
            _offset = Time.unscaledTime;
            InvalidateConnectedNodes();
            LazyManager<StorageNetworkManager>.Current.NodeChanged += OnNodeChanged;
            Manager<StorageNetworkVisualizationManager>.Current.Add(_node);
            LazyManager<WhiteMode>.Current.Request();
            UIManager.Current.ToolChanging += OnToolChanging;
            UIManager.Current.ToolChanged += OnToolChanged;
        }

        /// <summary>
        /// Empties the grid, refetches both node lists, creates one item per linked visualization
        /// node, then refreshes the item sections.
        /// </summary>
        private void InvalidateConnectedNodes()
        {
            _connectedNodesGrid.Clear(false);
            LazyManager<StorageNetworkTabHelper>.Current.InvalidateNodes(_node, _sourceNodes, _targetNodes);
            
            // Distinct keeps a node that is both a source and a target to a single entry. The sort
            // puts configurable nodes first, then larger footprints by the greater of X and Z
            // size, then ascending asset id. For example, a configurable 3x2 building comes before
            // a configurable 2x2 one.
            foreach (var node in _targetNodes.Concat(_sourceNodes).Distinct().Where(x => x is IStorageNetworkVisualizationNode).OrderByDescending(x => ((IStorageNetworkVisualizationNode)x).AllowConfigureConnection).ThenByDescending(x => Mathf.Max(x.Building.Size.X, x.Building.Size.Z)).ThenBy(x => x.Building.AssetId).ToList())
            {
                var item = Instantiate(R.Game.UI.StorageNetworking.StorageNetworkTabConnectedNodeItem, _connectedNodesGrid);
                item.Initialize(_node, node);
            }
            
            InvalidateSourcesAndTargets();
        }

        /// <summary>
        /// The placeholder shows only when the grid has no children. The body and separator show
        /// only when there are linked nodes and the helper left at least one item section active,
        /// so this must run after the helper. The head rounds its bottom corners only while the
        /// body is hidden.
        /// </summary>
        private void InvalidatePlaceholders()
        {
            var isEmpty = _connectedNodesGrid.childCount == 0;
            var isVisible = !isEmpty && (_sourcesContainer.gameObject.activeSelf || _targetsContainer.gameObject.activeSelf);

            _placeholder.SetActive(isEmpty);
            _head.SetActive(!isEmpty);
            _separator.SetActive(isVisible);
            _body.SetActive(isVisible);
            _head.EnabledCorners = isVisible ?
                PanelCorners.None : PanelCorners.BottomLeft | PanelCorners.BottomRight;
        }

        private void InvalidateSourcesAndTargets()
        {
            LazyManager<StorageNetworkTabHelper>.Current.InvalidateSourcesAndTargets(_node, _sourceNodes, _targetNodes,
                _sourcesContainer, _sourcesItemsContainer, _targetsContainer, _targetsItemsContainer);
            InvalidatePlaceholders();
        }

        /// <summary>
        /// Events for other nodes are ignored. A change to this node rebuilds the grid and both
        /// item sections.
        /// </summary>
        private void OnNodeChanged(IStorageNetworkNode node)
        {
            if (node == _node)
            {
                InvalidateConnectedNodes();
            }
        }

        /// <summary>
        /// When a tool ends while this window has focus, the node is selected again, restoring what
        /// OnToolChanging cleared.
        /// </summary>
        private void OnToolChanged(ITool tool)
        {
            if (tool == null &&
                GetComponentInParent<QuateRel.UI.Windows.Window>().IsFocused)
            {
                Manager<StorageNetworkVisualizationManager>.Current.Select(_node);
            }
        }

        /// <summary>
        /// When a tool is about to start while this window has focus, the selection is cleared.
        /// </summary>
        private void OnToolChanging(ITool tool)
        {
            if (tool != null &&
                GetComponentInParent<QuateRel.UI.Windows.Window>().IsFocused)
            {
                Manager<StorageNetworkVisualizationManager>.Current.Select(null);
            }
        }

        /// <summary>
        /// Refreshes the item sections once per second, measured in unscaled time. This refresh
        /// does not refetch the node lists.
        /// </summary>
        private void Update()
        {
            if (TimeHelper.OncePerUnscaledTime(1.0, _offset))
            {
                InvalidateSourcesAndTargets();
            }
        }
    }
}
