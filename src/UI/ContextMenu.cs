/*
 * Popup menu of clickable rows, toggle rows and separators, attached to a component through a
 * ContextMenuTarget whose setup callback fills it. Rows are instantiated from prefabs into
 * ContentContainer, and each row copies the menu's colour properties at the moment it is added. A
 * style must therefore be applied before items are added if it is to affect them; InitializeFrame
 * applies the light style. Plain items close the menu after their action runs, while toggle items
 * leave it open.
 */
using System;
using System.Collections.Generic;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
    public class ContextMenu : ScrollablePopup
    {
        /// <summary>
        /// Holds every row added through AddItemInternal, in insertion order; separators are not
        /// recorded.
        /// </summary>
        private readonly List<ContextMenuItem> _items = new List<ContextMenuItem>();
        private Overlay _overlay;
        public Color ForegroundColor { get; set; }
        /// <summary>
        /// Only this class and ContextMenuStyle.Apply can set this, since the nested type can use
        /// the private setter.
        /// </summary>
        public Color ForegroundDisabledColor { get; private set; }
        public Color ToggledColor { get; set; }
        public Color UntoggledColor { get; set; }
        public Color HoveredColor { get; set; }
        public Color SeparatorColor { get; set; }
        /// <summary>
        /// A new snapshot is built on each access, so a list taken earlier does not show rows added
        /// later.
        /// </summary>
        public ImmutableList<ContextMenuItem> Items => _items.ToImmutableList();

        /// <summary>
        /// An existing ContextMenuTarget on the object is reused, so calling this again
        /// reconfigures the same target with the new setup action.
        /// </summary>
        public static ContextMenuTarget For(Component target, Action<ContextMenu> setupAction)
        {
            var pickerTarget = target.gameObject.GetOrAddComponent<ContextMenuTarget>();
            pickerTarget.Setup(setupAction);
            return pickerTarget;
        }

        /// <summary>
        /// Same as the other overload, but the menu also opens on a left click and uses the given
        /// picker behavior.
        /// </summary>
        public static ContextMenuTarget For(Component target, PickerBehavior behavior, Action<ContextMenu> setupAction)
        {
            var pickerTarget = target.gameObject.GetOrAddComponent<ContextMenuTarget>();
            pickerTarget.ShowOnAnyButton = true;
            pickerTarget.Behavior = behavior;
            pickerTarget.Setup(setupAction);
            return pickerTarget;
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            this.ApplyStyle(ContextMenuStyle.Light);
        }

        protected override void Prepare()
        {
            Overlay.ShowFor(this, Color.clear, true);
            base.Prepare();
        }

        /// <summary>
        /// The click handler reads the current state, passes its negation to the action, then reads
        /// the state again to colour the indicator. The indicator therefore shows what the state
        /// actually became, even if the action ignored the request. The initial colour comes from
        /// toggled() when the item is added, and close is false, so the menu stays open.
        /// </summary>
        public T AddToggleItem<T>(string text, Func<bool> toggled, Action<bool> action)
            where T : ContextMenuItem
        {
            var button = InstantiateItem();
            var toggledIndicator = button.transform.Find<Graphic>("ToggledIndicator");
            Action toggle = () =>
            {
                bool wasToggled = toggled();
                action(!wasToggled);
                bool isToggled = toggled();
                toggledIndicator.color = isToggled ? ToggledColor : UntoggledColor;
            };
            return AddItemInternal<T>(button, text, toggle, toggled() ? ToggledColor : UntoggledColor, close: false);
        }

        public ContextMenuItem AddToggleItem(string text, Func<bool> toggled, Action<bool> action)
        {
            return AddToggleItem<ContextMenuItem>(text, toggled, action);
        }

        public T AddItem<T>(string text, Action action, Color? dotColor = default)
            where T : ContextMenuItem
        {
            return AddItemInternal<T>(InstantiateItem(), text, action, dotColor, close: true);
        }
        
        /// <summary>
        /// A null action produces a disabled row drawn in ForegroundDisabledColor. Without dotColor
        /// the indicator dot is hidden.
        /// </summary>
        public ContextMenuItem AddItem(string text, Action action = null, Color? dotColor = default)
        {
            return AddItemInternal<ContextMenuItem>(InstantiateItem(), text, action, dotColor, close: true);
        }

        public void AddSeparator()
        {
            // The prefab's child named Separator takes SeparatorColor as it is at this call, so
            // later colour changes do not reach it.
            var separator = UnityEngine.Object.Instantiate(R.UI.ContextMenuSeparator, ContentContainer);
            var separatorGraphic = separator.transform.Find<Graphic>("Separator");
            separatorGraphic.color = SeparatorColor;
        }

        /// <summary>
        /// Wires up one instantiated row. It hooks up the action and the optional close, or
        /// disables the button when there is no action. It then sets the hover panel colour and
        /// attaches a ContextMenuItem of type T that references the row's Label, button and
        /// indicator. Finally it colours the label, shows or hides the dot, and records the item.
        /// </summary>
        private T AddItemInternal<T>(ButtonEx button, string text, Action action, Color? dotColor, bool close)
            where T: ContextMenuItem
        {
            if (action != null)
            {
                button.onClick.AddListener(() =>
                {
                    action();
                    if (close)
                    {
                        Close();
                    }
                });
            }
            else
            {
                button.interactable = false;
            }

            button.GetComponent<Panel>().color = HoveredColor;

            // AddComponent is used rather than GetOrAdd, so a fresh T is attached to each newly
            // instantiated row.
            var contextMenuItem = button.gameObject.AddComponent<T>();
            contextMenuItem.Text = contextMenuItem.transform.Find<Text>("Label");
            contextMenuItem.Button = contextMenuItem.GetComponent<ButtonEx>();
            contextMenuItem.ToggleIndicator = contextMenuItem.transform.Find<Graphic>("ToggledIndicator");
            
            var label = contextMenuItem.Text;
            label.color = action != null ? ForegroundColor : ForegroundDisabledColor;
            label.text = text;
            
            // This is the same child that was stored as ToggleIndicator. Toggle items always pass
            // a dot colour, so their indicator stays active.
            var indicator = button.transform.Find<Graphic>("ToggledIndicator");
            if (dotColor.HasValue)
            {
                indicator.color = dotColor.Value;
            }
            else
            {
                indicator.SetActive(false);
            }
            _items.Add(contextMenuItem);
            return contextMenuItem;
        }

        private ButtonEx InstantiateItem()
        {
            return UnityEngine.Object.Instantiate(R.UI.ContextMenuItem, ContentContainer);
        }

        /// <summary>
        /// A palette that Apply copies onto a menu. Because rows read the menu's colours when they
        /// are added, applying a style after rows exist leaves those rows' colours as they were.
        /// </summary>
        public struct ContextMenuStyle: IUIStyle<ContextMenu>
        {
            public Color ForegroundColor { get; set; }
            public Color ForegroundDisabledColor { get; set; }
            public PanelColor Background { get; set; }
            public Color ToggledColor { get; set; }
            public Color UntoggledColor { get; set; }
            public Color HoveredColor { get; set; }
            public Color SeparatorColor { get; set; }
            
            public static ContextMenuStyle Light => new ContextMenuStyle
            {
                ForegroundColor = Colors.Light.Foreground,
                ForegroundDisabledColor = Colors.Light.Foreground.WithAlpha(0.5f),
                Background = new PanelColor(Colors.Light.Background, 0f),
                
                ToggledColor = ColorHelper.FromHexString("00d825"),   
                UntoggledColor = ColorHelper.FromHexString("d4d4d4"),
                
                HoveredColor = Color.black.WithAlpha(0.04f),
                
                SeparatorColor = Color.black.WithAlpha(0.1f)
            };
            
            /// <summary>
            /// Uses the same toggled colour as Light, with white-based hover and separator tints in
            /// place of black-based ones and a more opaque background.
            /// </summary>
            public static ContextMenuStyle Dark => new ContextMenuStyle
            {
                ForegroundColor = Colors.Dark.Foreground,
                ForegroundDisabledColor = Colors.Dark.Foreground.WithAlpha(0.5f),
                Background = new PanelColor(Colors.Dark.Background, 0.7f),
                
                ToggledColor = ColorHelper.FromHexString("00d825"),   
                UntoggledColor = ColorHelper.FromHexString("d4d4d488"),
                
                HoveredColor = Color.white.WithAlpha(0.1f),
                
                SeparatorColor = Color.white.WithAlpha(0.1f)
            };
            
            public void Apply(ContextMenu target)
            {
                target.ForegroundColor = ForegroundColor;
                target.ForegroundDisabledColor = ForegroundDisabledColor;
                target.Background = Background;
                
                target.ToggledColor = ToggledColor;
                target.UntoggledColor = UntoggledColor;
                
                target.HoveredColor = HoveredColor;
                
                target.SeparatorColor = SeparatorColor;
            }
        }
    }
}
