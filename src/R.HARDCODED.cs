/*
 * Exposes project assets as static properties grouped into nested classes whose nesting mirrors
 * the resource path, so R.UI.RichView.RichViewTipView reads "UI/RichView/RichViewTipView". Each
 * property pairs a private static field with a literal path and hands both to RHelper.Load,
 * passing the field by reference together with the requested type. The generic argument fixes the
 * type asked for, which may be a component on a prefab (Text, CanvasRenderer, LayoutElement) or a
 * plain asset such as a Material or Shader. Renaming or moving an asset means editing the matching
 * string here, since nothing else ties a property to its file.
 */
using UnityEngine;
using QuateRel.Utils;

namespace QuateRel
{
    public static partial class R
    {
        public static partial class UI
        {
            public static partial class Controls
            {
                /// <summary>
                /// The backing field passed here is declared in another part of this partial class,
                /// so the UI.Controls group spans more than one file.
                /// </summary>
                public static QuateRel.UI.Controls.ToggleSwitchGraphic ToggleSwitch => RHelper.Load<QuateRel.UI.Controls.ToggleSwitchGraphic>(ref _ToggleSwitch, "UI/Controls/ToggleSwitch");
            }
            /// <summary>
            /// Every entry in this group loads a prefab from the "UI/RichView" folder, one per kind
            /// of rich view element.
            /// </summary>
            public static class RichView
            {
                /// <summary>
                /// Static fields are shared by every caller in the process and are handed to
                /// RHelper.Load by reference, so the load helper can write into them.
                /// </summary>
                private static QuateRel.UI.Controls.Views.RichViewButtonGroupView _RichViewButtonGroupView;
                /// <summary>
                /// Expression-bodied, so each read of the property calls RHelper.Load again with
                /// the same field and path rather than reading the field directly.
                /// </summary>
                public static QuateRel.UI.Controls.Views.RichViewButtonGroupView RichViewButtonGroupView => RHelper.Load<QuateRel.UI.Controls.Views.RichViewButtonGroupView>(ref _RichViewButtonGroupView, "UI/RichView/RichViewButtonGroupView");

                private static QuateRel.UI.Controls.Views.RichViewButtonView _RichViewButtonView;
                public static QuateRel.UI.Controls.Views.RichViewButtonView RichViewButtonView => RHelper.Load<QuateRel.UI.Controls.Views.RichViewButtonView>(ref _RichViewButtonView, "UI/RichView/RichViewButtonView");

                private static QuateRel.UI.Controls.Views.RichViewHeaderView _RichViewHeaderView;
                public static QuateRel.UI.Controls.Views.RichViewHeaderView RichViewHeaderView => RHelper.Load<QuateRel.UI.Controls.Views.RichViewHeaderView>(ref _RichViewHeaderView, "UI/RichView/RichViewHeaderView");

                private static QuateRel.UI.Controls.Views.RichViewImageView _RichViewImageView;
                public static QuateRel.UI.Controls.Views.RichViewImageView RichViewImageView => RHelper.Load<QuateRel.UI.Controls.Views.RichViewImageView>(ref _RichViewImageView, "UI/RichView/RichViewImageView");

                /// <summary>
                /// The string view is typed as a plain UnityEngine.UI.Text instead of a custom view
                /// class, so callers receive that component from the prefab.
                /// </summary>
                private static UnityEngine.UI.Text _RichViewStringView;
                public static UnityEngine.UI.Text RichViewStringView => RHelper.Load<UnityEngine.UI.Text>(ref _RichViewStringView, "UI/RichView/RichViewStringView");

                private static QuateRel.UI.Controls.Views.RichViewTipGroupView _RichViewTipGroupView;
                public static QuateRel.UI.Controls.Views.RichViewTipGroupView RichViewTipGroupView => RHelper.Load<QuateRel.UI.Controls.Views.RichViewTipGroupView>(ref _RichViewTipGroupView, "UI/RichView/RichViewTipGroupView");

                private static QuateRel.UI.Controls.Views.RichViewTipView _RichViewTipView;
                public static QuateRel.UI.Controls.Views.RichViewTipView RichViewTipView => RHelper.Load<QuateRel.UI.Controls.Views.RichViewTipView>(ref _RichViewTipView, "UI/RichView/RichViewTipView");

                private static QuateRel.UI.Controls.Views.RichViewUnorderedListItemView _RichViewUnorderedListItemView;
                public static QuateRel.UI.Controls.Views.RichViewUnorderedListItemView RichViewUnorderedListItemView => RHelper.Load<QuateRel.UI.Controls.Views.RichViewUnorderedListItemView>(ref _RichViewUnorderedListItemView, "UI/RichView/RichViewUnorderedListItemView");

