/*
 * Helpers for window UI. Two of them instantiate close and locate button prefabs and connect a
 * callback to them. The third makes a Text clickable, opening an input dialog whose accepted name
 * is written to the Text and passed to a setter.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Game.UI;
using QuateRel.UI.Windows;

namespace QuateRel.UI.Controls
{
    public static class WindowControlsHelper
    {
        public static ButtonEx AddCloseButton(Transform container, System.Action action, Color? color = null)
        {
            var closeButton = GameObject.Instantiate(R.UI.WindowCloseButton, container);
            if (color.HasValue)
            {
                // Only the button's target graphic is tinted.
                closeButton.targetGraphic.color = color.Value;
            }

            // The passed action runs on every click.
            closeButton.onClick.AddListener(action.Invoke);
            return closeButton;
        }

        public static Button AddLocateButton(this Transform container, System.Action action)
        {
            var locateButton = GameObject.Instantiate(R.UI.WindowLocateButton, container);
            locateButton.onClick.AddListener(action.Invoke);
            // The locate button also gets a tooltip.
            Tooltip.For(locateButton, S.WindowLocateButtonTooltip);
            return locateButton;
        }

        public static Button MakeTextEditable(this Text text, System.Func<string> getter, System.Action<string> setter, System.Func<double> priceProvider = null)
        {
            text.gameObject.AddComponent<ClickableDecorator>();
            var button = text.gameObject.AddComponent<Button>();
            ButtonHelper.Setup(button);
            ButtonHelper.SetColors(button, Color.white.WithAlpha(0.8f), Color.white);
            button.onClick.AddListener(() =>
            {
                // With a price provider, the title shows the price evaluated at click time.
                // Otherwise it is a plain prompt. The getter supplies the current name each time.
                var dialog = InputDialog.ShowFor(
                    priceProvider != null ? S.RenameFor.Format(UIFormat.Money.Format(priceProvider()).Boldify()) : S.ChooseName.ToString(),
                    getter(),
                    newName =>
                    {
                        // Null or whitespace names are ignored. Otherwise the Text is updated
                        // before the setter runs.
                        if (!string.IsNullOrWhiteSpace(newName))
                        {
                            text.text = newName;
                            setter(newName);
                        }
                    }
                );
                dialog.PrimaryButton.Text = S.ContextMenuRename;
                if (priceProvider != null)
                {
                    // Only priced renames get a Cancel button and a validator. The validator
                    // rechecks the price against the company's money: it returns null when the
                    // money is enough and the not-enough-money message otherwise.
                    dialog.AddButton(S.Cancel, null, closeOnClick: true);
                    dialog.Validator = newName => Company.Current.HasEnoughMoney(priceProvider()) ? null : (string)S.NotEnoughMoney;
                }
            });

            return button;
        }
    }
}
