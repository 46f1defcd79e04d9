/*
 * Tests the generic Pathfinder through a six-node int graph. GetLength is the cost of entering a
 * node, GetDistance2 the estimate and Edges the links. PreFind starts a search, and Find runs it
 * with a step budget, returning false while unfinished. PostFind fills the path and reports
 * whether the goal was reached.
 */
using System.Collections.Generic;
using QuateRel.Pathfinding;
using Xunit;

namespace QuateRel.Tests.Pathfinding {
	public class PathfinderTests {
		// Nodes 0 start, 1 A, 2 B, 3 X, 4 goal, 5 unreachable; X leads back to the start.
		private class GraphPathfinder : Pathfinder<int> {
			private static readonly float[] Lengths = { 0, 5, 1, 1, 1, 1 };
			private static readonly float[] Estimates = { 0, 0, 4.5f, 0, 0, 0 };
			/// <summary>
			/// Node 5 appears in no edge list, so nothing reaches it.
			/// </summary>
			private static readonly int[][] Edges = { new[] { 1, 2 }, new[] { 3 }, new[] { 3 }, new[] { 0, 4 }, new int[0], new int[0] };

			public int Goal { get; set; }

			protected override bool CheckCurrentNode(PathfinderNode<int> current) => current.Value == Goal;
			protected override bool Equals(int value1, int value2) => value1 == value2;
			protected override float GetDistance2(int value) => Estimates[value];
			protected override int GetHashCode(int value) => value;
			protected override float GetLength(int value) => Lengths[value];

			protected override void OpenCurrentNode(PathfinderNode<int> current) {
				foreach (var next in Edges[current.Value]) {
					OpenNode(current, next);
				}
			}
		}

		[Fact]
		public void ACheaperWayFoundLaterReparentsTheNodeAndAMissingGoalGivesNoPath() {
			var pathfinder = new GraphPathfinder { Origin = 0, Goal = 4 };
			// The stray 9 shows PostFind clears the list before writing the path.
			var path = new List<int> { 9 };
			pathfinder.PreFind();
			// A (estimate 5) is expanded before B (5.5) and reaches X first, at cost 6; B then
			// reaches X at cost 2.
			Assert.False(pathfinder.Find(2));
			Assert.True(pathfinder.Find(100));
			Assert.True(pathfinder.PostFind(path));
			// The route through B costs 1+1+1 = 3, against 5+1+1 = 7 through A.
			Assert.Equal(new[] { 0, 2, 3, 4 }, path);
			Assert.Equal(5, pathfinder.NodesVisited);

			pathfinder.Goal = 5;
			pathfinder.PreFind();
			Assert.True(pathfinder.Find(100));
			// With no route, PostFind returns false and still clears the path, even though the
			// search finished.
			Assert.False(pathfinder.PostFind(path));
			Assert.Empty(path);
			// Every reachable node, 0 to 4, is visited before the search gives up.
			Assert.Equal(5, pathfinder.NodesVisited);
		}
	}
}