                private static QuateRel.UI.Controls.Views.RichViewUnorderedListView _RichViewUnorderedListView;
                public static QuateRel.UI.Controls.Views.RichViewUnorderedListView RichViewUnorderedListView => RHelper.Load<QuateRel.UI.Controls.Views.RichViewUnorderedListView>(ref _RichViewUnorderedListView, "UI/RichView/RichViewUnorderedListView");

                private static QuateRel.UI.Controls.Views.RichViewVideoView _RichViewVideoView;
                public static QuateRel.UI.Controls.Views.RichViewVideoView RichViewVideoView => RHelper.Load<QuateRel.UI.Controls.Views.RichViewVideoView>(ref _RichViewVideoView, "UI/RichView/RichViewVideoView");
            }
        }

        /// <summary>
        /// Holds helper prefabs that are not part of the game UI itself.
        /// </summary>
        public static class UtilityPrefabs
        {
            private static Tayx.Graphy.GraphyManager _Graphy;
            /// <summary>
            /// The square brackets are part of the asset name and must be kept in the path.
            /// </summary>
            public static Tayx.Graphy.GraphyManager Graphy => RHelper.Load<Tayx.Graphy.GraphyManager>(ref _Graphy, "Utils/[Graphy]");
        }

        /// <summary>
        /// Top-level view prefabs live under "Views", with game-specific ones one level deeper
        /// under "Views/Game".
        /// </summary>
        public static class Views
        {
            private static QuateRel.UI.FloatingHint _FloatingHint;
            public static QuateRel.UI.FloatingHint FloatingHint => RHelper.Load<QuateRel.UI.FloatingHint>(ref _FloatingHint, "Views/FloatingHint");

            private static QuateRel.UI.UIManagerBehaviour _UIManager;
            public static QuateRel.UI.UIManagerBehaviour UIManager => RHelper.Load<QuateRel.UI.UIManagerBehaviour>(ref _UIManager, "Views/UIManager");

            public static class Game
            {
                private static UnityEngine.CanvasRenderer _GameUI;
                /// <summary>
                /// GameUI is requested as a CanvasRenderer, so callers get that component rather
                /// than a dedicated view script.
                /// </summary>
                public static UnityEngine.CanvasRenderer GameUI => RHelper.Load<UnityEngine.CanvasRenderer>(ref _GameUI, "Views/Game/GameUI");
            }
        }

        /// <summary>
        /// Assets for the Xmas feature, mixing prefab components (MeshFilter, LineRenderer) with
        /// raw Material and Shader assets under the same folder.
        /// </summary>
        public static class Xmas
        {
            private static UnityEngine.MeshFilter _XmasLight;
            public static UnityEngine.MeshFilter XmasLight => RHelper.Load<UnityEngine.MeshFilter>(ref _XmasLight, "Xmas/XmasLight");

            private static UnityEngine.Material _XmasLightMaterial;
            /// <summary>
            /// Materials and shaders are loaded as assets in their own right, not as components, so
            /// the returned object is the shared asset.
            /// </summary>
            public static UnityEngine.Material XmasLightMaterial => RHelper.Load<UnityEngine.Material>(ref _XmasLightMaterial, "Xmas/XmasLightMaterial");

            private static UnityEngine.Shader _XmasUnlitShader;
            /// <summary>
            /// The shader is exposed separately from the materials, so code can reach it directly
            /// instead of through a material.
            /// </summary>
            public static UnityEngine.Shader XmasUnlitShader => RHelper.Load<UnityEngine.Shader>(ref _XmasUnlitShader, "Xmas/XmasUnlitShader");

            private static UnityEngine.LineRenderer _XmasWire;
            public static UnityEngine.LineRenderer XmasWire => RHelper.Load<UnityEngine.LineRenderer>(ref _XmasWire, "Xmas/XmasWire");

            private static UnityEngine.Material _XmasWireMaterial;
            public static UnityEngine.Material XmasWireMaterial => RHelper.Load<UnityEngine.Material>(ref _XmasWireMaterial, "Xmas/XmasWireMaterial");

            /// <summary>
            /// Nested one more level, so its path gains the "Xmas/UI" prefix.
            /// </summary>
            public static class UI
            {
                private static UnityEngine.UI.LayoutElement _XmasToolWindowContent;
                /// <summary>
                /// The tool window content is requested by its LayoutElement component, which is
                /// what callers receive.
                /// </summary>
                public static UnityEngine.UI.LayoutElement XmasToolWindowContent => RHelper.Load<UnityEngine.UI.LayoutElement>(ref _XmasToolWindowContent, "Xmas/UI/XmasToolWindowContent");
            }
        }
    }
}
