/*
 * Drives the variant toolbar: a dropdown of the variant tree, add, rename and remove buttons, and
 * Up/Down arrow keys that cycle the selection. Every change goes through PaletteEditor, and the
 * label and button states are refreshed from its CurrentVariantChanged event. Rename and remove
 * are disabled while the base, shown as "default", is selected.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Windows;
using ContextMenu = QuateRel.UI.ContextMenu;

namespace QuateRel.AssetEditing
{
    public class VariantPicker :
        MonoBehaviour
    {
        #region Private Fields

        private PaletteEditor _editor;
        private Button      _removeButton;
        private Text        _removeButtonIcon;
        private Button      _renameButton;
        private Text        _renameButtonIcon;
        private Text        _variantText;
        #endregion
        #region Public Methods

        public void Initialize(
            PaletteEditor editor)
        {
            _editor = editor;
            transform.Find<Button>("Variant").For(PickerBehavior.DropdownToRightAbove, SetupPicker);
            _variantText = transform.Find<Text>("Variant/Text");
            var addButton = transform.Find<Button>("Add");
            addButton.onClick.AddListener(OnAddClicked);
            addButton.For("Add variant");
            _renameButton     = transform.Find<Button>("Rename");
            _renameButtonIcon = transform.Find<Text>("Rename/Icon");
            _renameButton.onClick.AddListener(OnRenameClicked);
            _renameButton.For("Rename variant");
            _removeButton     = transform.Find<Button>("Remove");
            _removeButtonIcon = transform.Find<Text>("Remove/Icon");
            _removeButton.onClick.AddListener(OnRemoveClicked);
            _removeButton.For("Remove variant");
            // Subscribes before the first manual refresh so the label and buttons match the editor
            // from the start.
            editor.CurrentVariantChanged += OnVariantChanged;
            OnVariantChanged();
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// null stands for the base palette.
        /// </summary>
        private static string GetVariantDisplayName(
            PaletteVariant variant)
        {
            return variant?.Key ?? "default";
        }

        /// <summary>
        /// Blank input is dropped silently. Other input is lowercased and accepted only if no
        /// variant anywhere in the tree already has that key, so keys stay unique across the whole
        /// tree.
        /// </summary>
        private void AskForKey(
            string message,
            string value,
            System.Action<string> action)
        {
            InputDialog.ShowFor(message, value, key =>
            {
                if (string.IsNullOrWhiteSpace(key))
                {
                    return;
                }

                key = key.ToLower();
                if (_editor.FindVariant(key) == null)
                {
                    action(key);
                }
                else
                {
                    Dialog.ShowNegativeMessage("Variant with such key already exists.");
                }
            });
        }

        private void OnAddClicked()
        {
            var current = _editor.Variant;
            // Prefills the parent's key plus an underscore, e.g. "red_" under red; at the base the
            // field starts empty.
            var value = current != null ? current.Key + "_" : string.Empty;
            AskForKey($"Add variant to {GetVariantDisplayName(current)}:", value,
                key =>
                {
                    // The new variant's parent is the editor's selection when the dialog is
                    // confirmed. Selecting the new variant then re-merges the palette.
                    var newVariant = new PaletteVariant { Key = key, Parent = _editor.Variant };
                    _editor.AddVariant(newVariant);
                    _editor.Variant = newVariant;
                });
        }

        private void OnRemoveClicked()
        {
            var variant = _editor.Variant;

            // Lists the variant and all its descendants one per line, depth-first, so the
            // confirmation shows everything RemoveVariant will drop. It dereferences variant, so
            // it depends on the Remove button being disabled for the base.
            void Remove(PaletteVariant variant,
                        StringBuilder          sb)
            {
                sb.AppendLine(GetVariantDisplayName(variant));
                if (variant.Variants.Count > 0)
                {
                    foreach (var subVariant in variant.Variants)
                    {
                        Remove(subVariant, sb);
                    }
                }
            }

            var sb = new StringBuilder("These variants will be removed:\n");
            Remove(variant, sb);
            // TrimEnd drops the newline that AppendLine leaves after the last name.
            Dialog.ShowNegativeConfirmation(sb.ToString().TrimEnd(), () => _editor.RemoveVariant(variant));
        }

        /// <summary>
        /// A rename does not change the selection, so CurrentVariantChanged does not fire and the
        /// label is refreshed by hand.
        /// </summary>
        private void OnRenameClicked()
        {
            AskForKey("Rename to:", _editor.Variant.Key, newKey =>
            {
                _editor.RenameVariant(_editor.Variant, newKey);
                OnVariantChanged();
            });
        }

        private void OnVariantChanged()
        {
            var current = _editor.Variant;
            _variantText.text = GetVariantDisplayName(current).Truncate(16, true);
            var isActive = current != null;
            var alpha    = isActive ? 1f : 0.5f;
            _renameButton.interactable = isActive;
            _removeButton.interactable = isActive;
            _renameButtonIcon.canvasRenderer.SetAlpha(alpha);
            _removeButtonIcon.canvasRenderer.SetAlpha(alpha);
        }

        private void SetupPicker(
            ContextMenu menu)
        {
            menu.ApplyStyle(ContextMenu.ContextMenuStyle.Dark);
            var currentVariant = _editor.Variant;
            // The base comes first at indent 0, top-level variants at 1, and each child one level
            // deeper, four spaces per level. The entry marked as current is the selection captured
            // when the menu opens.
            void AddVariant(
                PaletteVariant variant,
                int            level)
            {
                menu.AddItem(new string(' ', level * 4) + GetVariantDisplayName(variant),
                    () => _editor.Variant = variant,
                    currentVariant == variant ? ContextMenu.ContextMenuStyle.Dark.ToggledColor : null);
                if (variant != null)
                {
                    foreach (var subVariant in variant.Variants)
                    {
                        AddVariant(subVariant, level + 1);
                    }
                }
            }

            AddVariant(null, 0);
            foreach (var variant in _editor.Variants)
            {
                AddVariant(variant, 1);
            }
        }

        /// <summary>
        /// Down steps forward and Up steps back through the flat list. The return makes Down win
        /// when both keys are pressed in the same frame.
        /// </summary>
        private void Update()
        {
            if (LazyManager<InputManager>.Current.GetKeyDown(new Hotkey(KeyCode.DownArrow)))
            {
                _editor.Variant = _editor.CycleGetVariant(1);
                return;
            }

            if (LazyManager<InputManager>.Current.GetKeyDown(new Hotkey(KeyCode.UpArrow)))
            {
                _editor.Variant = _editor.CycleGetVariant(-1);
            }
        }

        #endregion
    }
}
