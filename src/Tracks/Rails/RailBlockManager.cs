/*
 * Groups rail connections into signal blocks and draws each block as a colored ribbon along its
 * track. A block holds every connection reachable from a start connection without crossing a track
 * that carries signals. MarkDirty either tears down the block that owns a connection, which queues
 * all of that block's connections, or queues the connection itself. Invalidate runs each late
 * update, or on demand, and builds a new block for each queued connection that is still unassigned
 * on a built track. Building a block runs Fill (flood, signal refresh and color choice) and then
 * GenerateMesh. The temp fields are shared scratch space that both of those methods empty before
 * returning.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using QuateRel.Theming;

namespace QuateRel.Tracks.Rails
{
	public class RailBlockManager : LazyManager<RailBlockManager>
	{
		/// <summary>
		/// Pre-incremented in CreateGameObject, so the first block gets Id 1 and ids are not reused
		/// after a removal.
		/// </summary>
		private int _lastId;
		private readonly UniqueList<RailBlock> _blocks = new UniqueList<RailBlock>();
		/// <summary>
		/// Palette loaded once in OnInitialize. _colorIndex is the round-robin cursor that GetColor
		/// advances through it.
		/// </summary>
		private readonly List<Color> _colors = new List<Color>();
		private int _colorIndex;
		/// <summary>
		/// Connections waiting for a block. MarkDirty and Remove fill it, and Invalidate drains it.
		/// </summary>
		private readonly UniqueList<RailConnection> _dirtyConnections = new UniqueList<RailConnection>();
		/// <summary>
		/// One material per (color with alpha, half width) pair, built on first use by the factory
		/// set in OnInitialize and destroyed in OnDeinitialize.
		/// </summary>
		private readonly LazyDictionary<ValueTuple<UnityEngine.Color, float>, UnityEngine.Material> _materials = new LazyDictionary<ValueTuple<UnityEngine.Color, float>, UnityEngine.Material>();
		private readonly UniqueList<RailConnection> _tempBorderConnections = new UniqueList<RailConnection>();
		private readonly HashSet<Color> _tempColors = new HashSet<Color>();
		private readonly UniqueList<RailSignal> _tempDirtySignals = new UniqueList<RailSignal>();
		private readonly List<Vector3> _tempNormals = new List<Vector3>();
		private readonly List<int> _tempTriangles = new List<int>();
		private readonly List<Vector2> _tempUvs = new List<Vector2>();
		private readonly List<Vector3> _tempVertices = new List<Vector3>();
		private readonly HashSet<RailConnection> _tempVisitedConnections = new HashSet<RailConnection>();

		public void Invalidate()
		{
			if (this._dirtyConnections.Count <= 0)
			{
				return;
			}
			if (DebugSettings.RailBlockManager)
			{
				Debug.Log(string.Format("Invalidating {0} dirty connections", this._dirtyConnections.Count));
			}
			// Count is re-read on every pass because Create can reach MarkDirty and Remove, which
			// append the connections of a displaced block. Those are handled in this same pass,
			// and any already claimed by the new block are skipped by the null check.
			for (int i = 0; i < this._dirtyConnections.Count; i++)
			{
				RailConnection connection = this._dirtyConnections[i];
				// Unbuilt tracks stay without a block; RailConnection.IsBlockValid re-queues them
				// later on demand.
				if ((UnityEngine.Object)connection.Block == (UnityEngine.Object)null && connection.Track.IsBuilt)
				{
					this.Create(connection);
				}
			}
			this._dirtyConnections.Clear();
		}

		public void MarkDirty(RailConnection connection)
		{
			RailBlock block = connection.Block;
			if (block != null)
			{
				this.Remove(block);
				return;
			}
			this._dirtyConnections.Add(connection);
		}

		protected override void OnDeinitialize()
		{
			foreach (UnityEngine.Material value in this._materials.Values)
			{
				UnityEngine.Object.Destroy(value);
			}
		}

		protected override void OnInitialize()
		{
			for (int i = 1; i <= 6; i++)
			{
				// Reads the six theme colors SignalBlock1 through SignalBlock6 in order.
				this._colors.Add(LazyManager<ThemeManager>.Current.Theme.GetColor(string.Format("SignalBlock{0}", i)));
			}
			this._materials.ValueFactory = delegate(ValueTuple<UnityEngine.Color, float> x)
			{
				UnityEngine.Material material = new UnityEngine.Material(R.Materials.RailBlockMaterial);
				material.SetColor("_Color", x.Item1);
				material.SetFloat("_HalfWidth", x.Item2);
				return material;
			};
		}

		protected override void OnLateUpdate()
		{
			this.Invalidate();
			for (int i = 0; i < this._blocks.Count; i++)
			{
				RailBlock railBlock = this._blocks[i];
				// Open blocks draw at alpha 0.4 with half width 0.09, and closed ones opaque at
				// 0.15. Colors only come from the palette, so the cache holds at most two
				// materials per palette color.
				railBlock.MeshRenderer.sharedMaterial = this.GetMaterial(railBlock.Color.WithAlpha(railBlock.IsOpen ? 0.4f : 1f), railBlock.IsOpen ? 0.09f : 0.15f);
			}
		}

		private void Create(RailConnection origin)
		{
			RailBlock block = this.CreateGameObject();
			// Fill must run first because GenerateMesh reads both block.Connections and each
			// connection's Block.
			this.Fill(block, origin);
			block.MeshFilter.sharedMesh = this.GenerateMesh(block);
			// UniqueList.Add reports false for an entry already present; a freshly created block
			// hitting that is treated as an error.
			if (!this._blocks.Add(block))
			{
				throw new InvalidOperationException("Can't register block twice.");
			}
			if (DebugSettings.RailBlockManager)
			{
				Debug.Log("Block " + StringHelper.Colorify(block.Id.ToString(), block.Color) + " created");
			}
		}

		private RailBlock CreateGameObject()
		{
			GameObject gameObject = new GameObject("RailBlock");
			gameObject.layer = 16;
			MeshFilter meshFilter = gameObject.AddComponent<MeshFilter>();
			MeshRenderer meshRenderer = gameObject.AddComponent<MeshRenderer>();
			meshRenderer.lightProbeUsage = LightProbeUsage.Off;
			meshRenderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
			meshRenderer.shadowCastingMode = ShadowCastingMode.Off;
			meshRenderer.receiveShadows = false;
			meshRenderer.allowOcclusionWhenDynamic = false;
			RailBlock result = gameObject.AddComponent<RailBlock>();
			// Fill's flood builds up Value from here.
			result.Id = ++this._lastId;
			result.MeshFilter = meshFilter;
			result.MeshRenderer = meshRenderer;
			return result;
		}

		/// <summary>
		/// Floods outward from origin and assigns the block to every connection reached. It then
		/// refreshes the signals found along the way and picks a color that differs from blocks
		/// across the border connections.
		/// </summary>
		private void Fill(RailBlock block, RailConnection origin)
		{
			try
			{
				block.Connections.Clear();
				this.AddConnection(block, origin);
				// block.Connections grows while this loop runs, so the index loop acts as a
				// breadth-first queue. Duplicate adds to the UniqueList do not enqueue a
				// connection twice.
				for (int i = 0; i < block.Connections.Count; i++)
				{
					RailConnection connection = block.Connections[i];
					Rail track = connection.Track;
					// A connection still owned by another block removes that whole block through
					// MarkDirty. Its connections are re-queued, and this block then takes over the
					// current one.
					if (connection.Block != null)
					{
						this.MarkDirty(connection);
					}
					connection.Block = block;
					// Value is the sum of the path UnitCount of every connection in the block.
					block.Value += connection.Path.UnitCount;
					int outerConnectionCount = connection.OuterConnectionCount;
					int j;
					for (j = 0; j < outerConnectionCount; j++)
					{
						this.AddConnection(block, connection.GetOuterConnection(j));
					}
					int linkedRailCount = track.LinkedRailCount;
					int k;
					for (k = 0; k < linkedRailCount; k++)
					{
						Rail linkedRail = track.GetLinkedRail(k);
						int connectionCount = linkedRail.ConnectionCount;
						int l;
						for (l = 0; l < connectionCount; l++)
						{
							// Connections of linked rails are added directly rather than through
							// AddConnection. Their signals are not collected and they never become
							// border connections.
							block.Connections.Add(linkedRail.GetConnection(l));
						}
					}
				}
				// Signals are invalidated only after the flood, once every connection has its new
				// Block.
				for (int m = 0; m < this._tempDirtySignals.Count; m++)
				{
					this._tempDirtySignals[m].Invalidate();
				}
				for (int n = 0; n < this._tempBorderConnections.Count; n++)
				{
					RailConnection connection2 = this._tempBorderConnections[n];
					RailBlock block2 = connection2.Block;
					// Skips border connections that have no block yet or that fold back into this
					// block.
					if ((UnityEngine.Object)block2 != (UnityEngine.Object)null && (UnityEngine.Object)block2 != (UnityEngine.Object)block)
					{
						this._tempColors.Add(block2.Color);
					}
				}
				block.Color = this.GetColor(this._tempColors);
			}
			finally
			{
				this._tempDirtySignals.Clear();
				this._tempBorderConnections.Clear();
				this._tempColors.Clear();
			}
		}

		private Mesh GenerateMesh(RailBlock block)
		{
			try
			{
				// Lifts the ribbon 0.01 above the track curve.
				Vector3 b = new Vector3(0f, 0.01f, 0f);
				UniqueList<RailConnection> connections = block.Connections;
				for (int i = 0; i < connections.Count; i++)
				{
					RailConnection c = connections[i];
					// Each connection is drawn together with its InnerConnection, so both are
					// marked visited. Cap tracks get no ribbon.
					if (!this._tempVisitedConnections.Contains(c) && c.Track.Type != RailType.StraightCap && c.Track.Type != RailType.DiagonalCap)
					{
						this._tempVisitedConnections.Add(c);
						this._tempVisitedConnections.Add(c.InnerConnection);
						bool flag = (UnityEngine.Object)c.Block != (UnityEngine.Object)c.InnerConnection.Block;
						// If the two directions belong to different blocks (a signalled track),
						// each block draws a bit less than half the track. For example, Length 2
						// gives 0.5 - 0.25/2 = 0.375 of the curve. Otherwise the full curve is
						// drawn once.
						float num = flag ? (0.5f - 0.25f / c.Length) : 1f;
						// One segment per curve point interval, halved for partial coverage, with
						// at least one. For example, 9 points give 8 full segments or max(9/2 - 1,
						// 1) = 3 half segments.
						int num2 = Mathf.Max(c.Path.Curve.Points.Length / (flag ? 2 : 1) - 1, 1);
						float num3 = num / num2;
						int j = 0;
						while (j < num2)
						{
							float num4 = j * num3;
							Vector3 a = c.Evaluate(num4) + b;
							Vector3 a2 = c.EvaluateRight(num4);
							float num5 = (j + 1) * num3;
							Vector3 b2 = c.Evaluate(num5) + b;
							Vector3 vector = c.EvaluateRight(num5);
							// Each segment is a quad whose two start vertices and two end vertices
							// share one position. The sideways extent is carried only by the
							// normals (negated right vector on the u = 0 side) and the u
							// coordinate.
							int count = this._tempVertices.Count;
							this._tempVertices.Add(a);
							this._tempVertices.Add(b2);
							this._tempVertices.Add(b2);
							this._tempVertices.Add(a);
							this._tempNormals.Add(-a2);
							this._tempNormals.Add(-vector);
							this._tempNormals.Add(vector);
							this._tempNormals.Add(a2);
							this._tempUvs.Add(new Vector2(0f, 0f));
							this._tempUvs.Add(new Vector2(0f, 1f));
							this._tempUvs.Add(new Vector2(1f, 1f));
							this._tempUvs.Add(new Vector2(1f, 0f));
							// Two triangles (0,1,2) and (0,2,3) relative to this quad's first
							// vertex.
							this._tempTriangles.Add(count);
							this._tempTriangles.Add(count + 1);
							this._tempTriangles.Add(count + 2);
							this._tempTriangles.Add(count);
							this._tempTriangles.Add(count + 2);
							this._tempTriangles.Add(count + 3);
							j++;
						}
					}
				}
				Mesh mesh = new Mesh();
				mesh.name = "RailBlock";
				mesh.SetVertices(this._tempVertices);
				mesh.SetNormals(this._tempNormals);
				mesh.SetUVs(0, this._tempUvs);
				mesh.SetTriangles(this._tempTriangles, 0);
				return mesh;
			}
			finally
			{
				this._tempVisitedConnections.Clear();
				this._tempVertices.Clear();
				this._tempNormals.Clear();
				this._tempUvs.Clear();
				this._tempTriangles.Clear();
			}
		}

		/// <summary>
		/// Advances the cursor before reading, so each palette color is tried at most once per
		/// call. For example, with 6 colors, cursor 2 and neighbors using the colors at 3 and 4, it
		/// returns the color at 5 and leaves the cursor there.
		/// </summary>
		private Color GetColor(HashSet<Color> colors)
		{
			for (int i = 0; i < this._colors.Count; i++)
			{
				this._colorIndex = (this._colorIndex + 1) % this._colors.Count;
				Color color = this._colors[this._colorIndex];
				if (!colors.Contains(color))
				{
					return color;
				}
			}
			// Every palette color is used by a neighbor, so any palette color is taken.
			return this._colors.Random<Color>();
		}

		private Material GetMaterial(Color color, float halfWidth)
		{
			return this._materials[new ValueTuple<Color, float>(color, halfWidth)];
		}

		/// <summary>
		/// Unregisters the block and clears Block on each of its connections, queuing them all so
		/// Invalidate rebuilds the area.
		/// </summary>
		private void Remove(RailBlock block)
		{
			if (!this._blocks.QuickRemove(block))
			{
				throw new InvalidOperationException("Can't unregister block twice.");
			}
			UniqueList<RailConnection> connections = block.Connections;
			for (int i = 0; i < connections.Count; i++)
			{
				RailConnection connection = connections[i];
				connection.Block = null;
				this._dirtyConnections.Add(connection);
			}
			// The mesh was created in code and is not destroyed with the game object, so it is
			// destroyed explicitly.
			UnityEngine.Object.Destroy(block.MeshFilter.sharedMesh);
			UnityEngine.Object.Destroy(block.gameObject);
			if (DebugSettings.RailBlockManager)
			{
				Debug.Log("Block " + StringHelper.Colorify(block.Id.ToString(), block.Color) + " removed");
			}
		}

		/// <summary>
		/// On a track with signals only this connection joins the block, and its InnerConnection is
		/// recorded as a border for color choice. Any signal on either end is collected for
		/// refresh. On other tracks both directions join.
		/// </summary>
		private void AddConnection(RailBlock block, RailConnection connection)
		{
			block.Connections.Add(connection);
			if (connection.Track.SignalCount > 0)
			{
				RailSignal signal = connection.Signal;
				if (signal != null)
				{
					this._tempDirtySignals.Add(signal);
				}
				RailSignal innerSignal = connection.InnerConnection.Signal;
				if (innerSignal != null)
				{
					this._tempDirtySignals.Add(innerSignal);
				}
				this._tempBorderConnections.Add(connection.InnerConnection);
				return;
			}
			block.Connections.Add(connection.InnerConnection);
		}
	}
}
