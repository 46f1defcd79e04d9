/*
 * Renders icons of buildings, building recipes, rail signals, meshes, items and vehicle units. It
 * uses two paths. The sprite collections render at once through one hidden orthographic camera
 * (RenderInternal), read the pixels into a shared atlas and cache one Sprite per key. The raw
 * collections reserve a rectangle in their own ShelfAtlas, return it at once and queue a
 * command-buffer render, which OnLateUpdate works through at up to RenderMaxPerFrame per frame. A
 * company colour change marks cached keys dirty so that the next Get draws them again.
 * OnInitialize must run before any sprite icon is requested, because it creates the camera and
 * those collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using static UnityEngine.Object;
using UnityEngine.Rendering;
using QuateRel.AssetEditing;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Rendering;
using QuateRel.SceneControl;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;
using QuateRel.Xmas;
using Object = UnityEngine.Object;

namespace QuateRel {
    /// <summary>
    /// Lazily created singleton that owns the icon camera, the atlases and the queue of deferred
    /// raw renders.
    /// </summary>
    public class IconRenderer : LazyManager<IconRenderer> {
        /// <summary>
        /// Edge length in pixels of every square icon rendered by the sprite collections.
        /// </summary>
        private const int LargeIconSize = 360;
        /// <summary>
        /// Base pixel height of raw building recipe icons; Prepare adds 2, giving 162 px.
        /// </summary>
        private const int LargeRawIconSize = 160;
        /// <summary>
        /// Cap on queued raw renders run per LateUpdate, so a burst of requests is spread over
        /// frames.
        /// </summary>
        private const int RenderMaxPerFrame = 10;

        private BuildingIconCollection _buildingIcons;
        private BuildingRecipeIconCollection _buildingRecipeIcons;
        private Camera _camera;
        private Texture2D _previewBackground;
        private RailSignalIconCollection _railSignalIcons;

        /// <summary>
        /// One atlas passed to all three sprite collections in OnInitialize, so building, recipe
        /// and signal sprites share its texture.
        /// </summary>
        private readonly IconRendererAtlas _buildingIconsAtlas = new IconRendererAtlas(2048, 4);
        /// <summary>
        /// Atlases reported through MarkDirty; because the list is unique, an atlas marked several
        /// times in a frame is invalidated only once.
        /// </summary>
        private readonly UniqueList<IconRendererAtlas> _dirtyAtlases = new UniqueList<IconRendererAtlas>();
        private readonly Color _previewBackgroundColor = Color.white.WithAlpha(0.25f);
        private readonly int _previewDownscale = 8;
        private readonly int _previewMargin = 5;
        /// <summary>
        /// Deferred raw renders, filled by RawIconCollection.Get through Enqueue and drained in
        /// RenderQueue.
        /// </summary>
        private readonly Queue<Action> _queue = new Queue<Action>();
        private readonly RawBuildingRecipeIconCollection _rawBuildingRecipeIconCollection = new RawBuildingRecipeIconCollection();
        /// <summary>
        /// Item and mesh icons: 512 px atlas, 20 px base icon height.
        /// </summary>
        private readonly RawMeshIconCollection _rawMeshIconCollection = new RawMeshIconCollection(512, 20);
        /// <summary>
        /// Rail signal icons: 1024 px atlas, 160 px base icon height.
        /// </summary>
        private readonly RawMeshIconCollection _rawRawSignalIconCollection = new RawMeshIconCollection(1024, 160);
        private readonly RawVehicleUnitIconCollection _rawVehicleUnitIcons = new RawVehicleUnitIconCollection();
        /// <summary>
        /// Textures shown in the debug preview grid; the first one sets the cell size for all of
        /// them.
        /// </summary>
        private readonly UniqueList<Texture2D> _textures = new UniqueList<Texture2D>();

        /// <summary>
        /// Coroutine that requests a raw icon for every asset, waits for the queued renders and
        /// then writes each raw atlas to PNG. Requesting an icon only reserves its rectangle and
        /// queues the render, so the files must not be written before the queue is empty.
        /// </summary>
        public IEnumerator Dump() {
            // Vehicle keys built here leave Flipped false, so only unflipped icons are dumped.
            foreach (VehicleUnit vehicleUnit in Manager<AssetLibrary>.Current.GetAll<VehicleUnit>()) {
                LazyManager<IconRenderer>.Current.GetRawVehicleUnitIcon(new VehicleUnitIconKey {
                    AssetId = vehicleUnit.SharedData.AssetId,
                    Livery = vehicleUnit.LiveryName
                });
            }

            foreach (Item item in Manager<AssetLibrary>.Current.GetAll<Item>()) {
                LazyManager<IconRenderer>.Current.GetRawItemIcon(item);
            }

            var recipes = LazyManager<BuildingRecipeManager>.Current.GetAll();
            for (int i = 0; i < recipes.Count; i++) {
                LazyManager<IconRenderer>.Current.GetRawBuildingRecipeIcon(recipes[i]);
            }

            foreach (RailSignal railSignal in Manager<AssetLibrary>.Current.GetAll<RailSignal>()) {
                LazyManager<IconRenderer>.Current.GetRawRailSignalIcon(railSignal);
            }

            // Yields frame by frame while OnLateUpdate drains up to 10 queued renders each frame;
            // with 35 queued renders this takes 4 frames.
            while (_queue.Count > 0) {
                yield return null;
            }

            // The argument is a file name format, passed straight to each atlas's WritePNG.
            _rawMeshIconCollection.Dump("items_{0}.png");
            _rawVehicleUnitIcons.Dump("vehicles_{0}.png");
            _rawBuildingRecipeIconCollection.Dump("building_recipes_{0}.png");
            _rawRawSignalIconCollection.Dump("signals_{0}.png");
        }

        /// <summary>
        /// The key is an (asset id, livery) tuple; the first request for a key renders
        /// synchronously, and later ones return the cached sprite.
        /// </summary>
        public Sprite GetBuildingIcon(int assetId, string liveryName = "default") {
            return _buildingIcons.Get((assetId, liveryName));
        }

        public Sprite GetBuildingRecipeIcon(BuildingRecipe recipe) {
            return _buildingRecipeIcons.Get(recipe);
        }

        /// <summary>
        /// Renders a one-off 70×70 sprite of a mesh with a given material through a temporary
        /// GameObject. Nothing is cached, so each call allocates a new Texture2D and Sprite.
        /// </summary>
        public Sprite GetMeshIcon(Mesh mesh, Material material) {
            var dummy = new GameObject("RenderMeshDummy", typeof(MeshFilter), typeof(MeshRenderer));
            dummy.GetComponent<MeshFilter>().sharedMesh = mesh;
            dummy.GetComponent<MeshRenderer>().sharedMaterial = material;

            // The camera sits on the diagonal at (7, 7, 7); SetOrthographicSize then aims it at
            // the mesh bounds centre and sizes the view so that the mesh fills 70% of its height.
            _camera.transform.position = new Vector3(7f, 7f, 7f);
            SetOrthographicSize(_camera, mesh, 0.7f);

            // The icon camera culls every layer but one, so the dummy is moved to the preview
            // layer for the render and back to Default afterwards.
            dummy.transform.SetLayerRecursively(Layer.PreviewRenderer);

            Sprite sprite = null;
            // The pixels are read inside the callback because RenderInternal restores the previous
            // active RenderTexture after it returns, and ReadPixels reads from the active one.
            RenderInternal(70, 70, Helper.PredefinedCompanyColors[0], () => sprite = ReadSprite(70, 70));

            dummy.transform.SetLayerRecursively(Layer.Default);
            Object.Destroy(dummy);

            return sprite;
        }

        public Sprite GetRailSignalIcon(int assetId) {
            return _railSignalIcons.Get(assetId);
        }

        public RawSprite GetRawBuildingRecipeIcon(BuildingRecipe recipe) {
            return _rawBuildingRecipeIconCollection.Get(recipe);
        }

        public RawSprite GetRawItemIcon(Item item) {
            return _rawMeshIconCollection.Get(item.Mesh);
        }

        public RawSprite GetRawMeshIcon(Mesh mesh) {
            return _rawMeshIconCollection.Get(mesh);
        }

        public RawSprite GetRawRailSignalIcon(RailSignal railSignal) {
            return _rawRawSignalIconCollection.Get(railSignal.GetComponent<MeshFilter>().sharedMesh);
        }

        public RawSprite GetRawVehicleUnitIcon(VehicleUnitIconKey key) {
            return _rawVehicleUnitIcons.Get(key);
        }

        /// <summary>
        /// Same as the next overload, but with no cap on the width.
        /// </summary>
        public RawSprite GetRawVehicleUnitIcon(VehicleUnitIconKey key, float pixelsPerWorldUnit, out float scale) {
            return GetRawVehicleUnitIcon(key, pixelsPerWorldUnit, float.MaxValue, out scale);
        }

        /// <summary>
        /// Returns the cached raw sprite together with the scale that maps it to the caller's
        /// pixels per world unit, reduced so the drawn width stays within maxWidth.
        /// </summary>
        public RawSprite GetRawVehicleUnitIcon(VehicleUnitIconKey key, float pixelsPerWorldUnit, float maxWidth, out float scale) {
            RawSprite sprite = GetRawVehicleUnitIcon(key);
            // The atlas holds vehicles at 25 px per world unit, so a request for 50 gives a scale
            // of 2.
            scale = pixelsPerWorldUnit / RawVehicleUnitIconCollection.PixelsPerWorldUnit;
            // Width cap: for a sprite 100 px wide and maxWidth 150, the scale becomes min(2, 1.5)
            // = 1.5. Prepare makes every sprite at least 1 px wide, so the division has a non-zero
            // divisor.
            scale = Mathf.Min(scale, maxWidth / sprite.PixelRect.size.x);
            return sprite;
        }

        /// <summary>
        /// Lays out a consist of vehicle units left to right along their z axis. It appends one
        /// VehicleUnitIcon per unit to result, stops once the layout passes maxWidth, and then
        /// reorders result by overhang. result is not cleared: entries are appended, and the code
        /// reads index 0 and reorders the whole list.
        /// </summary>
        public GetVehicleUnitIconsResult GetVehicleUnitIcons([NotNull] List<VehicleUnitIconKey> keys, [NotNull] List<VehicleUnitIcon> result, float pixelsPerWorldUnit, float maxWidth) {
            if (keys == null) {
                throw new ArgumentNullException(nameof(keys));
            }

            if (result == null) {
                throw new ArgumentNullException(nameof(result));
            }

            // An empty key list would leave nothing at result[0], which is read later.
            if (keys.Count == 0) {
                throw new ArgumentException("Value cannot be an empty collection.", nameof(keys));
            }

            // offset is the running length in world units of the units placed so far, including
            // their coupling lengths.
            float offset = 0f;
            bool clipped = false;
            for (int i = 0; i < keys.Count; i++) {
                VehicleUnitIconKey key = keys[i];
                RawSprite sprite = GetRawVehicleUnitIcon(key);
                VehicleUnit vehicleUnit = Manager<AssetLibrary>.Current.Get<VehicleUnit>(key.AssetId);
                // Bounds are mirrored to match the 180° rotation used when a flipped icon is
                // rendered.
                Bounds bounds = FlipBounds(vehicleUnit.SharedData.Bounds, key.Flipped);
                Bounds cumulativeBounds = FlipBounds(vehicleUnit.SharedData.CumulativeBounds, key.Flipped);
                // The first and last units pass true to these calls; every other unit passes
                // false.
                float coupling1Length = vehicleUnit.GetCoupling1Length(i == 0);
                float coupling2Length = vehicleUnit.GetCoupling2Length(i == keys.Count - 1);
                float center = bounds.center.z;
                // Worked example: with offset 0, coupling1 2, coupling2 3 and centre 0.5, the unit
                // is placed at 1.5 and the next unit starts at offset 5. Position is converted
                // from world units to pixels when the icon is stored.
                float position = offset + coupling1Length - center;
                offset += coupling1Length + coupling2Length;

                // Pivot x runs from 0 at the cumulative front (max z) to 1 at the back (min z) and
                // marks this unit's body centre. Pivot y is where ground level (y = 0) lies within
                // the cumulative height.
                var pivot = new Vector2(
                    Mathf.InverseLerp(cumulativeBounds.max.z, cumulativeBounds.min.z, bounds.center.z),
                    Mathf.InverseLerp(cumulativeBounds.min.y, cumulativeBounds.max.y, 0f));

                // ExceedForward and ExceedBackward are how far the cumulative bounds reach past
                // the unit's own body at the front and at the back.
                result.Add(new VehicleUnitIcon {
                    Sprite = sprite,
                    Position = position * pixelsPerWorldUnit,
                    Pivot = pivot,
                    ExceedForward = cumulativeBounds.max.z - bounds.max.z,
                    ExceedBackward = bounds.min.z - cumulativeBounds.min.z
                });

                // The unit that crosses maxWidth has already been added, so the last icon may
                // extend past the limit; Clipped tells the caller so.
                if ((offset - center) * pixelsPerWorldUnit > maxWidth) {
                    clipped = true;
                    break;
                }
            }

            // Read before the reordering below, so it is the first unit in layout order, or an
            // entry the caller had already placed in result.
            VehicleUnitIcon firstIcon = result[0];

            // Insertion-style pass: an icon whose forward overhang is larger than the backward
            // overhang of the icon before it moves earlier, and keeps moving while that still
            // holds. For example, previous.ExceedBackward 0.2 and current.ExceedForward 0.5 cause
            // a swap. Position travels with each icon, so only the list order changes.
            for (int i = 1; i < result.Count; i++) {
                VehicleUnitIcon current = result[i];
                VehicleUnitIcon previous = result[i - 1];
                if (current.ExceedForward > previous.ExceedBackward) {
                    result[i - 1] = current;
                    result[i] = previous;
                    // Carries the moved icon further toward the front, past earlier icons whose
                    // backward overhang is also smaller.
                    for (int j = i - 1; j > 0; j--) {
                        VehicleUnitIcon moving = result[j];
                        VehicleUnitIcon before = result[j - 1];
                        if (!(moving.ExceedForward > before.ExceedBackward)) {
                            break;
                        }

                        result[j - 1] = moving;
                        result[j] = before;
                    }
                }
            }

            // SpriteScale has the same ratio as in GetRawVehicleUnitIcon, but without the maxWidth
            // cap.
            return new GetVehicleUnitIconsResult {
                Clipped = clipped,
                FirstIcon = firstIcon,
                SpriteScale = pixelsPerWorldUnit / RawVehicleUnitIconCollection.PixelsPerWorldUnit
            };
        }

        /// <summary>
        /// Runs once per LateUpdate before the queue, so every atlas marked during the frame is
        /// invalidated once, and the list then starts empty.
        /// </summary>
        public void InvalidateAtlases() {
            for (int i = 0; i < _dirtyAtlases.Count; i++) {
                _dirtyAtlases[i].Invalidate();
            }

            _dirtyAtlases.Clear();
        }

        /// <summary>
        /// With renderImmediately the re-render is queued now through Get; without it, the
        /// re-render waits for the next Get of that mesh.
        /// </summary>
        public void InvalidateMeshIcon(Mesh mesh, bool renderImmediately) {
            _rawMeshIconCollection.Invalidate(mesh, renderImmediately);
        }

        /// <summary>
        /// Collects atlases to invalidate at the next LateUpdate.
        /// </summary>
        public void MarkDirty(IconRendererAtlas atlas) {
            _dirtyAtlases.Add(atlas);
        }

        /// <summary>
        /// Releases the four raw atlases.
        /// </summary>
        protected override void OnDeinitialize() {
            _rawMeshIconCollection.Dispose();
            _rawVehicleUnitIcons.Dispose();
            _rawBuildingRecipeIconCollection.Dispose();
            _rawRawSignalIconCollection.Dispose();
        }

        /// <summary>
        /// Builds the hidden icon camera and the sprite collections; the camera is switched on only
        /// inside RenderInternal.
        /// </summary>
        protected override void OnInitialize() {
            _camera = new GameObject("IconRendererCamera").AddComponent<Camera>();
            // int.MinValue has only bit 31 set, so the camera draws objects on layer 31 alone.
            _camera.cullingMask = int.MinValue;
            // Mid grey with zero alpha, so the background of every icon is transparent.
            _camera.backgroundColor = new Color(0.5f, 0.5f, 0.5f, 0f);
            _camera.clearFlags = CameraClearFlags.SolidColor;
            _camera.orthographic = true;
            // A negative near plane lets the orthographic camera also draw geometry behind its own
            // position, so objects close to the camera are not clipped.
            _camera.nearClipPlane = -10f;
            // Copies colour correction from the main game camera, so icons get the same grading as
            // the scene.
            ColorCorrectionHelper.CopyColorCorrection(CameraController.Current.Camera, _camera);
            _camera.gameObject.SetActive(false);

            // The sprite collections are built after the camera; their Render methods read
            // Current._camera.
            _buildingIcons = new BuildingIconCollection(_buildingIconsAtlas);
            _buildingRecipeIcons = new BuildingRecipeIconCollection(_buildingIconsAtlas);
            _railSignalIcons = new RailSignalIconCollection(_buildingIconsAtlas);
        }

        /// <summary>
        /// Invalidates dirty atlases, then runs at most 10 queued raw renders. The rest only runs
        /// when the debug preview flag is on.
        /// </summary>
        protected override void OnLateUpdate() {
            InvalidateAtlases();
            RenderQueue();

            // The debug preview draws _textures in a grid over the GUI.
            if (!DebugSettings.PreviewIcons) {
                return;
            }

            // The 1×1 background texture is created once and repainted on every draw.
            GUIHelper.Draw(() => {
                if (_previewBackground == null) {
                    _previewBackground = new Texture2D(1, 1);
                }

                _previewBackground.SetPixel(0, 0, _previewBackgroundColor);
                _previewBackground.Apply();

                if (_textures.Count == 0) {
                    return;
                }

                // Cells are 1/8 of the first texture's size; a 360 px texture gives 45 px cells.
                Texture2D first = _textures[0];
                int width = first.width / _previewDownscale;
                int height = first.height / _previewDownscale;
                // With 45 px cells and a 5 px margin, a 1920 px wide screen fits 1920 / 50 = 38
                // columns.
                int columns = Screen.width / (width + _previewMargin);
                for (int i = 0; i < _textures.Count; i++) {
                    // Fills row by row: with 38 columns, index 40 lands in column 2 of row 1.
                    var rect = new Rect(i % columns * (width + _previewMargin), i / columns * (height + _previewMargin), width, height);
                    GUI.DrawTexture(rect, _previewBackground);
                    GUI.DrawTexture(rect, _textures[i]);
                }
            });
        }

        /// <summary>
        /// Sizes an orthographic camera so that a mesh fills the fraction scale of the view height.
        /// With precise it measures all vertices instead of the 8 bounds corners. With centerCamera
        /// it also moves the camera so the top and bottom margins are equal.
        /// </summary>
        private static void SetOrthographicSize(Camera camera, Mesh mesh, float scale, bool precise = false, bool centerCamera = false) {
            Bounds bounds = mesh.bounds;
            // Only the rotation changes here; callers set the camera position beforehand.
            camera.transform.LookAt(bounds.center);

            // Projecting at size 1 gives viewport spans in a known unit. The lazy query below runs
            // twice, for Min and for Max, and both runs happen at size 1.
            camera.orthographicSize = 1f;
            IEnumerable<Vector3> projectedVertices = (precise ? mesh.vertices : bounds.GetVertices())
                .Select(x => camera.WorldToViewportPoint(x));
            // min and max are the lowest and highest projected points as viewport y values.
            float min = projectedVertices.Min(p => p.y);
            float max = projectedVertices.Max(p => p.y);
            // Example: a span of 1.4 with scale 0.7 gives size 2, and at size 2 the same object
            // covers 1.4 / 2 = 0.7 of the view. The 0.001 floor keeps a flat mesh from giving size
            // 0.
            camera.orthographicSize = Mathf.Max(0.001f, (max - min) / scale);

            if (centerCamera) {
                // The difference between the bottom margin (min) and the top margin (1 − max) at
                // size 1, halved and converted to viewport units at the new size.
                float shift = (min - (1f - max)) / 2f * (1f / camera.orthographicSize);
                camera.transform.position = camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f + shift, 0f));
            }
        }

        /// <summary>
        /// Queued actions run from RenderQueue during LateUpdate, at most 10 per frame.
        /// </summary>
        private void Enqueue(Action action) {
            _queue.Enqueue(action);
        }

        /// <summary>
        /// Mirrors bounds for a 180° turn about the y axis. The centre's x and z change sign and
        /// the extents stay the same, so (0.2, 1, 3) becomes (−0.2, 1, −3).
        /// </summary>
        private Bounds FlipBounds(Bounds bounds, bool flipped) {
            if (!flipped) {
                return bounds;
            }

            Vector3 center = bounds.center;
            bounds.center = new Vector3(-center.x, center.y, -center.z);
            return bounds;
        }

        /// <summary>
        /// Creates a sprite with its pivot at the bottom-left corner and 100 pixels per unit, on a
        /// texture read from the active render target.
        /// </summary>
        private Sprite ReadSprite(int width, int height) {
            return Sprite.Create(ReadTexture(width, height), new Rect(0f, 0f, width, height), Vector2.zero, 100f, 0u, SpriteMeshType.FullRect);
        }

        /// <summary>
        /// Reads from whatever RenderTexture is active, starting at its origin, so callers must
        /// call it while the icon target is still active.
        /// </summary>
        private Texture2D ReadTexture(int width, int height) {
            var texture = new Texture2D(width, height);
            texture.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
            texture.Apply();
            return texture;
        }

        /// <summary>
        /// Renders the camera into a temporary multisampled target with global render state changed
        /// for the icon, then calls onRender while the target is still active. Afterwards it
        /// restores the active target, the lighting hooks, the clouds and the company colour,
        /// roughly in reverse order.
        /// </summary>
        private void RenderInternal(int width, int height, Color companyColor, Action onRender) {
            // 8 samples for multisample anti-aliasing; 24 is the depth buffer bit count.
            int antiAliasing = 8;
            RenderTexture renderTexture = RenderTexture.GetTemporary(width, height, 24, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default, antiAliasing);
            _camera.gameObject.SetActive(true);
            _camera.targetTexture = renderTexture;

            // Saved so that other rendering sees its own target again afterwards.
            RenderTexture previousActive = RenderTexture.active;
            RenderTexture.active = _camera.targetTexture;

            // Lighting hooks are skipped in the model editor; the white-mode hooks run only in the
            // game scene.
            if (!(SceneController.Current is ModelEditorController)) {
                Manager<LightingManager>.Current.OnBeforeIconRender();
            }

            if (SceneController.Current is GameController) {
                LazyManager<WhiteMode>.Current.OnBeforeIconRender();
            }

            // Clouds are switched off for the render and set back to their earlier state
            // afterwards.
            bool cloudsEnabled = LazyManager<Clouds>.Current.Enabled;
            LazyManager<Clouds>.Current.Enabled = false;

            // The company colour is a shader global, so it is swapped for the render and the
            // previous value is restored at the end.
            Color previousCompanyColor = Shader.GetGlobalColor(CompanyManager.CompanyColorShaderPropertyId);
            Shader.SetGlobalColor(CompanyManager.CompanyColorShaderPropertyId, companyColor);

            _camera.Render();
            // The only moment the rendered pixels can be read, because the target is released
            // below.
            onRender();

            // Debug option that saves a second copy of the same pixels as a PNG.
            if (DebugSettings.SaveIconsToDisk) {
                WriteTexture(ReadTexture(width, height));
            }

            RenderTexture.active = previousActive;
            _camera.targetTexture = null;
            _camera.gameObject.SetActive(false);
            RenderTexture.ReleaseTemporary(renderTexture);

            if (!(SceneController.Current is ModelEditorController)) {
                Manager<LightingManager>.Current.OnAfterIconRender();
            }

            if (SceneController.Current is GameController) {
                LazyManager<WhiteMode>.Current.OnAfterIconRender();
            }

            // Both values saved before the render are restored here.
            LazyManager<Clouds>.Current.Enabled = cloudsEnabled;
            Shader.SetGlobalColor(CompanyManager.CompanyColorShaderPropertyId, previousCompanyColor);
        }

        /// <summary>
        /// Runs up to 10 actions in queue order; anything left waits for the next frame.
        /// </summary>
        private void RenderQueue() {
            for (int i = 0; i < RenderMaxPerFrame; i++) {
                if (!_queue.TryDequeue(out Action action)) {
                    break;
                }

                action();
            }
        }

        /// <summary>
        /// Writes into a "_render" folder relative to the working directory, creating it when
        /// missing, with a random file name and a .png extension.
        /// </summary>
        private void WriteTexture(Texture2D texture) {
            string directory = "_render";
            if (!Directory.Exists(directory)) {
                Directory.CreateDirectory(directory);
            }

            File.WriteAllBytes(Path.ChangeExtension(Path.Combine(directory, Path.GetRandomFileName()), ".png"), texture.EncodeToPNG());
        }

        /// <summary>
        /// Fixed view shared by the building and rail signal icons: the camera sits above the
        /// target and toward −x/+z, looking down at a point 0.7 units above the origin.
        /// </summary>
        private struct CameraSetup {
            public Vector3 Offset { get; set; }
            public Vector3 Target { get; set; }

            public static CameraSetup Default { get; } = new CameraSetup {
                Target = new Vector3(0.0f, 0.7f, 0.0f),
                Offset = new Vector3(-7f, 6.3f, 7f)
            };
        }

        /// <summary>
        /// Keyed cache of sprites drawn into one IconRendererAtlas, rendered synchronously through
        /// the shared camera. Subclasses place the object and the camera in Prepare and remove the
        /// object in Cleanup; Render always calls the two as a pair.
        /// </summary>
        private abstract class IconCollection<TKey> {
            private readonly IconRendererAtlas _atlas;

            /// <summary>
            /// Cached keys that must be drawn again on their next Get.
            /// </summary>
            private readonly HashSet<TKey> _dirty = new HashSet<TKey>();

            private readonly Dictionary<TKey, Sprite> _sprites = new Dictionary<TKey, Sprite>();

            /// <summary>
            /// Without an atlas argument, each collection gets its own 2048 atlas.
            /// </summary>
            protected IconCollection() : this(new IconRendererAtlas(2048, 4)) { }

            protected IconCollection(IconRendererAtlas atlas) {
                _atlas = atlas;
                // Colour-change invalidation is wired only when a CompanyManager exists at
                // construction time.
                if (Manager<CompanyManager>.Current != null) {
                    Company.Current.ColorChanged += OnCompanyColorChanged;
                }

                // The Xmas setting subscription is made only if it is Xmas time at construction
                // time, and then marks every cached key dirty.
                if (Manager<XmasManager>.Current?.ItsTime ?? false) {
                    Manager<Settings>.Current.Xmas.Subscribe(_ => MarkDirty(), false);
                }
            }

            /// <summary>
            /// Three cases: a cached, clean key returns its sprite; a cached, dirty key is drawn
            /// again into the same sprite's atlas pixels; a new key is rendered and a sprite is
            /// allocated in the atlas for it.
            /// </summary>
            public Sprite Get(TKey key) {
                Sprite sprite;
                if (_sprites.TryGetValue(key, out sprite)) {
                    if (_dirty.Contains(key)) {
                        Render(key, _ => _atlas.ReadPixels(sprite));
                    }
                } else {
                    // sprite is assigned inside the callback, which RenderInternal runs before it
                    // returns, so it is set before the Add.
                    Render(key, size => sprite = _atlas.ReadSprite(size.x, size.y));
                    _sprites.Add(key, sprite);
                }

                return sprite;
            }

            private void MarkDirty() {
                foreach (TKey key in _sprites.Keys) {
                    _dirty.Add(key);
                }
            }

            private void OnCompanyColorChanged() {
                MarkDirty();
            }

            /// <summary>
            /// Prepare sets the camera and the size, RenderInternal draws with the current company
            /// colour, and Cleanup removes the object. The key is then no longer dirty.
            /// </summary>
            private void Render(TKey key, Action<Vector2Int> onRender) {
                Prepare(key, Current._camera, out Vector2Int size);
                Current.RenderInternal(size.x, size.y, Company.Current.Color, () => onRender(size));
                Cleanup();
                _dirty.Remove(key);
            }

            protected abstract void Cleanup();
            protected abstract void Prepare(TKey key, Camera camera, out Vector2Int size);
        }

        /// <summary>
        /// Keyed cache of sprites packed into a ShelfAtlas. Get reserves the rectangle at once and
        /// queues the actual drawing. Each key keeps its rectangle and render context for good, so
        /// a re-render reuses the old size even if the source has changed.
        /// </summary>
        public abstract class RawIconCollection<TKey, TRenderContext> : IDisposable {
            private readonly ShelfAtlas _atlas;

            /// <summary>
            /// The atlas is square, atlasSize on each side, with an optional clear colour.
            /// </summary>
            protected RawIconCollection(int atlasSize, Color? atlasClearColor = null) {
                _atlas = new ShelfAtlas(atlasSize, atlasSize, 4, atlasClearColor);
                if (Manager<CompanyManager>.Current != null) {
                    Company.Current.ColorChanged += OnCompanyColorChanged;
                }
            }

            public void Dispose() {
                _atlas.Dispose();
            }

            public void Dump(string filenameFormat) {
                _atlas.WritePNG(filenameFormat);
            }

            private readonly HashSet<TKey> _dirty = new HashSet<TKey>();

            /// <summary>
            /// Holds each key's atlas rectangle along with the context Prepare computed, so a
            /// re-render skips Prepare.
            /// </summary>
            private readonly Dictionary<TKey, (RawSprite, TRenderContext)> _sprites = new Dictionary<TKey, (RawSprite, TRenderContext)>();

            /// <summary>
            /// Returns at once; a new or dirty key gets a render queued, and the sprite's pixels
            /// appear only after that render runs.
            /// </summary>
            public RawSprite Get(TKey key) {
                RawSprite sprite;
                bool exists = _sprites.TryGetValue(key, out var spriteAndContext);
                // Remove returns true only if the key was dirty, so one call both tests and clears
                // the flag. A second Get before the queue drains therefore queues nothing more.
                if (exists && !_dirty.Remove(key)) {
                    return spriteAndContext.Item1;
                }

                TRenderContext context;
                // Only a new key gets Prepare and an atlas allocation.
                if (!exists) {
                    Prepare(key, out var size, out context);
                    sprite = _atlas.Allocate(size.x, size.y);
                    _sprites.Add(key, (sprite, context));
                } else {
                    sprite = spriteAndContext.Item1;
                    context = spriteAndContext.Item2;
                }

                // Deferred to IconRenderer's queue, which runs at most 10 renders per LateUpdate.
                LazyManager<IconRenderer>.Current.Enqueue(() => Render(key, sprite, context));
                return sprite;
            }

            /// <summary>
            /// Marks one key for a re-render; renderImmediately queues it now instead of on the
            /// next Get.
            /// </summary>
            public void Invalidate(TKey key, bool renderImmediately) {
                _dirty.Add(key);
                if (renderImmediately) {
                    Get(key);
                }
            }

            /// <summary>
            /// Marks every cached key dirty; called when the company colour changes.
            /// </summary>
            private void MarkDirty() {
                foreach (TKey key in _sprites.Keys) {
                    _dirty.Add(key);
                }
            }

            private void OnCompanyColorChanged() {
                MarkDirty();
            }

            protected abstract void Prepare(TKey key, out Vector2Int size, out TRenderContext context);
            protected abstract void Render(TKey key, RawSprite sprite, TRenderContext context);
        }

        /* -------------- 360x360 -------------- */

        private class BuildingIconCollection : IconCollection<(int AssetId, string LiveryName)> {
            /// <summary>
            /// The building instance lives from Prepare to Cleanup during a single render.
            /// </summary>
            private Building _building;

            public BuildingIconCollection(IconRendererAtlas atlas) : base(atlas) { }

            protected override void Cleanup() {
                _building.transform.SetLayerRecursively(Layer.Default);
                _building.Remove();
            }

            /// <summary>
            /// Places a fresh building of the asset at the origin with the requested livery, aims
            /// the fixed camera at it and moves it to the preview layer.
            /// </summary>
            protected override void Prepare((int AssetId, string LiveryName) key, Camera camera, out Vector2Int size) {
                var (assetId, liveryName) = key;

                _building = Instantiate(Manager<AssetLibrary>.Current.Get<Building>(assetId));
                _building.transform.position = default;
                _building.LiveryName = liveryName;

                camera.transform.position = CameraSetup.Default.Target + CameraSetup.Default.Offset;
                camera.transform.LookAt(CameraSetup.Default.Target);

                // Fits the root mesh to 70% of the view height.
                SetOrthographicSize(camera, _building.GetComponent<MeshFilter>().sharedMesh, 0.7f);

                _building.transform.SetLayerRecursively(Layer.PreviewRenderer);

                size = new Vector2Int(LargeIconSize, LargeIconSize);
            }
        }

        /// <summary>
        /// Recipe sprites: the recipe instantiates its building, and the camera is fitted to that
        /// building's bounds.
        /// </summary>
        private class BuildingRecipeIconCollection : IconCollection<BuildingRecipe> {
            private Building _building;

            public BuildingRecipeIconCollection(IconRendererAtlas atlas) : base(atlas) { }

            protected override void Cleanup() {
                _building.SetLayer(Layer.Default);
                _building.Remove();
                _building = null;
            }

            /// <summary>
            /// Uses zero-size bounds at the origin when the building reports none.
            /// </summary>
            protected override void Prepare(BuildingRecipe key, Camera camera, out Vector2Int size) {
                size = new Vector2Int(LargeIconSize, LargeIconSize);

                _building = key.Instantiate();
                var bounds = _building.GetBounds() ?? default;
                ConfigureCamera(camera, bounds, 0.8f);

                _building.SetLayer(Layer.PreviewRenderer);
            }

            /// <summary>
            /// Places the camera at the fixed offset from the bounds centre. It then sets the size
            /// so the larger of the projected width and height covers the fraction scale of the
            /// view.
            /// </summary>
            private void ConfigureCamera(Camera camera, Bounds bounds, float scale) {
                camera.transform.position = bounds.center + CameraSetup.Default.Offset;
                camera.transform.LookAt(bounds.center);

                // Viewport spans are measured at size 1 and then divided by scale, as in
                // SetOrthographicSize.
                camera.orthographicSize = 1;
                List<Vector3> projectedVertices = bounds.GetVertices().Select(x => camera.WorldToViewportPoint(x)).ToList();
                // Multiplying x by the aspect ratio puts the width in the same units as the
                // height.
                float width = projectedVertices.Max(p => p.x * camera.aspect) - projectedVertices.Min(p => p.x * camera.aspect);
                float height = projectedVertices.Max(p => p.y) - projectedVertices.Min(p => p.y);
                // Example: a width of 1.2 and a height of 0.8 with scale 0.8 give size 1.5.
                camera.orthographicSize = Mathf.Max(width, height) / scale;
            }
        }

        /// <summary>
        /// Rail signal sprites are keyed by asset id.
        /// </summary>
        private class RailSignalIconCollection : IconCollection<int> {
            /// <summary>
            /// The signal's layer before the render, restored in Cleanup before the object is
            /// destroyed.
            /// </summary>
            private int _layer;

            private RailSignal _railSignal;

            public RailSignalIconCollection(IconRendererAtlas atlas) : base(atlas) { }

            protected override void Cleanup() {
                _railSignal.gameObject.layer = _layer;
                Object.Destroy(_railSignal.gameObject);
                _railSignal = null;
            }

            /// <summary>
            /// Only the root GameObject's layer is switched to the preview layer.
            /// </summary>
            protected override void Prepare(int key, Camera camera, out Vector2Int size) {
                size = new Vector2Int(LargeIconSize, LargeIconSize);

                _railSignal = Instantiate(Manager<AssetLibrary>.Current.Get<RailSignal>(key));
                _railSignal.transform.position = default;

                camera.transform.position = CameraSetup.Default.Target + CameraSetup.Default.Offset;
                camera.transform.LookAt(CameraSetup.Default.Target);

                SetOrthographicSize(camera, _railSignal.GetComponent<MeshFilter>().sharedMesh, 0.7f);

                // Saved before the layer change so that Cleanup can put it back.
                _layer = _railSignal.gameObject.layer;
                _railSignal.gameObject.layer = (int)Layer.PreviewRenderer;
            }
        }

        /* --------------- RAW ----------------- */

        private class RawBuildingRecipeIconCollection : RawIconCollection<BuildingRecipe, RawBuildingRecipeIconCollection.RenderContext> {
            /// <summary>
            /// Builds a per-material replacement factory. Palette-shader materials become a copy of
            /// the library palette material using the icon palette shader. Any other material is
            /// copied with white mode ignored and cloud opacity set to zero.
            /// </summary>
            public RawBuildingRecipeIconCollection() : base(2048) {
                _materialCache = new LazyDictionary<Material, Material>(m => {
                    if (m.shader == R.Shaders.PaletteShader) {
                        return new Material(Manager<AssetLibrary>.Current.PaletteMaterial) {
                            shader = R.Shaders.IconRendererPaletteShader
                        };
                    } else {
                        var output = new Material(m);
                        output.EnableKeyword("IGNORE_WHITE_MODE_ON");
                        output.DisableKeyword("IGNORE_WHITE_MODE_OFF");
                        output.SetFloat("_CloudsOpacity", 0);
                        return output;
                    }
                });
            }

            /// <summary>
            /// Measures the recipe's building once, then fixes the atlas size and the view for all
            /// later renders of this recipe.
            /// </summary>
            protected override void Prepare(BuildingRecipe key, out Vector2Int size, out RenderContext context) {
                var building = key.Instantiate();

                // The bounds are read from a temporary instance, which is removed right away;
                // Render instantiates the building again.
                var bounds = building.GetBounds().Value;
                building.Remove();

                // The camera looks down 40° at a yaw of 135° and sits 5 units back from the bounds
                // centre along its view direction.
                var rotation = Quaternion.Euler(40, 45 + 90, 0);
                var cameraPosition = bounds.center + rotation * Vector3.back * 5f;
                var viewMatrix = Matrix4x4.TRS(cameraPosition, rotation, Vector3.one);
                var view = viewMatrix.inverse;

                var min = Vector3.positiveInfinity;
                var max = Vector3.negativeInfinity;
                // Bits 0, 1 and 2 of i choose max or min on x, y and z, so i = 5 gives (max.x,
                // min.y, max.z). The loop visits all 8 corners in view space.
                for (var i = 0; i < 8; i++) {
                    var x = (i & 1) == 0 ? bounds.min.x : bounds.max.x;
                    var y = (i & 2) == 0 ? bounds.min.y : bounds.max.y;
                    var z = (i & 4) == 0 ? bounds.min.z : bounds.max.z;
                    var cornerVector = new Vector3(x, y, z);
                    var transformedVector = view.MultiplyPoint3x4(cornerVector);
                    min = Vector3.Min(min, transformedVector);
                    max = Vector3.Max(max, transformedVector);
                }

                var projectedBounds = new Bounds();
                projectedBounds.SetMinMax(min, max);
                // Expanding by 1/160 of the height adds about one pixel of the 160 px base height,
                // half on each side.
                projectedBounds.Expand(projectedBounds.size.y * 0.00625f);
                float aspectRatio = projectedBounds.size.x / projectedBounds.size.y;

                // Example: a view-space extent 4 wide and 2 tall gives aspect 2, so the icon is
                // 324×162. The width is at least 1.
                int height = LargeRawIconSize + 2;
                int width = Mathf.Max(1, Mathf.CeilToInt(aspectRatio * height));
                size = new Vector2Int(width, height);

                context = new RenderContext {
                    ProjectedBounds = projectedBounds,
                    View = view,
                    CameraPosition = cameraPosition
                };
            }

            /// <summary>
            /// Shader id of the temporary target, which is reallocated on every render.
            /// </summary>
            private static readonly int _rt = Shader.PropertyToID("_RT");

            private static readonly Color _clearColor = new Color(0.55f, 0.55f, 0.55f, 0f);

            /// <summary>
            /// Original materials mapped to their icon copies.
            /// </summary>
            private readonly LazyDictionary<Material, Material> _materialCache;

            /// <summary>
            /// One command buffer reused for every render; it is cleared after each execution.
            /// </summary>
            private readonly IconRendererCommandBuffer _cb = new IconRendererCommandBuffer();

            private readonly List<MeshRenderer> _renderers = new List<MeshRenderer>();

            /// <summary>
            /// Draws every renderer of a freshly instantiated building into a temporary
            /// multisampled target using the stored view and an orthographic projection. It then
            /// blits the result with colour correction into the sprite's part of the atlas texture.
            /// </summary>
            protected override void Render(BuildingRecipe key, RawSprite sprite, RenderContext context) {
                var bounds = context.ProjectedBounds;
                var v = context.View;
                // Near and far are padded by 1 unit so that geometry on the projected bounds is
                // not clipped.
                var p = Matrix4x4.Ortho(bounds.min.x, bounds.max.x, bounds.min.y, bounds.max.y, bounds.min.z - 1f, bounds.max.z + 1f);
                _cb.SetEssentials(v, p, context.CameraPosition);

                // The target matches the sprite's pixel rectangle, with a 16-bit depth buffer and
                // 8 samples.
                var descriptor = new RenderTextureDescriptor(sprite.PixelRect.width, sprite.PixelRect.height, RenderTextureFormat.ARGB32, 16);
                descriptor.msaaSamples = 8;
                _cb.GetTemporaryRT(_rt, descriptor);
                _cb.SetRenderTargetAndClear(_rt, _clearColor, true);

                _renderers.Clear();
                // The building is instantiated only to collect its renderers; it is removed before
                // the buffer runs, since the buffer already holds the meshes and matrices.
                var building = key.Instantiate();
                building.GetRenderers(_renderers);
                foreach (var renderer in _renderers) {
                    var mesh = renderer.GetComponent<MeshFilter>().sharedMesh;
                    if (mesh) {
                        // Each source material is mapped once to its icon version through the
                        // cache.
                        var material = _materialCache[renderer.sharedMaterial];
                        var m = renderer.localToWorldMatrix;
                        _cb.SetModel(m);
                        _cb.DrawMesh(mesh, m, material, 0);
                    }
                }

                building.Remove();

                // Copies into the sprite's UV rectangle only, leaving the other icons in the atlas
                // as they are.
                _cb.BlitColorCorrected(_rt, sprite.Texture, sprite.UVRect);
                _cb.ReleaseTemporaryRT(_rt);
                // Executes the buffer immediately; Clear makes it ready for the next icon.
                Graphics.ExecuteCommandBuffer(_cb);
                _cb.Clear();
            }

            /// <summary>
            /// View data computed in Prepare and reused on every re-render.
            /// </summary>
            public struct RenderContext {
                public Bounds ProjectedBounds;
                public Matrix4x4 View;
                public Vector3 CameraPosition;
            }
        }

        /// <summary>
        /// Mesh icons share one palette material and view the mesh's raw local vertices from a
        /// fixed angle around the origin.
        /// </summary>
        private class RawMeshIconCollection : RawIconCollection<Mesh, RawMeshIconCollection.RenderContext> {
            /// <summary>
            /// Base pixel height of every icon in this collection; 2 px are added as padding.
            /// </summary>
            private readonly int _iconHeight;

            private readonly List<Vector3> _vertices = new List<Vector3>();

            public RawMeshIconCollection(int atlasSize, int iconHeight) : base(atlasSize) {
                _iconHeight = iconHeight;
            }

            /// <summary>
            /// Same view as the recipe icons, but the bounds come from every mesh vertex rather
            /// than from 8 box corners.
            /// </summary>
            protected override void Prepare(Mesh key, out Vector2Int size, out RenderContext context) {
                _vertices.Clear();
                key.GetVertices(_vertices);

                var rotation = Quaternion.Euler(40, 45 + 90, 0);
                // The camera is 5 units from the origin, since mesh vertices are in local space.
                var cameraPosition = rotation * Vector3.back * 5f;
                var viewMatrix = Matrix4x4.TRS(cameraPosition, rotation, Vector3.one);
                Matrix4x4 view = viewMatrix.inverse;

                var min = Vector3.positiveInfinity;
                var max = Vector3.negativeInfinity;
                foreach (var vertex in _vertices) {
                    var transformedVertex = view.MultiplyPoint3x4(vertex);
                    min = Vector3.Min(min, transformedVertex);
                    max = Vector3.Max(max, transformedVertex);
                }

                var projectedBounds = new Bounds();
                projectedBounds.SetMinMax(min, max);
                // Padding of one pixel of height: for a 20 px icon the extent grows by 1/20 of its
                // height.
                projectedBounds.Expand(projectedBounds.size.y * (1f / _iconHeight));

                // For a 20 px icon height with aspect 1.5, the size is 33×22.
                int height = _iconHeight + 2;
                float aspectRatio = projectedBounds.size.x / projectedBounds.size.y;
                int width = Mathf.Max(1, Mathf.CeilToInt(aspectRatio * height));
                size = new Vector2Int(width, height);

                context = new RenderContext {
                    ProjectedBounds = projectedBounds,
                    View = view,
                    CameraPosition = cameraPosition
                };
            }

            private static readonly int _rt = Shader.PropertyToID("_RT");

            private static readonly Color _clearColor = new Color(0.55f, 0.55f, 0.55f, 0f);

            private Material _meshMaterial;

            private readonly IconRendererCommandBuffer _cb = new IconRendererCommandBuffer();

            public struct RenderContext {
                public Bounds ProjectedBounds;
                public Matrix4x4 View;
                public Vector3 CameraPosition;
            }

            /// <summary>
            /// Draws the mesh with an identity model matrix, so the icon matches the local-space
            /// bounds measured in Prepare.
            /// </summary>
            protected override void Render(Mesh key, RawSprite sprite, RenderContext context) {
                var bounds = context.ProjectedBounds;
                var v = context.View;
                var p = Matrix4x4.Ortho(bounds.min.x, bounds.max.x, bounds.min.y, bounds.max.y, bounds.min.z - 1f, bounds.max.z + 1f);
                var m = Matrix4x4.identity;
                _cb.SetEssentials(v, p, context.CameraPosition);

                var descriptor = new RenderTextureDescriptor(sprite.PixelRect.width, sprite.PixelRect.height, RenderTextureFormat.ARGB32, 16);
                descriptor.msaaSamples = 8;
                _cb.GetTemporaryRT(_rt, descriptor);
                _cb.SetRenderTargetAndClear(_rt, _clearColor, true);
                _cb.SetModel(m);
                _cb.DrawMesh(key, m, GetMeshMaterial(), 0);
                _cb.BlitColorCorrected(_rt, sprite.Texture, sprite.UVRect);
                _cb.ReleaseTemporaryRT(_rt);
                Graphics.ExecuteCommandBuffer(_cb);
                _cb.Clear();
            }

            /// <summary>
            /// The palette material is created on first use and kept afterwards.
            /// </summary>
            private Material GetMeshMaterial() => _meshMaterial ??
                (_meshMaterial = new Material(Manager<AssetLibrary>.Current.PaletteMaterial) {
                    shader = R.Shaders.IconRendererPaletteShader
                });
        }

        /// <summary>
        /// Summary from GetVehicleUnitIcons: whether the layout stopped at maxWidth, the first icon
        /// in layout order, and the sprite scale.
        /// </summary>
        public struct GetVehicleUnitIconsResult {
            public bool Clipped;
            public VehicleUnitIcon FirstIcon;
            public float SpriteScale;
        }

        /// <summary>
        /// Position is in caller pixels and Pivot in normalized sprite coordinates; the exceed
        /// values are world units beyond the unit's own body.
        /// </summary>
        public struct VehicleUnitIcon {
            public float ExceedBackward;
            public float ExceedForward;
            public Vector2 Pivot;
            public float Position;
            public RawSprite Sprite;
        }

        /// <summary>
        /// Used as a dictionary key, so two keys match when the asset id, the flip flag and the
        /// livery are all equal.
        /// </summary>
        public struct VehicleUnitIconKey {
            public int AssetId;
            public bool Flipped;
            public string Livery;
        }

        /// <summary>
        /// Side views of vehicle units at a fixed 25 px per world unit; no render context is
        /// needed.
        /// </summary>
        public class RawVehicleUnitIconCollection : RawIconCollection<VehicleUnitIconKey, object> {
            public static readonly Color ClearColor = new Color(0.55f, 0.55f, 0.55f, 0f);
            private static readonly int _rt = Shader.PropertyToID("_RT");
            /// <summary>
            /// Shared with the layout code, which divides the caller's scale by it.
            /// </summary>
            public const float PixelsPerWorldUnit = 25;
            private Material _meshMaterial;

            private readonly IconRendererCommandBuffer _cb = new IconRendererCommandBuffer();

            private readonly List<MeshRenderer> _renderers = new List<MeshRenderer>();

            public RawVehicleUnitIconCollection() : base(2048, ClearColor) { }

            /// <summary>
            /// The size comes from the cumulative bounds: 12 units long and 4 high give a 300×100
            /// icon.
            /// </summary>
            protected override void Prepare(VehicleUnitIconKey key, out Vector2Int size, out object context) {
                Bounds bounds = Manager<AssetLibrary>.Current.Get<VehicleUnit>(key.AssetId).SharedData.CumulativeBounds;
                // At least 1 px on each side, so width divisions elsewhere never see zero.
                int width = Mathf.Max(1, Mathf.CeilToInt(bounds.size.z * PixelsPerWorldUnit));
                int height = Mathf.Max(1, Mathf.CeilToInt(bounds.size.y * PixelsPerWorldUnit));
                size = new Vector2Int(width, height);
                context = null;
            }

            /// <summary>
            /// Instantiates the unit, turned 180° if flipped, and renders a side view of its
            /// cumulative bounds through one palette material. The unit is destroyed at once after
            /// the buffer runs.
            /// </summary>
            protected override void Render(VehicleUnitIconKey key, RawSprite sprite, object context) {
                VehicleUnit vehicleUnit = Object.Instantiate(Manager<AssetLibrary>.Current.Get<VehicleUnit>(key.AssetId),
                    Vector3.zero, Quaternion.AngleAxis(key.Flipped ? 180 : 0, Vector3.up));
                vehicleUnit.SetLivery(key.Livery);

                Bounds cb = vehicleUnit.SharedData.CumulativeBounds;
                // The orthographic view is exactly as large as the cumulative length and height,
                // centred on the target.
                Vector2 halfSize = new Vector2(cb.size.z, cb.size.y) / 2f;
                Matrix4x4 p = Matrix4x4.Ortho(-halfSize.x, halfSize.x, -halfSize.y, halfSize.y, -10f, 10f);
                // The camera sits 5 units along −x and looks toward +x, giving a side view.
                var cameraOffset = new Vector3(-5f, 0, 0);
                // z is mirrored when flipped, matching the 180° rotation of the instance.
                var target = new Vector3(0, cb.center.y, key.Flipped ? -cb.center.z : cb.center.z);
                Vector3 cameraPosition = target + cameraOffset;
                Quaternion cameraRotation = Quaternion.LookRotation(target - cameraPosition);
                Matrix4x4 v = Matrix4x4.TRS(cameraPosition, cameraRotation, Vector3.one).inverse;
                _cb.SetEssentials(v, p, cameraPosition);

                // Renders at twice the sprite size with bilinear filtering, so the blit into the
                // atlas scales it down.
                var descriptor = new RenderTextureDescriptor(sprite.PixelRect.width * 2, sprite.PixelRect.height * 2, RenderTextureFormat.ARGB32, 16);
                descriptor.msaaSamples = 8;
                _cb.GetTemporaryRT(_rt, descriptor, FilterMode.Bilinear);
                _cb.SetRenderTargetAndClear(_rt, ClearColor, true);

                _renderers.Clear();
                vehicleUnit.GetComponentsInChildren(_renderers);
                Material material = GetMaterial();
                foreach (var renderer in _renderers) {
                    Mesh mesh = renderer.GetComponent<MeshFilter>().sharedMesh;
                    if (mesh) {
                        Matrix4x4 m = renderer.localToWorldMatrix;
                        _cb.SetModel(m);
                        _cb.DrawMesh(mesh, m, material, 0);
                    }
                }

                _cb.BlitColorCorrected(_rt, sprite.Texture, sprite.UVRect);
                _cb.ReleaseTemporaryRT(_rt);
                Graphics.ExecuteCommandBuffer(_cb);
                _cb.Clear();

                // DestroyImmediate is safe here because Graphics.ExecuteCommandBuffer has already
                // drawn the meshes.
                Object.DestroyImmediate(vehicleUnit.gameObject);
            }

            /// <summary>
            /// Created on first use and reused for every vehicle render.
            /// </summary>
            private Material GetMaterial() => _meshMaterial ??
                (_meshMaterial = new Material(Manager<AssetLibrary>.Current.PaletteMaterial) {
                    shader = R.Shaders.IconRendererPaletteShader
                });
        }
    }
}
