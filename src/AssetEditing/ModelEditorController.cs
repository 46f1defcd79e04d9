/*
 * Starts the model editor scene and drives it each frame. Bootstrap is a coroutine that sets up
 * integrations, sound, lighting, the camera and the UI. It shows a loading indicator while packs
 * and the asset library load, then opens the asset selector window and makes the UI interactive
 * again. Each Update rotates the camera while the left button is dragged and cycles the global
 * company color once per second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using QuateRel.Audio;
using QuateRel.Integrations.Discord;
using QuateRel.Integrations.Steam;
using QuateRel.SceneControl;
using QuateRel.UI;

namespace QuateRel.AssetEditing
{
    public class ModelEditorController : SceneController
    {
        private bool _rotate;
        /// <summary>
        /// Mouse position from the previous frame, used to turn movement into a per-frame rotation.
        /// </summary>
        private Vector3 _rotateOrigin;

        public override IEnumerator Bootstrap()
        {
            SteamManager.CreateSafe();
            DiscordManager.InitializeSafe();
            Manager<SoundManager>.Initialize();

            Color32 skyColor = ColorHelper.FromHexString("c9c9c9");
            LegacyLightingManager.Current.Initialize();
            LegacyLightingManager.Current.DaySkyColor = (Color)skyColor;
            LegacyLightingManager.Current.UnlitSkyColor = (Color)skyColor;
            LegacyLightingManager.Current.Light.transform.eulerAngles = new Vector3(60, -105, 0);

            // Camera input starts off. The asset selector window turns it on in Prepare.
            CameraController.Current.View = new LegacyGameCameraView
            {
                Rotation = new Vector3(30f, 30f, 0f),
                RotationXBounds = new Vector2(-70f, 70f),
                RotationXBounds2 = new Vector3(35f, 70f),
                Distance = 55f,
                DistanceBounds = new Vector2(1f, 200f),
                AllowInput = false,
                AutoGenerate = false
            };

            CameraController.Current.Camera.nearClipPlane = 0.1f;
            CameraController.Current.Camera.clearFlags = CameraClearFlags.SolidColor;
            LazyManager<Clouds>.Current.Enabled = false;

            UIManager.Initialize();
            // The UI ignores input until everything has loaded and the selector window is shown.
            UIManager.Current.Interactable = false;
            var loadingIndicator = UIManager.Current.CreateFrame<AssetEditingLoadingIndicator>();
            loadingIndicator.Priority = 100;
            // The indicator serves as the progress reporter for the library load and the selector
            // view's initialization.
            ProgressReporter = loadingIndicator;
            loadingIndicator.Show();

            ProgressReporter.ReportOperationStarted("Fetching content…");
            // Packs must be loaded before the asset library, because the load strategy asks the
            // pack manager for its packs.
            yield return LazyManager<QuateRel.AssetManagement.PackManager>.Current.Load();
            Manager<AssetLibrary>.Initialize();
            // The strategy is set before Load so that only the model editor's asset types are
            // loaded.
            Manager<AssetLibrary>.Current.SetLoadStrategy(new ModelEditorAssetLoadStrategy());
            yield return Manager<AssetLibrary>.Current.Load(ProgressReporter);

            var window = UIManager.Current.CreateFrame<AssetSelectorWindow>(Anchoring.Center);
            yield return window.AssetSelectorView.Initialize(loadingIndicator);
            window.Show();

            UIManager.Current.Interactable = true;
            yield return null;
        }

        protected override void Update()
        {
            base.Update();
            RotateWithLeftButton();

            var colors = Helper.PredefinedCompanyColors;
            // Moves through the predefined colors once per second. For example, at 7.4 seconds
            // with 5 colors, index 7 % 5 = 2 is used.
            Shader.SetGlobalColor(CompanyManager.CompanyColorShaderPropertyId, colors[Mathf.FloorToInt(Time.time) % colors.Length]);
        }

        private void RotateWithLeftButton()
        {
            // A drag starts only when the press happens away from the UI, so clicks on windows do
            // not turn the camera.
            if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
            {
                _rotate = true;
            }

            if (Input.GetMouseButton(0) && _rotate)
            {
                // Vertical mouse movement changes pitch and horizontal movement changes yaw, at
                // one degree per 10 pixels. For example, moving 20 pixels right in one frame adds
                // 2 to the Y rotation.
                LegacyGameCameraView.Current.Rotation += new Vector3(_rotateOrigin.y - Input.mousePosition.y,
                    Input.mousePosition.x - _rotateOrigin.x, 0f) / 10;
            }

            if (Input.GetMouseButtonUp(0))
            {
                _rotate = false;
            }

            // Updated every frame, even when not rotating, so a new drag never jumps by the
            // movement made before it.
            _rotateOrigin = Input.mousePosition;
        }
    }
}
