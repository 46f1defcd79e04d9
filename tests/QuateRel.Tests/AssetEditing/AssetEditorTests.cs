using System.IO;
using System.Linq;
using QuateRel.AssetEditing;
using QuateRel.AssetLoading;
using QuateRel.AssetLoading.Surrogates;
using QuateRel.AssetManagement;
using QuateRel.AssetManagement.UI;
using QuateRel.SceneControl;
using QuateRel.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace QuateRel.Tests.AssetEditing
{
	[Collection("Engine")]
	public class AssetEditorTests
	{
		[Fact]
		public void AColourPaintedOnAnAssetAndSavedIsReadBackFromItsMetadata()
		{
			Engine.LoadScene("MainMenu", () => SceneController.Current != null && SceneController.Current.Loaded);
			string dir = Path.Combine("Content", "test_crate");
			try
			{
				// a local pack with a cube whose top face uses palette cell 1 and the rest cell 0
				Directory.CreateDirectory(dir);
				File.WriteAllText(Path.Combine(dir, "mod.json"), "{ \"Title\": \"Test crate\" }");
				File.WriteAllText(Path.Combine(dir, "crate.obj"), "v 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\nv 0 0 1\nv 1 0 1\nv 1 1 1\nv 0 1 1\nvt 0.1 0.1\nvt 0.3 0.1\n" +
					"f 1/1 4/1 3/1 2/1\nf 5/1 6/1 7/1 8/1\nf 1/1 2/1 6/1 5/1\nf 4/2 8/2 7/2 3/2\nf 1/1 5/1 8/1 4/1\nf 2/1 3/1 7/1 6/1\n");
				Engine.LoadScene("MainMenu", () => SceneController.Current != null && SceneController.Current.Loaded);
				Pack pack = LazyManager<PackManager>.Current.GetPacks(PacksQuery.IncludeDisabled).First(x => x.Name == "test_crate");
				UIManager.Current.CreateFrame<AssetEditorPackPickerWindow>(Anchoring.Center).OpenAssetEditor(pack);
				Engine.RunFrames(() => SceneController.Current is ModelEditorController && SceneController.Current.Loaded);

				Click("crate");
				Click("Generate palette");
				// a click on the model's top face picks its part, then a colour is set on it and saved
				HeadlessHost.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(0.5f, 1f, 0.5f)));
				HeadlessHost.RunFrame(1f / 60f);
				HeadlessHost.SetMouseButton(0, true);
				HeadlessHost.RunFrame(1f / 60f);
				HeadlessHost.SetMouseButton(0, false);
				HeadlessHost.RunFrame(1f / 60f);
				Object.FindObjectOfType<PaletteEditorWindow>().SetMaterial("#3366cc");
				Click("save");

				var meta = AssetHandler.LoadDataAtPath<ObjMetaAssetSurrogate>(Path.Combine(dir, "crate.obj.meta"));
				Assert.Equal("3366cc", ColorHelper.ToHexString(meta.Materials[1].Color));
				Assert.NotEqual("3366cc", ColorHelper.ToHexString(meta.Materials[0].Color));
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		private static void Click(string label)
		{
			Text text = Object.FindObjectsOfType<Text>().First(x => x.isActiveAndEnabled && x.text == label);
			Assert.True(HeadlessPointer.Click(text.GetComponentInParent<Button>().gameObject));
			for (int i = 0; i < 10; i++)
			{
				HeadlessHost.RunFrame(1f / 60f);
			}
		}
	}
}
