using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuateRel.AssetEditing;
using QuateRel.AssetLoading;
using QuateRel.AssetLoading.Surrogates;
using QuateRel.AssetManagement;
using QuateRel.AssetManagement.UI;
using QuateRel.Game.UI;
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
		private const string PackDirectory = "Content/test_crate";

		[Fact]
		public void AColourPaintedOnAnAssetAndSavedIsReadBackFromItsMetadata()
		{
			try
			{
				MakePack(false);
				Pack pack = LazyManager<PackManager>.Current.GetPacks(PacksQuery.IncludeDisabled).First(x => x.Name == "test_crate");
				UIManager.Current.CreateFrame<AssetEditorPackPickerWindow>(Anchoring.Center).OpenAssetEditor(pack);
				Engine.RunFrames(() => SceneController.Current is ModelEditorController && SceneController.Current.Loaded);

				Click("crate");
				Click("Generate palette");
				// a click on the model's top face picks its part, then a colour is set on it and saved
				Engine.Click(new Vector3(0.5f, 1f, 0.5f));
				Object.FindObjectOfType<PaletteEditorWindow>().SetMaterial("#3366cc");
				Click("save");

				var meta = AssetHandler.LoadDataAtPath<ObjMetaAssetSurrogate>(Path.Combine(PackDirectory, "crate.obj.meta"));
				Assert.Equal("3366cc", ColorHelper.ToHexString(meta.Materials[1].Color));
				Assert.NotEqual("3366cc", ColorHelper.ToHexString(meta.Materials[0].Color));
			}
			finally
			{
				Directory.Delete(PackDirectory, true);
			}
		}

		[Fact]
		public void ThePaintToolListsAPaintedAssetAndSavesItIntoItsMetadata()
		{
			try
			{
				// the in-game paint tool, a developer switch, on a world that loaded the pack's model
				MakePack(true);
				DebugSettings.AssetPaintTool = true;
				Engine.NewGame();
				UIManager.Current.SetTool(new AssetPaintTool());

				// the top face's part (the fourth face's corner) takes a colour, and the change list shows the model
				PaletteEditor editor = LazyManager<AssetPaintToolManager>.Current.Editor;
				Mesh mesh = LazyManager<MeshVariantManager>.Current.Get("test_crate/crate.obj#default");
				editor.CurrentIndex = editor.UVToIndex(mesh.uv[mesh.triangles[18]]);
				Object.FindObjectOfType<PaletteEditorWindow>().SetMaterial("#3366cc");
				Click("crate");
				Click("Save");

				var meta = AssetHandler.LoadDataAtPath<ObjMetaAssetSurrogate>(Path.Combine(PackDirectory, "crate.obj.meta"));
				Assert.Equal("3366cc", ColorHelper.ToHexString(meta.Materials[1].Color));
				Assert.Equal("a63232", ColorHelper.ToHexString(meta.Materials[0].Color));
				var changes = new List<MeshVariantReference>();
				LazyManager<AssetPaintToolManager>.Current.GetChanges(changes);
				Assert.Empty(changes);
			}
			finally
			{
				DebugSettings.AssetPaintTool = false;
				Directory.Delete(PackDirectory, true);
			}
		}

		/// <summary>
		/// A local pack with a cube whose top face uses palette cell 1 and the rest cell 0, then the main menu
		/// (loaded again, so its packs are fetched with it).
		/// </summary>
		private static void MakePack(bool withPalette)
		{
			Engine.MainMenu();
			Directory.CreateDirectory(PackDirectory);
			File.WriteAllText(Path.Combine(PackDirectory, "mod.json"), "{ \"Title\": \"Test crate\" }");
			File.WriteAllText(Path.Combine(PackDirectory, "crate.obj"), "v 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\nv 0 0 1\nv 1 0 1\nv 1 1 1\nv 0 1 1\nvt 0.1 0.1\nvt 0.3 0.1\n" +
				"f 1/1 4/1 3/1 2/1\nf 5/1 6/1 7/1 8/1\nf 1/1 2/1 6/1 5/1\nf 4/2 8/2 7/2 3/2\nf 1/1 5/1 8/1 4/1\nf 2/1 3/1 7/1 6/1\n");
			if (withPalette)
			{
				AssetHandler.SaveDataToPath(Path.Combine(PackDirectory, "crate.obj.meta"), new ObjMetaAssetSurrogate { Materials = Palette.Generate(4).Materials.ToArray() });
			}
			Engine.MainMenu();
		}

		/// <summary>Clicks the button a label reads, after the frames that show it.</summary>
		private static void Click(string label)
		{
			Text text = null;
			Engine.RunFrames(() => (text = Object.FindObjectsOfType<Text>().FirstOrDefault(x => x.isActiveAndEnabled && x.text == label)) != null, 60);
			Assert.True(HeadlessPointer.Click(text.GetComponentInParent<Button>().gameObject));
			Engine.RunFrames(10);
		}
	}
}
