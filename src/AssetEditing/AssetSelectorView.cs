/*
 * Runs a Unity model editor screen that lists the .obj assets of the most recently used pack as
 * thumbnail items, opens one on a grid, and edits its palette metadata. Initialize must run first:
 * it builds the grid, the model object, the control panel and two materials, then returns the
 * loading coroutine that fills the list. SelectAsset and OnPaletteEditorWindowClose are a pair:
 * the first shows the model and opens either a palette editor or a generate-palette window, and
 * that window's Closed event runs the second, which tears everything down. SafeAction uses the
 * save button's interactable state as the unsaved-changes flag before any navigation.
 * _paletteMaterial is shared by the displayed model and by thumbnail rendering.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using QuateRel.AssetLoading;
using QuateRel.AssetLoading.Handlers;
using QuateRel.AssetLoading.Surrogates;
using QuateRel.AssetManagement;
using QuateRel.AssetManagement.UI;
using QuateRel.Game.UI;
using QuateRel.Serialization;
using QuateRel.UI;
using QuateRel.UI.Controls;
using QuateRel.UI.Windows;

namespace QuateRel.AssetEditing
{
    /// <summary>
    /// MonoBehaviour that owns the asset list, the single displayed model and the editing windows
    /// opened around it; Window must be assigned before Initialize, because Resize uses it.
    /// </summary>
    public class AssetSelectorView : MonoBehaviour
    {
        /// <summary>
        /// Scroll list whose content holds one cloned item per model; Resize also sizes its
        /// LayoutElement.
        /// </summary>
        [SerializeField]
        private ScrollRect _assetsList;

        private TextWithIconContainer _chooseAssetButton;

        /// <summary>
        /// Null whenever no asset is open; OnUpdate, OnApplicationFocus and CleanupCurrentAsset
        /// check it before acting.
        /// </summary>
        private Model _currentModel;

        private Toggle _dayToggle;

        /// <summary>
        /// Non-null only while the unsaved-changes dialog is open, since its Closed handler sets it
        /// back to null.
        /// </summary>
        private Dialog _dialog;

        /// <summary>
        /// Set only for models that have a palette, and cleared when the editor window closes.
        /// </summary>
        private PaletteEditor _editor;

        /// <summary>
        /// Models whose items are visible after Filter, kept in the same order as _models;
        /// arrow-key cycling walks this list.
        /// </summary>
        private readonly List<Model> _filteredModels = new List<Model>();

        private GameObject _grid;

        /// <summary>
        /// Base grid scale of 20 by 20 units; each offset toggle adds 1 on its axis.
        /// </summary>
        private readonly Vector2 _gridSize = new Vector2(20f, 20f);

        private EditorControlsPanel _modelControlsWindow;

        private GameObject _modelGameObject;

        /// <summary>
        /// Every loaded model, in asset-name order.
        /// </summary>
        private readonly List<Model> _models = new List<Model>();

        /// <summary>
        /// Last chosen variant key per model, kept across selections so reopening a model restores
        /// its variant.
        /// </summary>
        private readonly Dictionary<Model, string> _modelToCurrentVariant = new Dictionary<Model, string>();

        private Toggle _nightToggle;

        private Material _noPaletteMaterial;

        private PaletteControls _paletteControls;

        private Window _paletteEditorWindow;

        /// <summary>
        /// Shared by the displayed model and by thumbnail rendering, which sets textures on it
        /// temporarily and releases them afterwards.
        /// </summary>
        private Material _paletteMaterial;

        private PaletteToolbar _paletteToolbar;

        /// <summary>
        /// Its interactable state doubles as the unsaved-changes flag read by SafeAction.
        /// </summary>
        private Button _saveButton;

        [SerializeField]
        private AssetSelectorViewItem _template;

        private TrisCountFrame _trisCountFrame;

        private Toggle _unlitToggle;

        public AssetSelectorWindow Window { get; set; }

        /// <summary>
        /// Arrow-key cycling is blocked while the unsaved-changes dialog is open.
        /// </summary>
        private bool IsInteractable => _dialog == null;

        /// <summary>
        /// Shows only the items whose Uri contains the trimmed, lowercased query; for example "
        /// Barrel " becomes "barrel". Items are hidden rather than destroyed, so clearing the
        /// filter brings them back.
        /// </summary>
        public void Filter(string query)
        {
            // Rebuilt from scratch so the filtered list keeps the order of _models.
            _filteredModels.Clear();

            query = query.ToLower().Trim();
            // An empty query matches every model.
            var isEmpty = string.IsNullOrEmpty(query);

            foreach (var model in _models)
            {
                var isFound = isEmpty || model.AssetInfo.Uri.Contains(query.ToLower().Trim());
                model.Item.gameObject.SetActive(isFound);

                if (isFound)
                {
                    _filteredModels.Add(model);
                }
            }
        }

        /// <summary>
        /// Writes a freshly generated palette with no variants as the current model's metadata,
        /// then reopens the same model so the new metadata is read back from disk.
        /// </summary>
        public void GeneratePalette()
        {
            // Held locally because the window's Closed handler, registered in SelectAsset, resets
            // _currentModel to null.
            var model = _currentModel;
            var palette = Palette.Generate(4);

            // WriteMeta reads _currentModel's AssetInfo, so it has to run before the window is
            // closed.
            WriteMeta(palette, null);

            _paletteEditorWindow.Close();
            SelectAsset(model);
        }

        /// <summary>
        /// Creation order matters: the controls window's toggle callbacks and SetGridSize use
        /// _grid, and thumbnails need the materials. The caller must run the returned enumerator to
        /// fill the list.
        /// </summary>
        public IEnumerator Initialize(IProgressReporter progressReporter)
        {
            CreateGrid();
            CreateGameObject();
            CreateModelControlsWindow();
            CreateMaterials();

            // Keeps the list fitted to the screen when the screen size changes, not only at start.
            UIManager.Current.ScreenSizeChanged.AddListener(Resize);
            Resize();

            return LoadAssets(progressReporter);
        }

        /// <summary>
        /// Called from outside each frame; the left and right arrow keys open the previous or next
        /// filtered model. The early returns mean only one step is taken even if both keys are
        /// pressed in the same frame.
        /// </summary>
        public void OnUpdate()
        {
            if (_currentModel != null && IsInteractable)
            {
                if (LazyManager<InputManager>.Current.GetKeyDown(new Hotkey(KeyCode.LeftArrow)))
                {
                    CycleModel(-1);

                    return;
                }

                if (LazyManager<InputManager>.Current.GetKeyDown(new Hotkey(KeyCode.RightArrow)))
                {
                    CycleModel(1);

                    return;
                }
            }
        }

        public void ReloadAssets()
        {
            // A full reload is done by reloading the scene, which rebuilds every list and window.
            SceneManager.LoadScene(Helper.GetSceneIndex("ModelEditorScene"));
        }

        /// <summary>
        /// Recursively copies nested VariantInfo entries into a PaletteVariant tree and links each
        /// child to its parent. For example, "winter" holding "snow" becomes a PaletteVariant
        /// "winter" with a child "snow" whose Parent is "winter".
        /// </summary>
        private static void AddSubVariants(KeyValuePair<string, ObjMetaAssetSurrogate.VariantInfo> variantInfo,
            PaletteVariant variant)
        {
            var subVariants = variantInfo.Value.Variants;
            if (subVariants == null)
            {
                return;
            }

            foreach (var subVariant in subVariants)
            {
                var subPaletteVariant = new PaletteVariant
                {
                    Key = subVariant.Key,
                    Parent = variant
                };

                variant.Variants.Add(subPaletteVariant);

                // At this level the materials dictionary may be null and is then skipped.
                var materials = subVariant.Value.Materials;
                if (materials != null)
                {
                    foreach (var material in materials)
                    {
                        subPaletteVariant.Materials.Add(material.Key, material.Value);
                    }
                }

                AddSubVariants(subVariant, subPaletteVariant);
            }
        }

        /// <summary>
        /// Loads the optional metadata together with the mesh from DirectoryPath/Name.obj; for Name
        /// "barrel", that is "barrel.obj". Without metadata, Materials stays null and HasPalette is
        /// false.
        /// </summary>
        private static ModelMeta GetModelMeta(AssetInfo assetInfo, bool loadVariants = true)
        {
            var meta = AssetHandler.TryLoadMeta<ObjMetaAssetSurrogate>(assetInfo);
            var mesh = ObjAssetHandler.LoadMeshAtPath(
                Path.Combine(assetInfo.DirectoryPath, assetInfo.Name + ".obj")
            );

            mesh.name = assetInfo.Name;

            if (meta != null)
            {
                return new ModelMeta
                {
                    Mesh = mesh,
                    Materials = meta.Materials,
                    Variants = loadVariants ? GetVariants(meta.Variants) : null
                };
            }

            return new ModelMeta
            {
                Mesh = mesh
            };
        }

        /// <summary>
        /// The reverse of GetVariants: it turns a PaletteVariant tree into nested dictionaries. An
        /// empty child list becomes null, so no empty sub-variant entry is written. Two variants
        /// with the same key make Dictionary.Add throw.
        /// </summary>
        private static Dictionary<string, ObjMetaAssetSurrogate.VariantInfo> GetVariantInfoFromVariants(IEnumerable<PaletteVariant> variants)
        {
            var result = new Dictionary<string, ObjMetaAssetSurrogate.VariantInfo>();

            foreach (var variant in variants)
            {
                result.Add(
                    variant.Key,
                    new ObjMetaAssetSurrogate.VariantInfo
                    {
                        Materials = variant.Materials,
                        Variants = (variant.Variants.Count > 0) ? GetVariantInfoFromVariants(variant.Variants) : null
                    }
                );
            }

            return result;
        }

        /// <summary>
        /// A null input gives an empty list, so SelectAsset can iterate Variants without a null
        /// check.
        /// </summary>
        private static List<PaletteVariant> GetVariants(Dictionary<string, ObjMetaAssetSurrogate.VariantInfo> variants)
        {
            var result = new List<PaletteVariant>();

            if (variants != null)
            {
                foreach (var variant in variants)
                {
                    var paletteVariant = new PaletteVariant { Key = variant.Key };

                    foreach (var material in variant.Value.Materials)
                    {
                        paletteVariant.Materials.Add(material.Key, material.Value);
                    }

                    AddSubVariants(variant, paletteVariant);

                    result.Add(paletteVariant);
                }
            }

            return result;
        }

        /// <summary>
        /// Adds three toggles in one toggle group, so only one is on at a time. Each on-handler
        /// sets the lighting mode, stores it in settings for the next selection and sets the grid
        /// tint alpha: 0.4 for day and unlit, 0.1 for night. A handler does nothing when no
        /// lighting manager exists.
        /// </summary>
        private void AddLightingToggles()
        {
            var lightingToggleGroup = _modelControlsWindow.AddToggleGroup(EditorControlsPanel.Alignment.Right);

            var dayToggle = _modelControlsWindow.AddToggle(lightingToggleGroup, "\uE90B", null, isOn =>
            {
                if (isOn && LegacyLightingManager.Current != null)
                {
                    LegacyLightingManager.Current.Mode = LegacyLightingMode.Day;
                    Manager<Settings>.Current.AssetEditorLightingMode.Value = LegacyLightingMode.Day;

                    _grid.GetComponent<MeshRenderer>().sharedMaterial.SetColor(
                        "_TintColor",
                        Color.white.WithAlpha(0.4f)
                    );
                }
            });

            dayToggle.group = lightingToggleGroup;
            dayToggle.gameObject.AddComponent<TooltipTarget>().Text = "Day";
            // Day is the starting state of the group.
            dayToggle.isOn = true;
            _dayToggle = dayToggle;

            var nightToggle = _modelControlsWindow.AddToggle(lightingToggleGroup, "\uE90A", null, isOn =>
            {
                if (isOn && LegacyLightingManager.Current != null)
                {
                    LegacyLightingManager.Current.Mode = LegacyLightingMode.Night;
                    Manager<Settings>.Current.AssetEditorLightingMode.Value = LegacyLightingMode.Night;

                    _grid.GetComponent<MeshRenderer>().sharedMaterial.SetColor(
                        "_TintColor", Color.white.WithAlpha(0.1f)
                    );
                }
            });

            nightToggle.group = lightingToggleGroup;
            nightToggle.gameObject.AddComponent<TooltipTarget>().Text = "Night";
            _nightToggle = nightToggle;

            var unlitToggle = _modelControlsWindow.AddToggleAndFinalize(
                    lightingToggleGroup,
                    "\uE90D",
                    null,
                    isOn =>
                {
                    if (isOn && LegacyLightingManager.Current != null)
                    {
                        LegacyLightingManager.Current.Mode = LegacyLightingMode.Unlit;
                        Manager<Settings>.Current.AssetEditorLightingMode.Value = LegacyLightingMode.Unlit;

                        _grid.GetComponent<MeshRenderer>().sharedMaterial.SetColor(
                            "_TintColor",
                            Color.white.WithAlpha(0.4f)
                        );
                    }
                }
            );

            unlitToggle.group = lightingToggleGroup;
            unlitToggle.gameObject.AddComponent<TooltipTarget>().Text = "Unlit";
            _unlitToggle = unlitToggle;
        }

        /// <summary>
        /// Closing the editor window brings back the asset list through its Closed handler, after
        /// the unsaved-changes check.
        /// </summary>
        private void ChooseAsset()
        {
            SafeAction(() => { _paletteEditorWindow.Close(); });
        }

        /// <summary>
        /// Releases the palette textures and destroys the mesh, which was loaded for this selection
        /// only; it does nothing when no asset is open.
        /// </summary>
        private void CleanupCurrentAsset()
        {
            if (_currentModel == null)
            {
                return;
            }

            PaletteTextureHelper.ReleaseTextures(_paletteMaterial);
            // Each selection loads its own mesh, so it is destroyed here rather than left behind.
            Destroy(_modelGameObject.GetComponent<MeshFilter>().sharedMesh);
            _currentModel = null;
        }

        /// <summary>
        /// Builds the single reusable object that displays whichever model is selected; its shadows
        /// are off and its layer is set to 28.
        /// </summary>
        private void CreateGameObject()
        {
            _modelGameObject = new GameObject("Asset");

            var meshRenderer = _modelGameObject.AddComponent<MeshRenderer>();
            meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            _modelGameObject.layer = 28;

            _modelGameObject.AddComponent<MeshFilter>();
            _modelGameObject.AddComponent<MeshCollider>();
        }

        /// <summary>
        /// Creates a quad and rotates it 90 degrees about the left axis so that it lies flat under
        /// the model.
        /// </summary>
        private void CreateGrid()
        {
            _grid = GameObject.CreatePrimitive(PrimitiveType.Quad);
            _grid.name = "Grid";
            // A material copy, so tint and texture-scale changes do not touch the source material.
            _grid.GetComponent<MeshRenderer>().sharedMaterial = new Material(R.Materials.GridMaterial);
            _grid.transform.Rotate(Vector3.left, 90);
        }

        private void CreateMaterials()
        {
            _paletteMaterial = new Material(R.Materials.CombinedPaletteMaterial);
            _noPaletteMaterial = new Material(R.Materials.NoPaletteMaterial);
        }

        /// <summary>
        /// Builds the top control bar. The left group is always visible, while the center and right
        /// groups are scaled to zero until a model is shown.
        /// </summary>
        private void CreateModelControlsWindow()
        {
            _modelControlsWindow = UIManager.Current.CreateFrame<EditorControlsPanel>();
            _modelControlsWindow.Show();

            _modelControlsWindow.AddButton(
                EditorControlsPanel.Alignment.Left,
                "\uE901",
                "main menu",
                GoToMainMenu
            );

            _modelControlsWindow.AddButton(
                EditorControlsPanel.Alignment.Left,
                null,
                "switch pack",
                SwitchPack
            );

            // Offered only when GameScene is in the build; GetSceneIndex returns -1 otherwise.
            if (Helper.GetSceneIndex("GameScene") != -1)
            {
                _modelControlsWindow.AddButton(
                    EditorControlsPanel.Alignment.Left,
                    null,
                    "load game",
                    LoadGame
                );
            }

            _chooseAssetButton = _modelControlsWindow
                .AddButton(
                    EditorControlsPanel.Alignment.Center,
                    "\uE910",
                    null,
                    ChooseAsset
                )
                .GetComponent<TextWithIconContainer>();

            _chooseAssetButton.gameObject.AddComponent<TooltipTarget>().Text = "Choose another asset to work with.";

            _saveButton = _modelControlsWindow.AddButton(EditorControlsPanel.Alignment.Center, null, null, Save);

            SetSaveButtonState(saved: true);
            AddLightingToggles();

            var gridOffsetToggleGroup =
                _modelControlsWindow.AddToggleGroup(EditorControlsPanel.Alignment.Right);

            // With X on, the width becomes 21 while the current Z scale is kept; the odd tile
            // count shifts the grid lines by half a unit.
            _modelControlsWindow.AddToggle(gridOffsetToggleGroup, null, "X", offsetX =>
                SetGridSize(new Vector2(_gridSize.x + (offsetX ? 1 : 0), _grid.transform.localScale.y))
            )
            .gameObject.AddComponent<TooltipTarget>().Set(null, "Offset X",
                "Offset grid on half unit by X axis.\nThis has no effect on appearance in game."
            );

            _modelControlsWindow.AddToggleAndFinalize(gridOffsetToggleGroup, null, "Z", offsetZ =>
                SetGridSize(new Vector2(_grid.transform.localScale.x, _gridSize.y + (offsetZ ? 1 : 0)))
            )
            .gameObject.AddComponent<TooltipTarget>().Set(null, "Offset Z",
                "Offset grid on half unit by Z axis.\nThis has no effect on appearance in game."
            );

            _modelControlsWindow.AddButton(
                EditorControlsPanel.Alignment.Right,
                "\uE908",
                "rotate",
                () => { _modelGameObject.transform.Rotate(Vector3.up, 90f); }
            );

            // Hidden by scaling to zero; ShowModelControls scales them back to one.
            _modelControlsWindow.CenterGroup.transform.localScale = Vector3.zero;
            _modelControlsWindow.RightGroup.transform.localScale = Vector3.zero;

            _trisCountFrame = UIManager.Current.CreateFrame<TrisCountFrame>(Anchoring.BottomLeft);
            _trisCountFrame.Show();
        }

        /// <summary>
        /// Moves by offset within the filtered list after the unsaved-changes check. If the current
        /// model has been filtered out, IndexOf gives -1 and the offset is applied from there.
        /// </summary>
        private void CycleModel(int offset)
        {
            SafeAction(() =>
            {
                var index = _filteredModels.IndexOf(_currentModel);

                _paletteEditorWindow.Close();
                SelectAsset(_filteredModels.CycleGet(index + offset));
            });
        }

        private void GoToMainMenu()
        {
            SafeAction(() => { SceneManager.LoadScene(0); });
        }

        /// <summary>
        /// Finds the .obj assets of the most recent pack, disabled packs included, sorts them by
        /// name and hands them to SpreadByTime with a per-asset step. A failure on one asset is
        /// wrapped in an exception naming its Uri.
        /// </summary>
        private IEnumerator LoadAssets(IProgressReporter progressReporter)
        {
            var content = _assetsList.content;
            // The first entry is the most recent pack, so this list must not be empty here.
            var lastPackId = Manager<Settings>.Current.AssetEditorRecentPacks.Value[0];

            var assets = AssetLibraryHelper.Find("*.obj", LazyManager<PackManager>.Current.GetPacks(PacksQuery.IncludeDisabled).Where(x => x.Id == lastPackId))
                .OrderBy(x => x.Name)
                .ToList();

            yield return assets.SpreadByTime(progressReporter, asset =>
            {
                var model = new Model
                {
                    AssetInfo = asset
                };

                progressReporter.ReportOperationStarted(asset.Uri);
                _models.Add(model);
                _filteredModels.Add(model);

                // Each list item is a clone of the template placed under the list content.
                var item = AssetSelectorViewItem.Instantiate(_template, content, false);
                var transform = item.transform;

                item.SetActive(true);
                model.Item = transform;
                // Clicking the item opens this model.
                item.Initialize(model.AssetInfo, () => { SelectAsset(model); });

                var meta = GetModelMeta(model.AssetInfo, loadVariants: false);
                var mesh = meta.Mesh;

                // Builds temporary palette textures on the shared material just long enough to
                // render the thumbnail, then releases them, so the material is left without them.
                if (meta.HasPalette)
                {
                    var palette = new Palette(meta.Materials);
                    var (texture, lerpTexture) = PaletteTextureHelper.CreateTextures(palette.Resolution);
                    palette.WriteTextures(texture, lerpTexture);

                    PaletteTextureHelper.SetTextures(_paletteMaterial, texture, lerpTexture);
                    // Lighting is not forced here; the thumbnail renders under the current mode.
                    UpdateIcon(transform, mesh, hasPalette: true, enforceLightingMode: false);
                    PaletteTextureHelper.ReleaseTextures(_paletteMaterial);
                }
                else
                {
                    UpdateIcon(transform, mesh, hasPalette: false, enforceLightingMode: false);
                }
            }, (asset, exception) => new Exception("Can't load asset " + asset.Uri, exception));
        }

        /// <summary>
        /// Opens a context menu at the mouse position listing saved games, each with a display name
        /// that falls back to "Autosave" and its date in general format. Choosing one loads it
        /// after the unsaved-changes check.
        /// </summary>
        private void LoadGame()
        {
            var contextMenu = UIManager.Current.CreateFrame<QuateRel.UI.ContextMenu>(Input.mousePosition, new Vector2(0f, 1f));
            var metadatas = SaveManager.GetAllMetadata<SaveMetadata>();

            if (metadatas.Count > 0)
            {
                foreach (var metadata in metadatas)
                {
                    contextMenu.AddItem(
                        string.Format(
                            "{0}\n<color=#00000088>{1:g}</color>",
                            metadata.GetDisplayName("Autosave"), metadata.Date
                        ),
                        () => SafeAction(() => LoadGameHelper.TryLoad(metadata.GetFullMetadata()))
                    );
                }
            }
            else
            {
                contextMenu.AddItem("<color=#00000088>No saved games</color>", null);
            }

            contextMenu.Show();
        }

        /// <summary>
        /// When the application regains focus, the open model is reloaded from disk so that edits
        /// made outside the editor show up.
        /// </summary>
        private void OnApplicationFocus(bool focus)
        {
            if (focus && _currentModel != null)
            {
                ReloadMesh();
            }
        }

        /// <summary>
        /// Undoes SelectAsset: it frees the asset, shows the list again, hides the grid, the model
        /// and the center and right controls, and closes the toolbar and controls. Lighting is
        /// reset to Day without writing settings, so the next selection restores the saved mode.
        /// </summary>
        private void OnPaletteEditorWindowClose()
        {
            _editor = null;
            CleanupCurrentAsset();

            Window.Show();

            _grid.SetActive(false);

            LegacyLightingManager.Current.Mode = LegacyLightingMode.Day;
            _grid.GetComponent<MeshRenderer>().sharedMaterial.SetColor(
                "_TintColor",
                Color.white.WithAlpha(0.4f)
            );

            _modelGameObject.gameObject.SetActive(false);
            _modelControlsWindow.CenterGroup.transform.localScale = Vector3.zero;
            _modelControlsWindow.RightGroup.transform.localScale = Vector3.zero;
            _trisCountFrame.SetTrisCountText("");
            SetSaveButtonState(saved: true);

            _paletteEditorWindow = null;
            _paletteToolbar?.Close();
            _paletteToolbar = null;
            _paletteControls?.Close();
            _paletteControls = null;
        }

        /// <summary>
        /// Rereads mesh and metadata from disk for the open model and swaps in the new mesh. When
        /// an editor exists, the palette is written into the textures already on the material and
        /// the editor is updated. The camera distance only grows: at distance 10 with a bounds
        /// magnitude of 4, it stays at 10.
        /// </summary>
        private void ReloadMesh()
        {
            var meta = GetModelMeta(_currentModel.AssetInfo);
            var mesh = meta.Mesh;

            // The old mesh is destroyed before it is replaced so it does not stay alive.
            Destroy(_modelGameObject.GetComponent<MeshFilter>().sharedMesh);
            _modelGameObject.GetComponent<MeshFilter>().sharedMesh = _modelGameObject.GetComponent<MeshCollider>().sharedMesh = mesh;

            // In the generate-palette case _editor is null, so only the thumbnail is refreshed.
            if (meta.HasPalette && _editor != null)
            {
                _editor.SetUVs(mesh.uv);

                var palette = new Palette(meta.Materials);
                var (texture, lerpTexture) = PaletteTextureHelper.GetTextures(_paletteMaterial);
                palette.WriteTextures(texture, lerpTexture);

                UpdateIcon(_currentModel.Item, mesh, true);

                _editor.ApplyTextures();
            }
            else
            {
                UpdateIcon(_currentModel.Item, mesh, false);
            }

            // The triangles array holds three indices per triangle, so 300 indices show as 100
            // tris.
            _trisCountFrame.SetTrisCountText((mesh.triangles.Length / 3) + " tris");

            var cameraView = LegacyGameCameraView.Current;
            cameraView.Target = mesh.bounds.center;
            cameraView.Distance = Mathf.Max(cameraView.Distance, mesh.bounds.max.magnitude);
            cameraView.Lock();
        }

        private void Resize()
        {
            // Fits the grid columns into the screen width minus a 100-pixel margin and returns the
            // width used.
            _assetsList.content.GetComponent<GridLayoutGroup>().FitToWidth(Screen.width - 100, out var width);

            var layoutElement = _assetsList.GetComponent<LayoutElement>();
            layoutElement.preferredWidth = width;
            layoutElement.preferredHeight = UIManager.Current.GetAvailableScreenHeight(250);

            Window.RectTransform.anchoredPosition = Vector2.zero;
        }

        /// <param name="action">Action to invoke if editor has no unsaved changes.</param>
        private void SafeAction(Action action)
        {
            if (_saveButton.interactable)
            {
                _dialog = UIManager.Current.CreateFrame<Dialog>();
                // Clearing the field makes IsInteractable true again, which re-enables arrow-key
                // cycling.
                _dialog.Closed += () => _dialog = null;
                _dialog.Text = "Oh no, you have unsaved changes!";
                _dialog.AddPositiveButton("Save", () =>
                {
                    Save();
                    action();
                });

                _dialog.AddNegativeButton("Discard", action).gameObject.AddComponent<TooltipTarget>().Text =
                    "All palette changes made for\nthis model will be lost";

                _dialog.AddButton("Cancel");
                _dialog.Show();
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Marks the state as saved, writes the editor's base palette and variants as metadata, and
        /// refreshes the thumbnail. It relies on _editor, which exists only for models with a
        /// palette.
        /// </summary>
        private void Save()
        {
            SetSaveButtonState(saved: true);
            WriteMeta(_editor.BasePalette, _editor.Variants);
            UpdateIcon(_currentModel.Item,
                _modelGameObject.GetComponent<MeshFilter>().sharedMesh, hasPalette: true
            );
        }

        /// <summary>
        /// Frees the previous asset, loads the chosen one onto the shared object, frames it with
        /// the camera and hides the list. With a palette it opens the editor, toolbar and controls.
        /// Without one it opens a window that can generate a palette or reload the mesh.
        /// </summary>
        private void SelectAsset(Model model)
        {
            CleanupCurrentAsset();

            _currentModel = model;

            var meshFilter = _modelGameObject.GetComponent<MeshFilter>();
            var meshRenderer = _modelGameObject.GetComponent<MeshRenderer>();
            var meshCollider = _modelGameObject.GetComponent<MeshCollider>();

            var meta = GetModelMeta(model.AssetInfo);
            var mesh = meta.Mesh;

            // Models without a palette are drawn with the plain material.
            var material = meta.HasPalette ? _paletteMaterial : _noPaletteMaterial;

            meshFilter.sharedMesh = meshCollider.sharedMesh = mesh;
            meshRenderer.sharedMaterial = material;

            // Clears any rotation from the rotate button and resets the grid to its base size.
            _modelGameObject.transform.eulerAngles = Vector3.zero;
            SetGridSize(_gridSize);

            ShowModelControls(mesh.triangles.Length);

            if (!meta.HasPalette)
            {
                _saveButton.gameObject.SetActive(false);
                // The collider is turned off while there is no palette to edit.
                meshCollider.enabled = false;

                var generateWindow = UIManager.Current.CreateFrame<GeneratePaletteWindow>(Anchoring.BottomRight, new Vector2(20f, 20f));
                generateWindow.SetNoPalette(GeneratePalette, ReloadMesh);
                generateWindow.Closed += OnPaletteEditorWindowClose;
                generateWindow.Show();
                _paletteEditorWindow = generateWindow;
            }
            else
            {
                var materials = meta.Materials;

                _saveButton.gameObject.SetActive(true);
                // A newly opened model starts with no unsaved changes.
                _saveButton.interactable = false;
                meshCollider.enabled = true;

                var palette = new Palette(materials);

                var (texture, lerpTexture) = PaletteTextureHelper.CreateTextures(palette.Resolution);
                palette.WriteTextures(texture, lerpTexture);

                PaletteTextureHelper.SetTextures(_paletteMaterial, texture, lerpTexture);

                // The editor writes into the same textures that are set on the material, so its
                // edits show on the model.
                _editor = new PaletteEditor(materials, mesh.uv, texture, lerpTexture);

                foreach (var variant in meta.Variants)
                {
                    _editor.Variants.Add(variant);
                }

                // Any palette edit marks the model as unsaved, which makes SafeAction ask before
                // navigating.
                _editor.PaletteChanged += () => { SetSaveButtonState(saved: false); };
                _editor.CurrentVariantChanged += () =>
                {
                    _modelToCurrentVariant[_currentModel] = _editor.Variant?.Key;
                };

                var paletteEditor = UIManager.Current
                    .CreateFrame<PaletteEditorWindow>(Anchoring.BottomRight, new Vector2(20f, 20f));

                paletteEditor.Closed += OnPaletteEditorWindowClose;
                paletteEditor.Show();
                paletteEditor.Setup(_editor, ReloadMesh);

                _paletteEditorWindow = paletteEditor;

                _paletteToolbar = UIManager.Current.CreateFrame<PaletteToolbar>(Anchoring.BottomCenter, new Vector2(0f, 10f));
                _paletteToolbar.Initialize(_editor);
                _paletteToolbar.Show();

                _paletteControls = UIManager.Current.CreateFrame<PaletteControls>(Anchoring.BottomLeft, new Vector2(20f, 20f));
                _paletteControls.Initialize(_editor);
                _paletteControls.Show();

                // Restores the variant last chosen for this model, but only if a variant with that
                // key still exists.
                if (_modelToCurrentVariant.TryGetValue(_currentModel, out var currentVariantKey) && currentVariantKey != null)
                {
                    var currentVariant = _editor.FindVariant(currentVariantKey);
                    if (currentVariant != null)
                    {
                        _editor.Variant = currentVariant;
                    }
                }
            }

            // Rebuilds the thumbnail from the freshly loaded mesh and palette.
            UpdateIcon(model.Item, mesh, meta.HasPalette);

            var cameraView = LegacyGameCameraView.Current;

            cameraView.SetTargetImmediately(mesh.bounds.center);
            // Five times the distance to the far bounds corner; a corner at (1, 2, 2) has
            // magnitude 3, which gives a distance of 15.
            cameraView.SetDistanceImmediately(mesh.bounds.max.magnitude * 5f);
            cameraView.SetRotationImmediately(new Vector3(30f, 220f, 0f));
            cameraView.Lock();

            // The asset list is hidden while a model is open and shown again in
            // OnPaletteEditorWindowClose.
            Window.Hide();
            _grid.SetActive(true);
            _modelGameObject.SetActive(true);
        }

        /// <summary>
        /// Scales the quad and its texture tiling by the same amounts, so a 20 by 20 grid shows 20
        /// tiles on each axis.
        /// </summary>
        private void SetGridSize(Vector2 size)
        {
            var material = _grid.GetComponent<MeshRenderer>().sharedMaterial;
            _grid.transform.localScale = new Vector3(size.x, size.y, 1);
            material.SetTextureScale("_MainTex", size);
        }

        private void SetSaveButtonState(bool saved)
        {
            _saveButton.interactable = !saved;
            _saveButton.GetComponent<TextWithIconContainer>().Set(
                FontIcon.Ketizoloto(I.IcApply1),
                saved ? "saved" : "save"
            );
        }

        /// <summary>
        /// Receives the triangle index count, not the triangle count, which is why it is divided by
        /// 3.
        /// </summary>
        private void ShowModelControls(int trisCount)
        {
            _chooseAssetButton.Text = _currentModel.AssetInfo.PackName + "/" + _currentModel.AssetInfo.Name;
            _trisCountFrame.SetTrisCountText((trisCount / 3) + " tris");

            _modelControlsWindow.CenterGroup.gameObject.transform.localScale = Vector3.one;
            _modelControlsWindow.RightGroup.gameObject.transform.localScale = Vector3.one;

            var lastLightingMode = Manager<Settings>.Current.AssetEditorLightingMode.Value;
            // The group is reset to Day first, then switched to the stored mode when that mode is
            // Night or Unlit.
            _dayToggle.isOn = true;

            switch (lastLightingMode)
            {
                case LegacyLightingMode.Day:
                    break;

                case LegacyLightingMode.Night:
                    _nightToggle.isOn = true;
                    break;

                case LegacyLightingMode.Unlit:
                    _unlitToggle.isOn = true;
                    break;
            }
        }

        /// <summary>
        /// Opens the pack picker after the unsaved-changes check.
        /// </summary>
        private void SwitchPack()
        {
            SafeAction(() => UIManager.Current
                .CreateFrame<AssetEditorPackPickerWindow>(Anchoring.Center)
                .Show()
            );
        }

        /// <summary>
        /// Renders a new thumbnail into the item's "Thumb" image. By default it forces Day lighting
        /// for the render and then restores the previous mode. The old sprite is destroyed so that
        /// replaced thumbnails do not pile up.
        /// </summary>
        private void UpdateIcon(Transform item, Mesh mesh, bool hasPalette, bool enforceLightingMode = true)
        {
            var image = item.GetChild(0).Find("Thumb").GetComponent<Image>();
            var previousSprite = image.sprite;

            LegacyLightingMode? previousMode = default;

            if (enforceLightingMode)
            {
                previousMode = LegacyLightingManager.Current.Mode;
                LegacyLightingManager.Current.Mode = LegacyLightingMode.Day;
            }

            image.sprite = LazyManager<IconRenderer>.Current.GetMeshIcon(
                mesh,
                hasPalette ? _paletteMaterial : _noPaletteMaterial
            );

            if (previousMode.HasValue)
            {
                LegacyLightingManager.Current.Mode = previousMode.Value;
            }

            if (previousSprite != null)
            {
                Destroy(previousSprite);
            }
        }

        /// <summary>
        /// Builds metadata from the palette's materials; variants are written only when the list is
        /// non-null and non-empty, so GeneratePalette's null leaves them out.
        /// </summary>
        private void WriteMeta(Palette palette, List<PaletteVariant> variants)
        {
            var meta = new ObjMetaAssetSurrogate {Materials = palette.Materials };

            if ((variants != null) && (variants.Count() > 0))
            {
                meta.Variants = GetVariantInfoFromVariants(variants);
            }

            AssetHandler.SaveMeta(
                meta,
                _currentModel.AssetInfo
            );
        }

        /// <summary>
        /// Pairs an asset with its item in the list.
        /// </summary>
        private class Model
        {
            public AssetInfo AssetInfo { get; set; }

            public Transform Item { get; set; }
        }

        /// <summary>
        /// Loaded data for one asset; a model counts as having a palette exactly when its metadata
        /// supplied materials.
        /// </summary>
        private class ModelMeta
        {
            public bool HasPalette => Materials != null;

            public PaletteMaterial[] Materials { get; set; }

            public Mesh Mesh { get; set; }

            public List<PaletteVariant> Variants { get; set; }
        }
    }
}
