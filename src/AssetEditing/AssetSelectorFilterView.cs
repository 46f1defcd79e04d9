/*
 * Connects a search field and a reload button to an AssetSelectorView. Filter and ReloadAssets
 * pass straight to Selector, so Selector must be set before either is called.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.AssetEditing
{
    public class AssetSelectorFilterView : MonoBehaviour
    {
        private Button _reloadAssetsButton;

        public InputField InputField { get; private set; }
        public AssetSelectorView Selector { get; set; }

        private void Awake()
        {
            InputField = GetComponentInChildren<InputField>();

            // Expects a child named ReloadAssetsButton that carries a TooltipTarget.
            _reloadAssetsButton = transform.Find("ReloadAssetsButton").GetComponent<Button>();
            _reloadAssetsButton.GetComponent<TooltipTarget>().Text = "Reload all assets\nfrom disk";
        }

        public void Filter(string query)
        {
            Selector.Filter(query);
        }

        public void ReloadAssets()
        {
            Selector.ReloadAssets();
        }

        protected void Update()
        {
            // Reactivating the field every frame keeps keyboard focus on the search box while this
            // view is active.
            InputField.ActivateInputField();
        }
    }
}
