/*
 * In a new "ore" game, builds wooden poles with the wiring tool: a click on a ground tile, then
 * another, then the tool is cleared. It checks the outlined powered area, that a pole clicked too
 * far is placed within reach, and that two poles already built are wired when money runs out.
 * Outlines reads the outline meshes back as text.
 */
using System.Linq;
using QuateRel.Buildings;
using QuateRel.Electricity;
using QuateRel.UI;
using QuateRel.Tools;
using UnityEngine;
using Xunit;

namespace QuateRel.Tests.Game
{
	[Collection("Engine")]
	public class ElectricityTests
	{
		[Fact]
		public void ThePolesPoweredAreaIsOutlinedAndARemovedPoleTakesOnlyItsOwnTilesOff()
		{
			// Two wooden poles (powering 3 tiles around) 5 apart, built with the wiring tool.
			Engine.NewGame("ore");
			UIManager.Current.SetTool(new WiringTool());
			Engine.Click(Engine.Ground(45, 55), Engine.Ground(45, 55));
			Engine.Click(Engine.Ground(50, 55));
			UIManager.Current.SetTool(null);
			HeadlessHost.RunFrame(1f / 60f);
			// Each pole powers a 7 by 7 square, x 42..48 and 47..53 over z 52..58, so the joined
			// outline is 12 by 7 tiles, or 84 quads, with its bounds ending one past the last
			// tile.
			Assert.Contains("42..54 52..59, 84 tiles", Outlines());

			LazyManager<BuildingManager>.Current.GetAll().OfType<Pole>().Single(x => x.Position.X == 50).Remove();
			HeadlessHost.RunFrame(1f / 60f);
			// Only the pole at 45 is left, a 7 by 7 square of 49 tiles.
			Assert.Contains("42..49 52..59, 49 tiles", Outlines());
		}

		[Fact]
		public void APoleClickedBeyondTheWiresReachIsBuiltWithinIt()
		{
			// A wooden pole reaches 8 tiles; the second click is 15 away.
			Engine.NewGame("ore");
			UIManager.Current.SetTool(new WiringTool());
			Engine.Click(Engine.Ground(45, 55), Engine.Ground(45, 55));
			Engine.Click(Engine.Ground(60, 55));
			UIManager.Current.SetTool(null);
			Pole[] poles = LazyManager<BuildingManager>.Current.GetAll().OfType<Pole>().Where(x => x.Company == Company.Current).OrderBy(x => x.Position.X).ToArray();
			Assert.Equal(2, poles.Length);
			Assert.InRange(poles[1].Position.X - poles[0].Position.X, 1, 8);
		}

		[Fact]
		public void WithTooLittleMoneyForAPoleTwoBuiltPolesAreStillWired()
		{
			Engine.NewGame("ore");
			UIManager.Current.SetTool(new WiringTool());
			Engine.Click(Engine.Ground(45, 55), Engine.Ground(45, 55));
			UIManager.Current.SetTool(new WiringTool());
			Engine.Click(Engine.Ground(50, 55));
			// Money drops to zero after both poles stand, so the clicks that follow can only wire
			// them.
			Company.Current.AddMoney(-Company.Current.Money, BudgetItem.Other, true);
			UIManager.Current.SetTool(new WiringTool());
			Engine.Click(Engine.Ground(45, 55));
			Engine.Click(Engine.Ground(50, 55));
			UIManager.Current.SetTool(null);
			// A single entry in _wires shows the two poles were joined with no new pole built.
			Assert.Single(LazyManager<BuildingManager>.Current.GetAll().OfType<Pole>().Single(x => x.Company == Company.Current && x.Position.X == 45)._wires);
		}

		/// <summary>The outlines drawn, each by its extent and its tiles (a quad each).</summary>
		private static string[] Outlines()
		{
			// Each tile is a quad of four vertices, so the vertex count over 4 gives the tiles,
			// and the mesh bounds give the extent in x and z.
			return Object.FindObjectsByType<MeshFilter>(FindObjectsSortMode.None).Where(x => x.name == "BorderedVoxelSelection")
				.Select(x => x.sharedMesh.bounds.min.x + ".." + x.sharedMesh.bounds.max.x + " " + x.sharedMesh.bounds.min.z + ".." + x.sharedMesh.bounds.max.z + ", " + x.sharedMesh.vertices.Length / 4 + " tiles").ToArray();
		}
	}
}
