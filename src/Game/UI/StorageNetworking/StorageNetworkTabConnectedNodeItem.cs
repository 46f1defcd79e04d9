/*
 * Renders one entry in the tab's connected-node grid. Each entry shows the linked building's icon,
 * moves the camera to that building on click and offers a cog menu with a toggle for each
 * direction of the link. The cog is hidden by scaling it to zero. It stays visible while a link
 * direction is disabled, and it also appears while the pointer is over a configurable node.
 * Initialize must be called once after instantiation, before pointer events arrive.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.UI;

namespace QuateRel.Game.UI.StorageNetworking
{
    public class StorageNetworkTabConnectedNodeItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private IStorageNetworkNode _connectedNode;

        private Button _connectionCog;

        private IStorageNetworkNode _node;

        /// <summary>
        /// Binds the two nodes, sets the icon, hooks the click that moves the camera and registers
        /// the cog's context menu. The menu's contents are built by SetupConnectionCogMenu.
        /// </summary>
        public void Initialize(IStorageNetworkNode node, IStorageNetworkNode connectedNode)
        {
            _node = node;
            _connectedNode = connectedNode;
            transform.Find<Image>("Thumb").sprite = GetThumbIcon();
            transform.GetComponent<Button>().onClick.AddListener(delegate
            {
                GameCameraViewHelper.TryGoTo(_connectedNode.Building, 70f);
            });
            _connectionCog = transform.Find<Button>("ConnectionCog");
            QuateRel.UI.ContextMenu.For(_connectionCog, PickerBehavior.OverlayToRight, SetupConnectionCogMenu);
            SetConnectionCogVisibility(IsConnectionCustomized());
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // The cast relies on the tab creating items only for nodes that implement
            // IStorageNetworkVisualizationNode.
            if (!((IStorageNetworkVisualizationNode)_connectedNode).AllowConfigureConnection)
            {
                return;
            }
            SetConnectionCogVisibility(true);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            SetConnectionCogVisibility(IsConnectionCustomized());
        }

        /// <summary>
        /// Uses the recipe icon when a building recipe exists for the asset id. Otherwise it falls
        /// back to the building icon requested with "default".
        /// </summary>
        private Sprite GetThumbIcon()
        {
            var assetId = _connectedNode.Building.SharedData.AssetId;
            if (LazyManager<BuildingRecipeManager>.Current.TryGet(assetId, out BuildingRecipe recipe))
            {
                return LazyManager<IconRenderer>.Current.GetBuildingRecipeIcon(recipe);
            }
            return LazyManager<IconRenderer>.Current.GetBuildingIcon(assetId, "default");
        }

        /// <summary>
        /// True when a link direction exists but is switched off, either an output to the connected
        /// node or an input from it. GetIsEnabled takes the source first and the target second,
        /// following the direction of flow.
        /// </summary>
        private bool IsConnectionCustomized()
        {
            var targetNodes = LazyManager<StorageNetworkManager>.Current.GetTargetNodes(_node);
            var sourceNodes = LazyManager<StorageNetworkManager>.Current.GetSourceNodes(_node);
            return targetNodes.Contains(_connectedNode) && !LazyManager<StorageNetworkManager>.Current.GetIsEnabled(_node, _connectedNode) ||
                sourceNodes.Contains(_connectedNode) && !LazyManager<StorageNetworkManager>.Current.GetIsEnabled(_connectedNode, _node);
        }

        private void SetConnectionCogVisibility(bool isVisible)
        {
            // A zero scale hides the cog while its GameObject stays active.
            _connectionCog.transform.localScale = Vector3.one * (isVisible ? 1 : 0);
        }

        /// <summary>
        /// Adds one toggle per existing direction: output when the connected node is a target of
        /// _node, and accept when it is a source. A node in both lists gets both toggles. Each
        /// toggle reads its state live from StorageNetworkManager and writes changes back to it.
        /// </summary>
        private void SetupConnectionCogMenu(QuateRel.UI.ContextMenu menu)
        {
            void AddItem(DisplayString displayString, IStorageNetworkNode source, IStorageNetworkNode target)
            {
                menu.AddToggleItem(displayString, () => LazyManager<StorageNetworkManager>.Current.GetIsEnabled(source, target), (bool isEnabled) =>
                {
                    LazyManager<StorageNetworkManager>.Current.SetIsEnabled(source, target, isEnabled);
                });
            }
            var targetNodes = LazyManager<StorageNetworkManager>.Current.GetTargetNodes(_node);
            if (targetNodes.Contains(_connectedNode))
            {
                AddItem(S.StorageNetworkTabConnectionOutput, _node, _connectedNode);
            }
            var sourceNodes = LazyManager<StorageNetworkManager>.Current.GetSourceNodes(_node);
            if (sourceNodes.Contains(_connectedNode))
            {
                AddItem(S.StorageNetworkTabConnectionAccept, _connectedNode, _node);
            }
        }
    }
}
