using QuateRel.Game.UI;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using UnityEngine;
using Xunit;

namespace QuateRel.Tests.Input
{
	[Collection("Engine")]
	public class PointerTests
	{
		[Fact]
		public void APointerOnAVoxelThroughTheGameCameraHitsItAndAHeldButtonReadsDownHeldUp()
		{
			Engine.NewGame("mouse");

			// The ground the camera looks at, pointed at through the camera at the centre of its top face
			// (a voxel fills X..X+1, Y..Y+1, Z..Z+1).
			Vector3 target = GameCameraView.Current.Target;
			Xyz voxel = Manager<WorldManager>.Current.GetSurface(new Xz(Mathf.FloorToInt(target.x), Mathf.FloorToInt(target.z)));
			HeadlessHost.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(voxel.X + 0.5f, voxel.Y + 1f, voxel.Z + 0.5f)));
			HeadlessHost.RunFrame(1f / 60f);
			Assert.Equal(voxel, VoxelRaycaster.GetVoxelPosition());

			// Held across frames: Down in the first frame only, then held, Up in the frame after the release only.
			HeadlessHost.SetMouseButton(0, true);
			HeadlessHost.RunFrame(1f / 60f);
			Assert.True(InputHelper.MouseDown && InputHelper.Mouse && !InputHelper.MouseUp);
			HeadlessHost.RunFrame(1f / 60f);
			Assert.True(!InputHelper.MouseDown && InputHelper.Mouse && !InputHelper.MouseUp);
			HeadlessHost.SetMouseButton(0, false);
			HeadlessHost.RunFrame(1f / 60f);
			Assert.True(!InputHelper.MouseDown && !InputHelper.Mouse && InputHelper.MouseUp);
			HeadlessHost.RunFrame(1f / 60f);
			Assert.False(InputHelper.MouseUp);
		}
	}
}
