/*
 * Declares a camera view with enable, disable, update and late-update hooks, plus an audio
 * listener position and tilt-shift settings.
 */
using UnityEngine;

namespace QuateRel
{
    public interface ICameraView
    {
        Vector3 AudioListenerPosition { get; }

        TiltShiftSettings TiltShiftSettings { get; }

        void OnDisable();

        void OnEnable(CameraController cameraController);

        void OnLateUpdate();

        void OnUpdate();
    }
}
