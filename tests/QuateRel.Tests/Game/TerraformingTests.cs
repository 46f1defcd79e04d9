using System.Linq;
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using QuateRel.Tools;
using QuateRel.Tools.Builder;
using QuateRel.Tools.Remover;
using QuateRel.UI;
using UnityEngine;
using Xunit;

namespace QuateRel.Tests.Game
{
	[Collection("Engine")]
	public class TerraformingTests
	{
		[Fact]
		public void RaiseAndLowerChangeTheGroundAndChargeTheCompanyAndTheBulldozerRemovesAStatueAndWaterFillsAPit()
		{
			Engine.NewGame("mouse");
			WorldManager world = Manager<WorldManager>.Current;
			Vector3 target = GameCameraView.Current.Target;
			var at = new Xz(Mathf.FloorToInt(target.x), Mathf.FloorToInt(target.z));
			Assert.True(Manager<RegionManager>.Current.IsUnlocked(at));

			// A drag over a 3 x 3 square raises each column by one, then lowers it back; each costs its price.
			foreach (int direction in new[] { 1, -1 })
			{
				int[] heights = Square(at).Select(x => world.GetHeight(x)).ToArray();
				double price = Square(at).Sum(x => ToolHelper.GetFlattenPrice(world.GetSurface(x), world.GetHeight(x) + direction));
				double money = Company.Current.Money;
				UIManager.Current.SetTool(new FlattenTool(direction));
				Drag(Engine.Ground(at.X, at.Z), Engine.Ground(at.X + 2, at.Z + 2));
				Assert.Equal(heights.Select(x => x + direction), Square(at).Select(x => world.GetHeight(x)));
				Assert.True(price > 0);
				Assert.Equal(money - price, Company.Current.Money, 3);
			}

			// A statue on the square, then the bulldozer clicked on it: it is gone and the refund is the code's.
			var recipe = LazyManager<BuildingRecipeManager>.Current.GetAll().OfType<DecorationRecipe>().First();
			UIManager.Current.SetTool(LazyManager<BuilderToolManager>.Current.GetTool(recipe));
			Drag(Engine.Ground(at.X, at.Z), Engine.Ground(at.X, at.Z));
			Decoration statue = LazyManager<BuildingManager>.Current.GetAll().OfType<Decoration>().Single();
			double refund = RemoveHelper.GetRemovePrice(statue.Company, statue.BuildTime, statue.Price);
			double before = Company.Current.Money;
			UIManager.Current.SetTool(new ObjectRemoverTool());
			Vector3 middle = (Vector3)statue.Position + new Vector3(0.5f, 1f, 0.5f);
			Drag(middle, middle);
			Assert.Empty(LazyManager<BuildingManager>.Current.GetAll().OfType<Decoration>());
			Assert.Equal(before - refund, Company.Current.Money, 3);

			// The square lowered into a pit and water poured on its middle: the pit fills up to the middle's former ground, no higher.
			int[] ground = Square(at).Select(x => world.GetHeight(x)).ToArray();
			int rim = world.GetHeight(at - Xz.One);
			UIManager.Current.SetTool(new FlattenTool(-1));
			Drag(Engine.Ground(at.X, at.Z), Engine.Ground(at.X + 2, at.Z + 2));
			UIManager.Current.SetTool(new LiquidTool());
			Drag(Engine.Ground(at.X + 1, at.Z + 1), Engine.Ground(at.X + 1, at.Z + 1));
			Engine.RunFrames(() => Square(at).All(x => world.GetSurfaceVoxel(x, out _).IsLiquid), 100);
			Assert.All(Square(at), x => Assert.Equal(ground[4], world.GetHeight(x)));
			Assert.Equal(rim, world.GetHeight(at - Xz.One));
		}

		[Fact]
		public void TreesDraggedOverALargeSquareCostNoMoreThanTheCompanyHas()
		{
			Engine.NewGame("mouse");
			Vector3 target = GameCameraView.Current.Target;
			var at = new Xz(Mathf.FloorToInt(target.x), Mathf.FloorToInt(target.z));
			Plant[] before = LazyManager<BuildingManager>.Current.GetAll().OfType<Plant>().ToArray();

			// Money for one tree and a half; a drag over 13 x 13 cells plants one tree and pays for it.
			double price = Manager<WorldManager>.Current.GetBiome(at).Plants[0].Plant.Price;
			Company.Current.SetMoney(price * 1.5, false);
			UIManager.Current.SetTool(new PlantTool());
			Drag(Engine.Ground(at.X - 6, at.Z - 6), Engine.Ground(at.X + 6, at.Z + 6));
			Plant planted = Assert.Single(LazyManager<BuildingManager>.Current.GetAll().OfType<Plant>().Except(before));
			Assert.Equal(price * 1.5 - planted.Price, Company.Current.Money, 3);
		}

		private static Xz[] Square(Xz at)
		{
			return Enumerable.Range(0, 3).SelectMany(x => Enumerable.Range(0, 3).Select(z => at + new Xz(x, z))).ToArray();
		}

		/// <summary>The button pressed with the pointer on one spot and released on another.</summary>
		private static void Drag(Vector3 from, Vector3 to)
		{
			HeadlessHost.SetMousePosition(Camera.main.WorldToScreenPoint(from));
			HeadlessHost.RunFrame(1f / 60f);
			HeadlessHost.SetMouseButton(0, true);
			HeadlessHost.RunFrame(1f / 60f);
			HeadlessHost.SetMousePosition(Camera.main.WorldToScreenPoint(to));
			HeadlessHost.RunFrame(1f / 60f);
			HeadlessHost.SetMouseButton(0, false);
			HeadlessHost.RunFrame(1f / 60f);
		}
	}
}
