/*
 * One swatch in the palette toolbar, tied to one palette index of the editor. Initialize finds the
 * child controls, subscribes to the editor's material, index and variant events, and draws the
 * swatch through Invalidate. Hovering highlights the matching mesh part every frame. A click
 * either selects this index or, with Alt held, copies this material into the current slot. The
 * reset button restores a variant material from the base palette.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuateRel.AssetEditing
{
    public class PaletteToolbarItem : UIBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private Button _button;
        private Text _colorIcon;
        private PaletteEditor _editor;
        private bool _highlight;
        private int _index;
        private Button _resetButton;

        public void Initialize(PaletteEditor editor, int index)
        {
            _editor = editor;
            _index = index;

            _colorIcon = transform.Find<Text>("Color");
            _colorIcon.color = (Color)_editor.GetMaterial(index).Color;

            _button = GetComponent<Button>();
            _button.onClick.AddListener(OnClick);

            _resetButton = transform.Find<Button>("Reset");
            _resetButton.onClick.AddListener(ResetMaterial);

            // Each subscription is removed in OnDestroy, so editor events stop reaching an item
            // once it is destroyed.
            _editor.MaterialChanged += OnMaterialChanged;
            _editor.CurrentIndexChanged += OnCurrentIndexChanged;
            _editor.CurrentVariantChanged += OnCurrentVariantChanged;

            Invalidate();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _highlight = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _highlight = false;
        }

        protected override void OnDestroy()
        {
            _editor.MaterialChanged -= OnMaterialChanged;
            _editor.CurrentIndexChanged -= OnCurrentIndexChanged;
            _editor.CurrentVariantChanged -= OnCurrentVariantChanged;
            base.OnDestroy();
        }

        private void Invalidate()
        {
            _colorIcon.color = (Color)_editor.GetMaterial(_index, out var isWhite).Color;
            // A white material gets a smaller icon: size 10 instead of 16.
            _colorIcon.fontSize = isWhite ? 10 : 16;

            // Reset is offered only on the currently selected swatch, only while a variant is
            // active, and only when its material is not white.
            var isVariant = _editor.Variant != null && !isWhite;
            var isCurrent = _editor.CurrentIndex == _index;
            // The current swatch's button is disabled, since selecting it again would change
            // nothing.
            _button.interactable = !isCurrent;
            _resetButton.SetActive(isCurrent && isVariant);
        }

        private void LateUpdate()
        {
            if (_highlight)
            {
                // Repeated every frame while the pointer is over the item.
                _editor.HighlightMeshPart(_index);
            }
        }

        private void OnClick()
        {
            // With Alt held, the click copies this swatch's material into the currently selected
            // index and leaves the selection as it is.
            if (InputHelper.Alt)
            {
                var material = _editor.GetMaterial(_index);
                _editor.SetCurrentMaterial(material);
            }
            else
            {
                _editor.CurrentIndex = _index;
            }
        }

        private void OnCurrentIndexChanged()
        {
            Invalidate();
        }

        private void OnCurrentVariantChanged()
        {
            Invalidate();
        }

        private void OnMaterialChanged(int index)
        {
            // Only changes to this item's own index trigger a redraw.
            if (index == _index)
            {
                Invalidate();
            }
        }

        private void ResetMaterial()
        {
            _editor.ResetVariantMaterialFromBase(_index);
        }
    }
}
