/*
 * Drives the palette editing window: it builds a text header, a color picker, a collapsible
 * sliders panel and a preset picker, and passes edits to the PaletteEditor given in Setup. Changes
 * go into the editor through SetCurrentColor, SetCurrentMaterial and the per-slider setters. They
 * come back through its CurrentVariantChanged, CurrentIndexChanged and MaterialChanged events,
 * which refresh the controls and header. Each frame OnUpdate raycasts the mouse into the mesh to
 * highlight a part, select it, or copy its material. Setup must follow InitializeFrame, because it
 * writes to the picker and sliders created there, and OnClose removes what both subscribed.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.SceneControl;

namespace QuateRel.AssetEditing
{
    public class PaletteEditorWindow : UI.Windows.LegacyRichWindow
    {
        /// <summary>
        /// Foreground tints for the settings panel and toggle glyph: day mode uses the first, night
        /// mode the second, applied at each graphic's own alpha or at 0.7.
        /// </summary>
        private static readonly Color DefaultForegroundColor = ColorHelper.FromHexString("484848ff");
        private static readonly Color NightModeForegroundColor = ColorHelper.FromHexString("dadadaff");
        /// <summary>
        /// Mouse position recorded on left-button press; OnUpdate compares it on release to tell a
        /// click from a camera drag.
        /// </summary>
        private Vector3 _cameraRotateOrigin;
        private ColorPicker _colorPicker;
        private PaletteSettingsSlider _companyTintSlider;
        private PaletteEditor _editor;
        private PaletteSettingsSlider _emissionSlider;
        private PaletteSettingsSlider _glassinessSlider;
        private InputField _hexInput;
        private PresetPicker _presetPicker;
        /// <summary>
        /// Set in Setup and run when the application regains focus; it may be null until Setup has
        /// run.
        /// </summary>
        private Action _reloadMeshCallback;
        private Text _settingsToggleText;
        private PaletteSettingsView _settingsView;
        private PaletteSettingsSlider _smoothnessSlider;
        private PaletteSettingsSlider _specularSlider;
        /// <summary>
        /// True only when the last OnUpdate raycast hit the mesh with no UI under the pointer and
        /// no camera movement.
        /// </summary>
        public bool MouseAboveTarget { get; private set; }
        /// <summary>
        /// Optional override that returns the UV under the cursor, or null for no hit; when unset,
        /// DoRaycast uses DefaultUVRaycaster.
        /// </summary>
        public Func<Vector2?> UVRaycaster { get; set; }

        /// <summary>
        /// A miss leaves the current index unchanged.
        /// </summary>
        public void SelectMeshPartUnderCursor()
        {
            var uv = DoRaycast();
            if (uv.HasValue)
            {
                var index = _editor.UVToIndex(uv.Value);
                _editor.CurrentIndex = index;
            }
        }

        /// <summary>
        /// The header is rewritten from the editor's current material afterwards, so lines that
        /// failed to parse are replaced by the values actually kept.
        /// </summary>
        public void SetMaterial(string materialString)
        {
            _editor.SetCurrentMaterial(FromString(materialString));
            UpdateHeader();
        }

        /// <summary>
        /// Subscribes the refresh handlers, routes live color picker changes into the editor, and
        /// pushes the current material into the controls once so they start in sync. It must run
        /// after InitializeFrame, since _colorPicker and the sliders are null before it.
        /// </summary>
        public void Setup(PaletteEditor editor, Action reloadMeshCallback)
        {
            _editor = editor;
            _editor.CurrentVariantChanged += OnCurrentMaterialChanged;
            _editor.CurrentIndexChanged += OnCurrentMaterialChanged;
            _editor.MaterialChanged += OnMaterialChanged;
            _colorPicker.OnColorChanging = color => _editor.SetCurrentColor(color);
            OnCurrentMaterialChanged();
            _reloadMeshCallback = reloadMeshCallback;
        }

        /// <summary>
        /// Order matters here. The settings view must exist before the toggle, whose handler shows
        /// or hides it, and the color picker before the toggle, which is parented to it. The
        /// day/night recoloring uses the settings view and toggle text, so theme tracking is set up
        /// last. The model editor scene follows the legacy lighting mode event; other scenes follow
        /// time of day, and only there is the current value applied at once.
        /// </summary>
        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            var contentBackgroundGlass = UI.UIColors.RichWindow.ContentBackgroundGlass;
            ContentBackground = contentBackgroundGlass.Color;
            ContentBlurAmount = contentBackgroundGlass.BlurAmount;
            Draggable = false;
            Pinned = true;
            ContentSpacing = 15;
            _hexInput = SetupHexInput();
            _colorPicker = Instantiate(R.AssetEditing.ColorPicker, ContentContainer);
            SetupSettingsView();
            SetupSettingsToggle();
            SetupPresetPicker();
            SetWindowControls(UI.Windows.RichWindow.RichWindowTitleBarButtons.None);
            if (SceneController.Current is ModelEditorController)
                LegacyLightingManager.Current.OnLightingModeChanged += OnLightingModeChanged;
            else
            {
                Manager<LightingManager>.Current.TimeOfDayChanged += OnTimeOfDayChanged;
                OnTimeOfDayChanged(Manager<LightingManager>.Current.TimeOfDay);
            }
        }

        /// <summary>
        /// Mirrors InitializeFrame and Setup: the same scene test picks the lighting handler to
        /// remove, the three editor handlers are removed, and any mesh highlight is cleared so none
        /// stays on the model.
        /// </summary>
        protected internal override void OnClose()
        {
            if (SceneController.Current is ModelEditorController)
                LegacyLightingManager.Current.OnLightingModeChanged -= OnLightingModeChanged;
            else
                Manager<LightingManager>.Current.TimeOfDayChanged -= OnTimeOfDayChanged;
            _editor.CurrentVariantChanged -= OnCurrentMaterialChanged;
            _editor.CurrentIndexChanged -= OnCurrentMaterialChanged;
            _editor.MaterialChanged -= OnMaterialChanged;
            _editor.DropMeshPartHighlight();
            base.OnClose();
        }

        /// <summary>
        /// Holding Alt shows the color picker cursor and turns a click into copying the clicked
        /// part's material into the current slot. A plain click selects the part instead. Dragging
        /// with the left button, holding the middle button, or pointing at UI disables picking and
        /// clears the highlight.
        /// </summary>
        protected override void OnUpdate()
        {
            base.OnUpdate();
            Manager<UI.CursorManager>.Current.SetCursor(InputHelper.Alt ? UI.Cursors.ColorPicker : UI.Cursors.Default);
            if (Input.GetMouseButtonDown(0))
                _cameraRotateOrigin = Input.mousePosition;
            // The press frame is excluded so a click's first frame does not count as a drag; on
            // the release frame GetMouseButton is false, so release is not a drag either.
            var cameraMoved = Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0) ||
                              Input.GetMouseButton(2);
            var positiveControl = EventSystem.current.IsPointerOverGameObject();
            if (!cameraMoved && !positiveControl)
            {
                var uv = DoRaycast();
                if (uv.HasValue)
                {
                    var index = _editor.UVToIndex(uv.Value);
                    // Highlight only while the left button is fully up; while held or on its
                    // release frame the highlight is dropped.
                    if (!Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0))
                        _editor.HighlightMeshPart(index);
                    else
                        _editor.DropMeshPartHighlight();
                    // Squared pixel distance: a release 3 px right and 1 px down gives 9 + 1 = 10,
                    // which is not below 10, so it counts as a drag and selects nothing.
                    if (Input.GetMouseButtonUp(0) &&
                        (Input.mousePosition - _cameraRotateOrigin).sqrMagnitude < 10)
                    {
                        if (InputHelper.Alt)
                            _editor.SetCurrentMaterial(_editor.GetMaterial(index));
                        else
                            _editor.CurrentIndex = index;
                    }
                    // Returning here keeps the highlight set above; every non-hit path falls
                    // through to clear it.
                    MouseAboveTarget = true;
                    return;
                }
            }
            _editor.DropMeshPartHighlight();
            MouseAboveTarget = false;
        }

        /// <summary>
        /// Vertical content layout, centered, with 15 padding on each side and children controlling
        /// their own size.
        /// </summary>
        protected override HorizontalOrVerticalLayoutGroup SetupContentLayoutGroup(
            Transform container)
        {
            return UI.LayoutHelper.MakeLayoutGroup(container, UI.LayoutHelper.Orientation.Vertical,
                new RectOffset(15, 15, 15, 15), 0, TextAnchor.MiddleCenter,
                UI.LayoutHelper.ChildSizing.ChildControlsSize);
        }

        /// <summary>
        /// Casts from the main camera through the mouse position up to 100 units, hitting only
        /// colliders whose layer matches the mask with bit 28 set. In Unity, textureCoord carries a
        /// real UV only for hits on a MeshCollider.
        /// </summary>
        private Vector2? DefaultUVRaycaster()
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit,
                100, 1 << 28))
                return hit.textureCoord;
            return null;
        }

        private Vector2? DoRaycast()
        {
            return UVRaycaster == null ? DefaultUVRaycaster() : UVRaycaster();
        }

        private PaletteMaterial FromString(string materialString)
        {
            var result = _editor.CurrentMaterial;
            // Trimming the whole text drops blank leading and trailing lines; trimming each line
            // removes spaces and any '\r' that would break number parsing.
            var items = materialString.Trim().Split('\n');
            for (var i = 0; i < items.Length; i++)
                items[i] = items[i].Trim();
            if (items.Length > 0 && ColorHelper.FromHexString(items[0].Trim('#'), out var col))
            {
                col.a = 255;
                result.Color = col;
            }
            if (items.Length > 1 &&
                byte.TryParse(items[1], NumberStyles.Any, CultureInfo.InvariantCulture,
                    out var val))
                result.CompanyTint = val;
            if (items.Length > 2 &&
                byte.TryParse(items[2], NumberStyles.Any, CultureInfo.InvariantCulture,
                    out val))
                result.Glassiness = val;
            if (items.Length > 3 &&
                byte.TryParse(items[3], NumberStyles.Any, CultureInfo.InvariantCulture,
                    out val))
                result.Specular = val;
            if (items.Length > 4 &&
                byte.TryParse(items[4], NumberStyles.Any, CultureInfo.InvariantCulture,
                    out val))
                result.Smoothness = val;
            if (items.Length > 5 &&
                byte.TryParse(items[5], NumberStyles.Any, CultureInfo.InvariantCulture,
                    out val))
                result.Emission = val;
            return result;
        }

        /// <summary>
        /// Unity message on application focus change; regaining focus reloads the mesh through the
        /// Setup callback, if one was given.
        /// </summary>
        private void OnApplicationFocus(bool focus)
        {
            if (focus)
                _reloadMeshCallback?.Invoke();
        }

        /// <summary>
        /// Setting a slider's Value only redraws its fill and does not call OnValueChange, so this
        /// refresh does not echo back into the editor.
        /// </summary>
        private void OnCurrentMaterialChanged()
        {
            var material = _editor.CurrentMaterial;
            Color32 col = material.Color;
            _colorPicker.Color = col;
            _companyTintSlider.Value = material.CompanyTint;
            _glassinessSlider.Value = material.Glassiness;
            _specularSlider.Value = material.Specular;
            _smoothnessSlider.Value = material.Smoothness;
            _emissionSlider.Value = material.Emission;
            UpdateHeader();
        }

        private void OnLightingModeChanged(LegacyLightingMode mode)
        {
            if (mode == LegacyLightingMode.Night)
                SwitchToNightMode();
            else
                SwitchToDayMode();
        }

        /// <summary>
        /// MaterialChanged reports a slot index; only a change to the slot being edited needs the
        /// controls refreshed.
        /// </summary>
        private void OnMaterialChanged(int i)
        {
            if (i == _editor.CurrentIndex)
                OnCurrentMaterialChanged();
        }

        /// <summary>
        /// Any TimeOfDay value other than Day and Night leaves the current theme in place.
        /// </summary>
        private void OnTimeOfDayChanged(TimeOfDay timeOfDay)
        {
            switch (timeOfDay)
            {
                case TimeOfDay.Day:
                    SwitchToDayMode();
                    break;
                case TimeOfDay.Night:
                    SwitchToNightMode();
                    break;
            }
        }

        /// <summary>
        /// Builds the header text field by hand. A container with preferred height 19 sits in the
        /// header. Inside it is an InputField stretched across its top that grows to fit its text,
        /// with a monospace, top-centered Text child. onEndEdit hands the finished text to
        /// SetMaterial, which parses the same six-line format that ToString writes.
        /// </summary>
        private InputField SetupHexInput()
        {
            HeaderBlurAmount = 0;
            HeaderContainer.GetComponent<VerticalLayoutGroup>()
                .childForceExpandWidth =
                true;
            var container = new GameObject("HexInputContainer");
            container.transform.SetParent(HeaderContainer, false);
            var layoutElement = container.AddComponent<LayoutElement>();
            layoutElement.preferredHeight = 19;
            var go = new GameObject("HexInput");
            go.transform.SetParent(container.transform, false);
            var rt = go.AddComponent<RectTransform>();
            rt.anchorMin = new Vector2(0, 1);
            rt.anchorMax = new Vector2(1, 1);
            rt.pivot = new Vector2(0.5f, 1);
            rt.offsetMin = new Vector2();
            rt.offsetMax = new Vector2();
            var input = go.AddComponent<InputField>();
            var cfs = go.AddComponent<ContentSizeFitter>();
            cfs.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
            var cs = go.AddComponent<UI.CursorSetter>();
            cs.Cursor = UI.Cursors.Pointer;
            var textGo = new GameObject("Text");
            textGo.transform.SetParent(go.transform, false);
            var text = textGo.AddComponent<Text>();
            text.font = R.Fonts.RobotoMonoMedium;
            text.lineSpacing = 2;
            text.alignment = TextAnchor.UpperCenter;
            UI.LayoutHelper.Stretch(textGo.transform);
            input.textComponent = text;
            input.lineType = InputField.LineType.MultiLineSubmit;
            input.onEndEdit.AddListener(SetMaterial);
            return input;
        }

        /// <summary>
        /// Choosing a preset sets a new material from its six fields. Adding one takes the current
        /// color picker and slider values under a default name, so the new preset matches what the
        /// controls show.
        /// </summary>
        private void SetupPresetPicker()
        {
            _presetPicker = Instantiate(R.AssetEditing.PresetPicker, ContentContainer);
            _presetPicker.OnPresetSelected = x =>
            {
                _editor.SetCurrentMaterial(new PaletteMaterial
                {
                    Color = x.Color,
                    CompanyTint = x.CompanyTint,
                    Emission = x.Emission,
                    Glassiness = x.Glassiness,
                    Smoothness = x.Smoothness,
                    Specular = x.Specular
                });
            };
            _presetPicker.OnAddPresetRequested = () => new PresetPicker.Preset
            {
                Name = "new preset",
                Color = _colorPicker.Color,
                CompanyTint = _companyTintSlider.Value,
                Glassiness = _glassinessSlider.Value,
                Specular = _specularSlider.Value,
                Smoothness = _smoothnessSlider.Value,
                Emission = _emissionSlider.Value
            };
        }

        /// <summary>
        /// Creates the icon toggle that shows or hides the settings panel. It is anchored to the
        /// top-right corner of the color picker and offset 5 units right and up. Its start state
        /// and each change are kept in the AssetEditorExpandPaletteEditor setting, which
        /// SetupSettingsView also reads for the panel's initial visibility.
        /// </summary>
        private void SetupSettingsToggle()
        {
            var settingsToggle =
                new GameObject("SettingsToggle", typeof(Toggle), typeof(UI.NonDrawingGraphic))
                    .GetComponent<Toggle>();
            var cd = settingsToggle.gameObject.AddComponent<UI.Controls.ClickableDecorator>();
            var rectTransform = settingsToggle.GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(30, 30);
            rectTransform.pivot = rectTransform.anchorMin = rectTransform.anchorMax =
                new Vector2(1, 1);
            // Keyboard and controller navigation is turned off; Navigation is a struct, so it is
            // copied, changed and assigned back.
            var nav = settingsToggle.navigation;
            nav.mode = Navigation.Mode.None;
            settingsToggle.navigation = nav;
            rectTransform.anchoredPosition = new Vector2(5, 5);
            settingsToggle.colors = new ColorBlock
            {
                normalColor = Color.white.WithAlpha(0.6f),
                highlightedColor = Color.white.WithAlpha(0.8f),
                pressedColor = Color.white.WithAlpha(0.5f),
                colorMultiplier = 1f,
                fadeDuration = 0.1f
            };
            // ColorBlock is a struct, so this is a separate copy with the multiplier raised to
            // 1.6; the toggle's own colors keep multiplier 1.
            var highlightedColors = settingsToggle.colors;
            highlightedColors.colorMultiplier = 1.6f;
            var cs = settingsToggle.gameObject.AddComponent<UI.Controls.ToggledColorSetter>();
            cs.ToggledColors = highlightedColors;
            var settingsToggleTextComponent =
                new GameObject("Text", typeof(Text)).GetComponent<Text>();
            settingsToggleTextComponent.font = R.Fonts.Ketizoloto;
            settingsToggleTextComponent.text = "\uE907";
            settingsToggleTextComponent.fontSize = 24;
            settingsToggleTextComponent.color = DefaultForegroundColor;
            settingsToggleTextComponent.transform.SetParent(settingsToggle.transform, false);
            settingsToggleTextComponent.alignment = TextAnchor.MiddleCenter;
            // The glyph takes no raycasts, so it does not block pointer events meant for the
            // toggle's own object.
            settingsToggleTextComponent.raycastTarget = false;
            _settingsToggleText = settingsToggleTextComponent;
            var textTransform = settingsToggleTextComponent.rectTransform;
            textTransform.anchorMin = new Vector2();
            textTransform.anchorMax = new Vector2(1, 1);
            settingsToggle.isOn = (bool)Manager<Settings>.Current.AssetEditorExpandPaletteEditor;
            settingsToggle.onValueChanged.AddListener(x =>
            {
                _settingsView.gameObject.SetActive(x);
                Manager<Settings>.Current.AssetEditorExpandPaletteEditor.Value = x;
            });
            settingsToggle.targetGraphic = settingsToggleTextComponent;
            settingsToggle.gameObject.AddComponent<UI.TooltipTarget>().Text =
                "Toggle advanced\nmaterial settings";
            settingsToggle.transform.SetParent(_colorPicker.transform, false);
        }

        /// <summary>
        /// Adds one slider per material property. Each slider's tooltip reads the live value from
        /// the editor's current material, and its changes go through the matching editor setter.
        /// The panel's visibility starts from the saved expand setting.
        /// </summary>
        private void SetupSettingsView()
        {
            _settingsView =
                Instantiate(R.AssetEditing.PaletteSettingsView, ContentContainer);
            _companyTintSlider = _settingsView.AddSlider(I.IcStar, "Company color",
                () => _editor.CurrentMaterial.CompanyTint, v => _editor.SetCompanyTintValue(v));
            _glassinessSlider = _settingsView.AddSlider("\uE906", "Glassiness",
                () => _editor.CurrentMaterial.Glassiness, v => _editor.SetGlassinessValue(v));
            _specularSlider = _settingsView.AddSlider("\uE905", "Specular",
                () => _editor.CurrentMaterial.Specular, v => _editor.SetSpecularValue(v));
            _smoothnessSlider = _settingsView.AddSlider("\uE904", "Smoothness",
                () => _editor.CurrentMaterial.Smoothness,
                v => _editor.SetSmoothnessValue(v));
            _emissionSlider = _settingsView.AddSlider("\uE903", "Emission",
                () => _editor.CurrentMaterial.Emission, v => _editor.SetEmissionValue(v));
            _settingsView.gameObject.SetActive((bool)Manager<Settings>.Current
                .AssetEditorExpandPaletteEditor);
        }

        /// <summary>
        /// White background and dark foreground; each settings-panel graphic keeps its own alpha,
        /// so partly transparent parts stay as faint as before.
        /// </summary>
        private void SwitchToDayMode()
        {
            ContentBackground = Color.white;
            _settingsToggleText.color = DefaultForegroundColor.WithAlpha(0.7f);
            foreach (var graphic in _settingsView.GetComponentsInChildren<Graphic>())
                graphic.color = DefaultForegroundColor.WithAlpha(graphic.color.a);
        }

        /// <summary>
        /// Night counterpart of SwitchToDayMode, with a black background and the light foreground.
        /// </summary>
        private void SwitchToNightMode()
        {
            ContentBackground = Color.black;
            _settingsToggleText.color = NightModeForegroundColor.WithAlpha(0.7f);
            foreach (var graphic in _settingsView.GetComponentsInChildren<Graphic>())
                graphic.color = NightModeForegroundColor.WithAlpha(graphic.color.a);
        }

        /// <summary>
        /// Produces the text that FromString reads back: a #hex color, then company tint,
        /// glassiness, specular, smoothness and emission on separate lines, formatted with the
        /// invariant culture.
        /// </summary>
        private string ToString(PaletteMaterial material)
        {
            return FormattableString.Invariant(
                $"#{ColorHelper.ToHexString(material.Color)}\n{material.CompanyTint}\n{material.Glassiness}\n{material.Specular}\n{material.Smoothness}\n{material.Emission}");
        }

        /// <summary>
        /// The header background takes the material's color and the text a contrasting foreground,
        /// so it stays readable on it.
        /// </summary>
        private void UpdateHeader()
        {
            var material = _editor.CurrentMaterial;
            HeaderBackground = material.Color;
            _hexInput.text = ToString(material);
            _hexInput.textComponent.color =
                ColorHelper.GetContrastForegroundColor(material.Color, 0.3f);
        }
    }
}
