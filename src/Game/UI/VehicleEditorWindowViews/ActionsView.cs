/*
 * Runs the vehicle editor's actions (duplicate, flip, insert, remove, replace) on the window's
 * current selection of recipe instances in the vehicle's consist. Initialize must come first; it
 * stores the window and its vehicle and collects the ActionButton children. Invalidate refreshes
 * the selected count and price, then fires each button's OnInvalidate, which is wired to an
 * InvalidateX method that enables or disables the button by coupling rules and sets its tooltip.
 * Each action edits the consist and then calls the window's Invalidate; Insert and Replace do so
 * inside the unit picker's callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleEditorWindowViews
{
    public class ActionsView : MonoBehaviour
    {
        public Text SelectedUnitsCountText;
        private ActionButton[] _buttons;
        private VehicleEditorWindow _editorWindow;
        private Vehicle _vehicle;

        public void DeselectAll()
        {
            _editorWindow.DeselectAll();
        }

        public void Duplicate()
        {
            var selection = _editorWindow.Selection;
            for (var i = 0; i < selection.Count; i++)
            {
                var recipeInstance = selection[i];
                // The copy goes right after its original; IndexOf is recomputed on each pass
                // because earlier copies shift later items. When the index equals the item count,
                // e.g. original at 2 of 3 items gives 3, no position is passed.
                var position = _editorWindow.Vehicle.Consist.IndexOf(recipeInstance) + 1;
                int? position2 = position >= _editorWindow.Vehicle.Consist.Items.Count ? new int?() : position;
                // The copy uses the same original recipe and livery and takes over the source's
                // storage through CopyFrom.
                _vehicle.Consist.Add(recipeInstance.Original, recipeInstance.LiveryName, position2)
                    .CopyFrom(recipeInstance, VehicleUnit.CloneOptions.Storage);
            }

            _editorWindow.Invalidate();
        }

        public void Flip()
        {
            var selection = _editorWindow.Selection;
            for (var i = 0; i < selection.Count; i++)
            {
                var recipeInstance = selection[i];
                // Both the instance flag and every unit's flag in all its sections are toggled,
                // then the consist's units are marked dirty.
                recipeInstance.Flipped = !recipeInstance.Flipped;
                foreach (var vehicleRecipeSectionInstance in recipeInstance.Sections)
                {
                    for (var j = 0; j < vehicleRecipeSectionInstance.Units.Count; j++)
                    {
                        var vehicleUnit = vehicleRecipeSectionInstance.Units[j];
                        vehicleUnit.Flipped = !vehicleUnit.Flipped;
                    }
                }

                recipeInstance.Consist.MarkUnitsDirty();
            }

            _editorWindow.Invalidate();
        }

        public void Initialize(VehicleEditorWindow vehicleEditorWindow)
        {
            _editorWindow = vehicleEditorWindow;
            _vehicle = vehicleEditorWindow.Vehicle;
            _buttons = GetComponentsInChildren<ActionButton>();
            transform.Find<Text>("SelectionInfoRow/DeselectAllButton/Text").text = S.Deselect.ToUpper();
        }

        public void Insert()
        {
            var recipeInstance = _editorWindow.Selection[0];
            var num = _editorWindow.Vehicle.Consist.IndexOf(recipeInstance);
            // The picker is limited by the previous item's Coupling2 (null when the selection is
            // first, e.g. index 0) and the selected item's own Coupling1.
            var coupling1 = num == 0 ? null : _editorWindow.Vehicle.Consist.Items[num - 1].Coupling2;
            var coupling2 = recipeInstance.Coupling1;
            _editorWindow.ShowVehicleUnitPicker(coupling1, coupling2, true, result =>
            {
                // XOR makes the picked flip relative to the selected item: a flipped selection
                // with an unflipped pick adds flipped units. They go at num, the selected item's
                // index.
                _editorWindow.AddUnitsToVehicle(result.Recipe, result.Flipped ^ recipeInstance.Flipped, result.Item,
                    result.LiveryName, null, num);
                _editorWindow.Invalidate();
            });
        }

        public void Invalidate()
        {
            var list = _editorWindow.Selection.ToList();
            // Count and price are summed over every selected instance; an empty selection shows
            // zero of each.
            var unitsCount = list.Sum(x => x.GetUnitsCount());
            var price = list.Sum(x => x.GetPrice(true));
            var toPluralString =
                StringHelper.ToPluralString(unitsCount, S.UnitSelected, S.UnitsSelected);
            SelectedUnitsCountText.text =
                $"{toPluralString} <color=#00000088>({UIFormat.Money.Format(price)})</color>".ToUpper();
            foreach (var actionButton in _buttons)
            {
                actionButton.OnInvalidate.Invoke(actionButton);
            }
        }

        public void InvalidateDuplicate(ActionButton button)
        {
            // Duplicate needs every selected item to have a non-null Coupling2 equal to its
            // Coupling1; All returns true for an empty selection.
            var flag = _editorWindow.Selection.ToList().All(x => x.Coupling2 != null && x.Coupling1 == x.Coupling2);
            button.Toggle(flag);
            var text = S.Duplicate.ToString();
            if (!flag) text += $"\n<i>{S.ActionIsNotAllowedForConfiguration}</i>";
            button.TooltipTarget.Text = text;
        }

        public void InvalidateFlip(ActionButton button)
        {
            // Flip is allowed when the window permits it and either the consist holds a single
            // item or every selected item has equal couplings.
            var flag = _editorWindow.AllowFlip &&
                       (_vehicle.Consist.Items.Count == 1 ||
                        _editorWindow.Selection.ToList().All(x => x.Coupling1 == x.Coupling2));
            button.Toggle(flag);
            var text = S.Flip.ToString();
            if (!flag) text += $"\n<i>{S.ActionIsNotAllowedForConfiguration}</i>";
            button.TooltipTarget.Text = text;
        }

        public void InvalidateInsert(ActionButton button)
        {
            // Insert needs exactly one selected item with a Coupling1, since that coupling
            // constrains the picker.
            var flag = _editorWindow.Selection.Count == 1 && _editorWindow.Selection[0].Coupling1 != null;
            button.Toggle(flag);
            var text = S.Insert.ToString();
            if (!flag) text += $"\n<i>{S.ActionIsNotAllowedForConfiguration}</i>";
            button.TooltipTarget.Text = text;
        }

        public void InvalidateRemove(ActionButton button)
        {
            // Remove is never disabled here; only its tooltip is set.
            button.TooltipTarget.Text = S.Remove;
        }

        public void InvalidateReplace(ActionButton button)
        {
            var flag = IsSelectedItemsHaveSameCoulpings();
            button.Toggle(flag);
            var text = S.Replace.ToString();
            if (!flag) text += $"\n<i>{S.ActionIsNotAllowedForConfiguration}</i>";
            button.TooltipTarget.Text = text;
        }

        public void Remove()
        {
            var selection = _editorWindow.Selection;
            for (var i = 0; i < selection.Count; i++)
            {
                _vehicle.Consist.Remove(selection[i]);
            }

            _editorWindow.Invalidate();
        }

        public void Replace()
        {
            var selection = _editorWindow.Selection;
            var recipeInstance = selection[0];
            // When the selection covers the whole consist, no coupling limits are passed to the
            // picker; otherwise the first selected item's couplings are.
            var flag = _editorWindow.Vehicle.Consist.Items.Count == selection.Count;
            var coupling1 = flag ? null : recipeInstance.Coupling1;
            var coupling2 = !flag ? recipeInstance.Coupling2 : null;
            _editorWindow.ShowVehicleUnitPicker(coupling1, coupling2, false, delegate(
                VehicleUnitPickerWindow.VehicleUnitPickerWindowResult result)
            {
                for (var i = 0; i < selection.Count; i++)
                {
                    var recipeInstance2 = selection[i];
                    // Each selected item is replaced at its own index: the picked units are added
                    // there, carrying the old units' refitable and storage item pairs, before the
                    // old item is removed.
                    _editorWindow.AddUnitsToVehicle(result.Recipe, result.Flipped ^ recipeInstance2.Flipped,
                        result.Item, result.LiveryName,
                        recipeInstance2.Sections.ToList().SelectMany(x => x.Units.ToList())
                            .Select(x => (x.Refitable, x.Storage?.Item)).ToArray(),
                        _editorWindow.Vehicle.Consist.IndexOf(recipeInstance2));
                    _vehicle.Consist.Remove(recipeInstance2);
                }

                _editorWindow.Invalidate();
            });
        }

        private bool IsSelectedItemsHaveSameCoulpings()
        {
            // Unlike the All-based checks above, an empty selection yields false here; otherwise
            // every item must share the first item's original couplings.
            var flag = false;
            if (_editorWindow.Selection.Count > 0)
            {
                var list = _editorWindow.Selection.ToList();
                var first = list.First();
                var coupling1 = first.Original.Coupling1;
                var coupling2 = first.Original.Coupling2;
                flag = list.All(x => x.Original.Coupling1 == coupling1 && x.Original.Coupling2 == coupling2);
            }

            return flag;
        }
    }
}
