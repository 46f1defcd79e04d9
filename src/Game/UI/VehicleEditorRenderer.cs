/*
 * Sets up an orthographic camera that renders only layer 31 into a render texture assigned by the
 * caller. It uses the icon collection's clear colour and the main camera's colour correction.
 * Unity calls OnPreRender and OnPostRender around this camera's render, and there clouds are
 * turned off and restored while the lighting manager switches into and out of icon rendering.
 */
using UnityEngine;

namespace QuateRel.Game.UI
{
    public class VehicleEditorRenderer : MonoBehaviour
    {
        private bool _cloudsEnabled;

        public Camera Camera { get; private set; }

        public RenderTexture TargetTexture
        {
            get => Camera.targetTexture;
            set => Camera.targetTexture = value;
        }

        public void Awake()
        {
            var camera = gameObject.AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = 1;
            // Only objects on layer 31 are drawn; orthographic size 1 gives a view two world units
            // tall.
            camera.cullingMask = 1 << 31;
            camera.backgroundColor = IconRenderer.RawVehicleUnitIconCollection.ClearColor;
            camera.clearFlags = CameraClearFlags.SolidColor;
            ColorCorrectionHelper.CopyColorCorrection(CameraController.Current.Camera, camera);
            Camera = camera;
        }

        public void OnPreRender()
        {
            // The clouds state is saved so OnPostRender restores it rather than forcing clouds on.
            _cloudsEnabled = LazyManager<Clouds>.Current.Enabled;
            LazyManager<Clouds>.Current.Enabled = false;

            Manager<LightingManager>.Current.OnBeforeIconRender();
        }

        public void OnPostRender()
        {
            LazyManager<Clouds>.Current.Enabled = _cloudsEnabled;

            Manager<LightingManager>.Current.OnAfterIconRender();
        }
    }
}
