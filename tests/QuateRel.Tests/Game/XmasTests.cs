/*
 * Hangs light wires between buildings, saves and reloads the game, and checks the wires and their
 * light colours come back. It then writes the wire manager's state alone, removes a building,
 * undoes every step and reads the state back, so a wire whose end building is gone is not made
 * again. Hang follows the tool's order: start, set the end and the colours, rebuild, complete.
 * Wires finds wires through their line renderers, and Ends names each wire by its two building
 * ids.
 */
using System.IO;
using System.Linq;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.SceneControl;
using QuateRel.Serialization;
using QuateRel.Xmas;
using UnityEngine;
using Xunit;

namespace QuateRel.Tests.Game
{
	[Collection("Engine")]
	public class XmasTests
	{
		[Fact]
		public void AWireIsSavedWithItsColoursAndAWireWhoseBuildingIsGoneIsDropped()
		{
			Engine.NewGame();
			var game = (GameController)SceneController.Current;

			// The wires show while the holiday setting is on. Two over three of the cities' buildings,
			// finished as the holiday tool finishes them.
			Manager<Settings>.Current.Xmas.Value = true;
			// Plants are skipped and the first three other buildings are used.
			Building[] buildings = LazyManager<BuildingManager>.Current.GetAll().Where(x => !(x is Plant)).Take(3).ToArray();
			var lights = new XmasWireColors(new[] { Color.red, Color.green }, 0.5f);
			Hang(buildings[0], buildings[1], lights);
			Hang(buildings[1], buildings[2], lights);
			// Wires are compared as "fromId-toId", so objects rebuilt by the reload match by id
			// alone.
			string first = Ends(buildings[0], buildings[1]), second = Ends(buildings[1], buildings[2]);
			int third = buildings[2].Id;

			LoadGameHelper.TryLoad(game.Save("Lights"));
			// Waits up to 2000 frames for a loaded game controller other than the one that saved.
			Engine.RunFrames(() => SceneController.Current is GameController && SceneController.Current != game && SceneController.Current.Loaded, 2000);
			var xmas = Manager<XmasManager>.Current;
			Assert.Equal(new[] { first, second }, Wires().Select(Ends));
			Assert.All(Wires(), x => Assert.Equal(lights.Colors, x.LightColors.Value.Colors));

			var stream = new MemoryStream();
			using (var writer = new StateBinaryWriter(stream, true))
			{
				xmas.Write(writer);
			}
			// Removing the third building takes the wire that ends on it down within a frame.
			LazyManager<BuildingManager>.Current.FindById(third).Remove();
			HeadlessHost.RunFrame(1f / 60f);
			Assert.Equal(new[] { first }, Wires().Select(Ends));

			// Read back where the third building is gone: its wire is not made.
			while (xmas.TryUndo(out _))
			{
			}
			// The stream still holds both wires from before the removal; it is rewound so Read
			// starts at the beginning.
			stream.Position = 0;
			xmas.Read(new StateBinaryReader(stream, false));
			Assert.Equal(new[] { first }, Wires().Select(Ends));
			// The wire that is kept still has the red and green lights.
			Assert.Equal(lights.Colors, Wires().Single().LightColors.Value.Colors);
		}

		private static void Hang(Building from, Building to, XmasWireColors lights)
		{
			var xmas = Manager<XmasManager>.Current;
			XmasWire wire = xmas.StartWire(new XmasWire.Connection { Building = from, Position = from.HintPosition });
			wire.End = new XmasWire.Connection { Building = to, Position = to.HintPosition };
			wire.WireColors = new XmasWireColors(Color.black);
			wire.LightColors = lights;
			wire.Rebuild();
			xmas.Complete(wire);
		}

		private static XmasWire[] Wires()
		{
			return Object.FindObjectsOfType<LineRenderer>().Select(x => Manager<XmasManager>.Current.FindWireByTransform(x.transform)).Where(x => x != null).ToArray();
		}

		private static string Ends(Building from, Building to)
		{
			return from.Id + "-" + to.Id;
		}

		private static string Ends(XmasWire wire)
		{
			return Ends(wire.Start.Building, wire.End.Building);
		}
	}
}
