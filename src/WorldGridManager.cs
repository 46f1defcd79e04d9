/*
 * Controls a world-grid overlay in shaders. It turns the grid keywords on or off, sets the grid
 * scale from the WorldGridStep setting, and sets a smoothed height taken from the cursor or the
 * camera. The grid shows only while IsActive is set and the camera view is a GameCameraView.
 * Otherwise each update forces it off.
 */
using UnityEngine;

namespace QuateRel
{
	public class WorldGridManager : LazyManager<WorldGridManager>
	{
		private const string OffKeyword = "WORLD_GRID_OFF";

		private const string OnKeyword = "WORLD_GRID_ON";

		private static readonly int _worldGridFactorPropertyId = Shader.PropertyToID("_WorldGridFactor");

		private static readonly int _cursorPositionYPropertyId = Shader.PropertyToID("_CursorPositionY");

		private float _worldGridFactor;

		/// <summary>
		/// This velocity is carried between frames for SmoothDamp and must not be reset each
		/// update.
		/// </summary>
		private float _velocity;

		private float _y;

		/// <summary>
		/// When this is null, the height comes from the game camera's voxel position.
		/// </summary>
		public int? CursorHeight
		{
			get;
			set;
		}

		public bool IsActive
		{
			get;
			set;
		}

		protected override void OnDeinitialize()
		{
			this.SetKeywords(false);
		}

		protected override void OnInitialize()
		{
			// The handler recomputes the grid factor whenever the step setting changes.
			Manager<Settings>.Current.WorldGridStep.Subscribe(delegate(int x)
			{
				this.InvalidateWorldGridStep(x);
			}, true);
			this.SetKeywords(false);
		}

		protected override void OnUpdate()
		{
			GameCameraView gameCameraView = CameraController.Current.View as GameCameraView;
			if (gameCameraView == null)
			{
				// In any other camera view the grid is switched off, and the height is left as it
				// was.
				this.SetKeywords(false);
				return;
			}
			int valueOrDefault = this.CursorHeight.GetValueOrDefault();
			if (!this.CursorHeight.HasValue)
			{
				valueOrDefault = gameCameraView.GetVoxelPosition().Y;
			}
			// The height eases toward its target with a 0.2 s smoothing time on unscaled time, so
			// it keeps moving while the game is paused.
			this._y = Mathf.SmoothDamp(this._y, valueOrDefault, ref this._velocity, 0.2f, float.MaxValue, Time.unscaledDeltaTime);
			Shader.SetGlobalFloat(_cursorPositionYPropertyId, this._y);
			this.SetKeywords(this.IsActive);
		}

		private void InvalidateWorldGridStep(int value)
		{
			// The factor is the inverse of the step. For example, a step of 4 gives 0.25.
			this._worldGridFactor = 1f / value;
			Shader.SetGlobalFloat(_worldGridFactorPropertyId, this._worldGridFactor);
		}

		private void SetKeywords(bool value)
		{
			// One keyword is enabled and the other disabled, so exactly one grid variant is set at
			// a time.
			Shader.EnableKeyword(value ? "WORLD_GRID_ON" : "WORLD_GRID_OFF");
			Shader.DisableKeyword(value ? "WORLD_GRID_OFF" : "WORLD_GRID_ON");
		}
	}
}
