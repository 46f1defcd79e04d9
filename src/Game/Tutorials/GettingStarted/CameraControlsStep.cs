/*
 * Defines the tutorial step that teaches camera movement, zoom and rotation. Activation records
 * the camera's current distance and rotations as a baseline. Each update then sets a flag for each
 * kind of control the player has used. The step completes once movement, zoom and at least one
 * rotation axis have all been seen.
 */
using System.Collections.Generic;
using UnityEngine;
using static QuateRel.UI.Controls.RichView;

namespace QuateRel.Game.Tutorials.GettingStarted
{
    public class CameraControlsStep : TutorialStep
    {
        /// <summary>
        /// Nothing in this class clears these flags, so once a kind of control has been used it
        /// stays counted.
        /// </summary>
        private bool _positionChanged;

        private float _rotationX;

        private bool _rotationXChanged;

        private float _rotationY;

        private bool _rotationYChanged;

        private float _zoom;

        private bool _zoomChanged;

        public override IEnumerable<object> Contents => new object[]
        {
            S.TutorialsGettingStartedCameraControlsStep,
            new UnorderedList(
                S.TutorialsGettingStartedCameraControlsStep1,
                S.TutorialsGettingStartedCameraControlsStep2,
                S.TutorialsGettingStartedCameraControlsStep3
                ),
            new Tip(TipType.Tip, string.Format(
                S.TutorialsGettingStartedCameraControlsStep4,
                Manager<Settings>.Current.CameraMoveForwardKey.ToString().Boldify(),
                Manager<Settings>.Current.CameraMoveLeftKey.ToString().Boldify(),
                Manager<Settings>.Current.CameraMoveBackwardKey.ToString().Boldify(),
                Manager<Settings>.Current.CameraMoveRightKey.ToString().Boldify(),
                Manager<Settings>.Current.CameraZoomInKey.ToString().Boldify(),
                Manager<Settings>.Current.CameraZoomOutKey.ToString().Boldify(),
                "Ctrl".Boldify()))
        };

        public override string Title => S.TutorialsGettingStartedCameraControlsStepTitle;

        protected override void OnActivate()
        {
            // The baseline is taken on activation, so any camera changes made before this step
            // started do not count.
            this._zoom = GameCameraView.Current.Distance;
            this._rotationX = GameCameraView.Current.RotationXValue;
            this._rotationY = GameCameraView.Current.RotationY;
        }

        protected override void OnUpdate()
        {
            // Movement is detected from input (the right mouse button or a move key held down),
            // not from a change in camera position.
            if (InputHelper.RightMouse || GetKey(Manager<Settings>.Current.CameraMoveForwardKey) ||
                GetKey(Manager<Settings>.Current.CameraMoveLeftKey) ||
                GetKey(Manager<Settings>.Current.CameraMoveBackwardKey) ||
                GetKey(Manager<Settings>.Current.CameraMoveRightKey))
            {
                this._positionChanged = true;
            }

            // This is an exact float comparison, so any change in distance from the baseline
            // counts as zooming.
            if (this._zoom != GameCameraView.Current.Distance)
            {
                this._zoomChanged = true;
            }

            if (this._rotationX != GameCameraView.Current.RotationXValue)
            {
                this._rotationXChanged = true;
            }

            if (this._rotationY != GameCameraView.Current.RotationY)
            {
                this._rotationYChanged = true;
            }

            // For example, if the player pans with the forward key and zooms but never rotates,
            // this check passes, the rotation check returns, and the step stays open.
            if (!this._positionChanged || !this._zoomChanged)
            {
                return;
            }

            // Either rotation axis is enough. Only position and zoom are both required.
            if (!this._rotationXChanged && !this._rotationYChanged)
            {
                return;
            }

            Complete();
        }

        private static bool GetKey(Hotkey hotkey)
        {
            return LazyManager<InputManager>.Current.GetKey(hotkey);
        }
    }
}
