using System.Linq;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Tools.Builder;
using QuateRel.Tools.TrackBuilder;
using QuateRel.Tracks;
using QuateRel.Tracks.Roads;
using QuateRel.UI;
using Xunit;

namespace QuateRel.Tests.Game
{
	[Collection("Engine")]
	public class DepotGhostTests
	{
		[Fact]
		public void AGarageAcrossARoadsOpenEndIsBuiltAndTheRoadRunsOnThroughIt()
		{
			Engine.NewGame("tutorial");
			Xyz deposit = Manager<RegionManager>.Current.HomeRegion.Deposits[0].Position;
			// East of the deposit: a city road runs north from z + 22 just west of it.
			int x = deposit.X + 4, z = deposit.Z;
			UIManager.Current.SetTool(new RoadBuilderTool(Manager<AssetLibrary>.Current.GetAll<Road>().First()));
			Engine.Click(Engine.Ground(x, z + 8), Engine.Ground(x, z + 14));
			Engine.Click(Engine.Ground(x, z + 20), Engine.Ground(x, z + 14));
			UIManager.Current.SetTool(null);

			// The garage's three road pieces cross the road's end: the rebuilder merges them into a
			// junction open on the road's side only, then splits it into three straights that share
			// one rebuild index, and the garage's builder keeps the first of them.
			BuilderTool tool = LazyManager<BuilderToolManager>.Current.GetTool(LazyManager<BuildingRecipeManager>.Current.GetAll().OfType<RoadDepotRecipe>().First());
			UIManager.Current.SetTool(tool);
			tool.Rotation = BuildingRotation.Rotate90;
			Engine.Click(Engine.Ground(x, z + 21));

			RoadDepot depot = LazyManager<BuildingManager>.Current.GetAll().OfType<RoadDepot>().Single();
			Assert.NotNull(depot.SpawnConnection);
			Assert.Contains(LazyManager<BuildingManager>.Current.GetAll().OfType<Road>(), r => r.Position.X == x - 1 && r.Position.Z == z + 22 && r.Type == RoadType.Cap);
		}
	}
}
