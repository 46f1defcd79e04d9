/*
 * Builds quick land and water meshes for a rectangle of voxel columns. Fill first caches surface
 * heights for a 14×14 window that reaches 2 cells before min. For each column it emits the top
 * face and the side faces against the +X and +Z neighbours. MeshFace writes one quad per face,
 * with per-corner shading from the eight surrounding column heights, a per-position darkening, and
 * cover and voxel colours packed into UV2 to UV4. OnGameSettingsInitialized must run before Fill,
 * because only it assigns _random.
 */
using UnityEngine;

namespace QuateRel.Meshers
{
	public class QuickMesher
	{
		public const int HeightsMargin = 2;

		/// <summary>
		/// The cache spans min−2 to min+11 on each axis. Since MeshSide and MeshFace read up to one
		/// column past max, max may be at most 10 beyond min.
		/// </summary>
		public const int HeightsSize = 14;

		private Xz _heightsMax;

		private Xz _heightsMin;

		/// <summary>
		/// Each of these eight-entry masks indexes the 3×3 _voxelHeights grid, where index =
		/// (dx+1)*3 + (dz+1) and 4 is the column itself. It lists the ring of neighbours around one
		/// face, with entries 0, 2, 4 and 6 at the quad's corners.
		/// </summary>
		private readonly int[] _backMask1 = new int[8]
		{
			0,
			0,
			3,
			6,
			6,
			6,
			3,
			0
		};

		private readonly int[] _forwardMask1 = new int[8]
		{
			8,
			8,
			5,
			2,
			2,
			2,
			5,
			8
		};

		private readonly int[] _heights = new int[HeightsSize * HeightsSize];

		private readonly int[] _leftMask1 = new int[8]
		{
			2,
			2,
			1,
			0,
			0,
			0,
			1,
			2
		};

		private MeshData _landMeshData;

		private Xz _max;

		private Xz _min;

		private readonly int[] _rightMask1 = new int[8]
		{
			6,
			6,
			7,
			8,
			8,
			8,
			7,
			6
		};

		/// <summary>
		/// Added to y before comparing, so side faces test neighbour columns at the voxel's own
		/// level or one or two levels below.
		/// </summary>
		private readonly int[] _sideMask2 = new int[8]
		{
			-1,
			0,
			0,
			0,
			-1,
			-2,
			-2,
			-2
		};

		private readonly int[] _upMask1 = new int[8]
		{
			3,
			0,
			1,
			2,
			5,
			8,
			7,
			6
		};

		/// <summary>
		/// All zeros: the up face compares every neighbour column directly against y.
		/// </summary>
		private readonly int[] _upMask2 = new int[8];

		private readonly int[] _voxelHeights = new int[9];

		private QuickRandom _random;

		private MeshData _waterMeshData;

		/// <summary>
		/// Subtracts the same amount from R, G and B, clamped at 0, and leaves alpha unchanged.
		/// </summary>
		public Color AffectColor(Color color, float chessDarkenPower)
		{
			for (var i = 0; i < 3; i++)
				color[i] = Mathf.Max(0f, color[i] - chessDarkenPower);

			return color;
		}

		/// <summary>
		/// Clearing the references afterwards means the mesher holds the mesh data only during this
		/// call.
		/// </summary>
		public void Fill(Xz min, Xz max, MeshData land, MeshData water)
		{
			_min = min;
			_max = max;
			_landMeshData = land;
			_waterMeshData = water;
			Fill();
			_landMeshData = null;
			_waterMeshData = null;
		}

		public float GetChessDarken(Xyz xyz)
		{
			// Reseeding from the position each time ties the darkening to the voxel, not to call
			// order; the result is scaled by 0.1.
			_random.SetSeed(xyz);
			return _random.UnitFloat() * 0.1f;
		}

		public void OnGameSettingsInitialized()
		{
			_random = new QuickRandom(WorldSettings.Current.Seed, 8L);
		}

		private void Fill()
		{
			_landMeshData.Clear();
			_waterMeshData.Clear();
			// With HeightsMargin 2 and HeightsSize 14, min (10, 20) caches x 8..21 and z 18..31.
			_heightsMin = _min - new Xz(HeightsMargin);
			_heightsMax = _heightsMin + new Xz(HeightsSize) - Xz.One;
			for (var i = _heightsMin.X; i <= _heightsMax.X; i++)
			{
				for (var j = _heightsMin.Z; j <= _heightsMax.Z; j++)
					_heights[GetHeightIndex(i, j)] = Manager<WorldManager>.Current.GetHeight(new Xz(i, j), preview: true);
			}

			for (var k = _min.X; k <= _max.X; k++)
			{
				for (var l = _min.Z; l <= _max.Z; l++)
				{
					var height = GetHeight(k, l);
					// A height below -32 skips just this column.
					if (height < -32)
						continue;

					var voxel = Manager<WorldManager>.Current.GetVoxel(new Xyz(k, height, l), preview: true);
					// Only the top face and the +X and +Z sides are handled per column; MeshSide
					// decides which column owns each side face.
					MeshFace(ref voxel, k, height, l, VoxelFace.Up, GetVoxelHeight(ref voxel, topmost: true));
					MeshSide(ref voxel, k, height, l, 1, 0, VoxelFace.Left, VoxelFace.Right);
					MeshSide(ref voxel, k, height, l, 0, 1, VoxelFace.Back, VoxelFace.Forward);
				}
			}
		}

		private int GetHeight(int x, int z)
		{
			return _heights[GetHeightIndex(x, z)];
		}

		private int GetHeightIndex(int x, int z)
		{
			// Row-major with 14 entries per z row: (heightsMin.X+3, heightsMin.Z+1) maps to 3 + 14
			// = 17.
			return x - _heightsMin.X + (z - _heightsMin.Z) * HeightsSize;
		}

		private float GetVoxelHeight(ref Voxel voxel, bool topmost)
		{
			// Only a liquid voxel at the top of its column is half height; everything else is a
			// full 1.
			if (!(voxel.IsLiquid & topmost))
				return 1f;

			return 0.5f;
		}

		private void MeshFace(ref Voxel voxel, int x, int y, int z, VoxelFace face, float height)
		{
			// No quad is emitted when the voxel's Transparency flags include this face.
			if ((voxel.Transparency & face) == face)
				return;

			Vector3 origin;
			Vector3 edgeU;
			Vector3 edgeV;
			Vector3 normal;
			int[] neighborMask;
			int[] heightOffsets;
			switch (face)
			{
				case VoxelFace.Up:
					origin = new Vector3(0f, height, 0f);
					edgeU = new Vector3(0f, 0f, 1f);
					edgeV = new Vector3(1f, 0f, 0f);
					normal = Vector3.up;
					neighborMask = _upMask1;
					heightOffsets = _upMask2;
					break;
				case VoxelFace.Forward:
					origin = new Vector3(1f, height, 1f);
					edgeU = new Vector3(-1f, 0f, 0f);
					// Side quads run from the top down by height, so a half-height liquid top
					// gives a half-height side.
					edgeV = new Vector3(0f, 0f - height, 0f);
					normal = Vector3.forward;
					neighborMask = _forwardMask1;
					heightOffsets = _sideMask2;
					break;
				case VoxelFace.Right:
					origin = new Vector3(1f, height, 0f);
					edgeU = new Vector3(0f, 0f, 1f);
					edgeV = new Vector3(0f, 0f - height, 0f);
					normal = Vector3.right;
					neighborMask = _rightMask1;
					heightOffsets = _sideMask2;
					break;
				case VoxelFace.Back:
					origin = new Vector3(0f, height, 0f);
					edgeU = new Vector3(1f, 0f, 0f);
					edgeV = new Vector3(0f, 0f - height, 0f);
					normal = Vector3.back;
					neighborMask = _backMask1;
					heightOffsets = _sideMask2;
					break;
				case VoxelFace.Left:
					origin = new Vector3(0f, height, 1f);
					edgeU = new Vector3(0f, 0f, -1f);
					edgeV = new Vector3(0f, 0f - height, 0f);
					normal = Vector3.left;
					neighborMask = _leftMask1;
					heightOffsets = _sideMask2;
					break;
				default:
					return;
			}

			_voxelHeights[0] = GetHeight(x - 1, z - 1);
			_voxelHeights[1] = GetHeight(x - 1, z);
			_voxelHeights[2] = GetHeight(x - 1, z + 1);
			_voxelHeights[3] = GetHeight(x, z - 1);
			_voxelHeights[4] = GetHeight(x, z);
			_voxelHeights[5] = GetHeight(x, z + 1);
			_voxelHeights[6] = GetHeight(x + 1, z - 1);
			_voxelHeights[7] = GetHeight(x + 1, z);
			_voxelHeights[8] = GetHeight(x + 1, z + 1);
			// A ring sample is 0 when that neighbour column rises above y plus its offset, and 1
			// otherwise.
			var lit0 = _voxelHeights[neighborMask[0]] > y + heightOffsets[0] ? 0 : 1;
			var lit1 = _voxelHeights[neighborMask[1]] > y + heightOffsets[1] ? 0 : 1;
			var lit2 = _voxelHeights[neighborMask[2]] > y + heightOffsets[2] ? 0 : 1;
			var lit3 = _voxelHeights[neighborMask[3]] > y + heightOffsets[3] ? 0 : 1;
			var lit4 = _voxelHeights[neighborMask[4]] > y + heightOffsets[4] ? 0 : 1;
			var lit5 = _voxelHeights[neighborMask[5]] > y + heightOffsets[5] ? 0 : 1;
			var lit6 = _voxelHeights[neighborMask[6]] > y + heightOffsets[6] ? 0 : 1;
			var lit7 = _voxelHeights[neighborMask[7]] > y + heightOffsets[7] ? 0 : 1;
			// Each corner averages three consecutive ring samples, so one raised edge neighbour
			// drops its two adjacent corners to 2/3.
			var corner0 = (lit0 + lit1 + lit2) / 3f;
			var corner1 = (lit2 + lit3 + lit4) / 3f;
			var corner2 = (lit4 + lit5 + lit6) / 3f;
			var corner3 = (lit6 + lit7 + lit0) / 3f;
			// The quad is split along 0–2 normally. It switches to the 1–3 diagonal when the 0/2
			// pair holds the darkest corner.
			var flipTriangles = Mathf.Min(corner0, corner2) < Mathf.Min(corner1, corner3);
			var meshData = voxel.IsLiquid ? _waterMeshData : _landMeshData;
			var vertexIndex = meshData.Vertices.Count;
			var xyz = new Xyz(x, y, z);
			var isTop = _voxelHeights[4] == y;
			Color color = voxel.Color;
			// Cover colour is fetched only when y is the column's surface height. Otherwise it is
			// clear, and the lerp with alpha 0 leaves it equal to the voxel colour.
			var coverColor = isTop ? (Color)LazyManager<CoverManager>.Current.GetRenderColor(xyz) : Color.clear;
			var coverAlpha = coverColor.a;
			coverColor = Color.Lerp(color, coverColor, coverAlpha);
			var chessDarken = GetChessDarken(xyz);

			color = AffectColor(color, chessDarken);
			coverColor = AffectColor(coverColor, chessDarken);
			origin += new Vector3(x, y, z);
			meshData.Vertices.Add(origin);
			meshData.Vertices.Add(origin + edgeU);
			meshData.Vertices.Add(origin + edgeU + edgeV);
			meshData.Vertices.Add(origin + edgeV);
			meshData.Normals.Add(normal);
			meshData.Normals.Add(normal);
			meshData.Normals.Add(normal);
			meshData.Normals.Add(normal);
			var isUpFace = face == VoxelFace.Up;
			if (voxel.IsLiquid)
			{
				// Liquid quads store surface and up flags in UV instead of shading; the last two
				// vertices get the surface flag only on an up face.
				var surfaceFlag = y == GetHeight(x, z) ? 1 : 0;
				var upSurfaceFlag = (isUpFace && surfaceFlag != 0) ? 1 : 0;
				var upFlag = isUpFace ? 1 : 0;
				meshData.UV.Add(new Vector2(surfaceFlag, upFlag));
				meshData.UV.Add(new Vector2(surfaceFlag, upFlag));
				meshData.UV.Add(new Vector2(upSurfaceFlag, upFlag));
				meshData.UV.Add(new Vector2(upSurfaceFlag, upFlag));
			}
			else
			{
				var fullFlag = 1;
				var upFlag = isUpFace ? 1 : 0;
				meshData.UV.Add(new Vector2(corner0, fullFlag));
				meshData.UV.Add(new Vector2(corner1, fullFlag));
				meshData.UV.Add(new Vector2(corner2, upFlag));
				meshData.UV.Add(new Vector2(corner3, upFlag));
			}

			// The three channels of both the cover colour and the voxel colour are spread over
			// UV2, UV3 and UV4, two per channel pair, and repeated on all four vertices.
			meshData.UV2.Add(new Vector2(coverColor.r, coverColor.g));
			meshData.UV2.Add(new Vector2(coverColor.r, coverColor.g));
			meshData.UV2.Add(new Vector2(coverColor.r, coverColor.g));
			meshData.UV2.Add(new Vector2(coverColor.r, coverColor.g));
			meshData.UV3.Add(new Vector2(coverColor.b, color.r));
			meshData.UV3.Add(new Vector2(coverColor.b, color.r));
			meshData.UV3.Add(new Vector2(coverColor.b, color.r));
			meshData.UV3.Add(new Vector2(coverColor.b, color.r));
			meshData.UV4.Add(new Vector2(color.g, color.b));
			meshData.UV4.Add(new Vector2(color.g, color.b));
			meshData.UV4.Add(new Vector2(color.g, color.b));
			meshData.UV4.Add(new Vector2(color.g, color.b));
			if (!flipTriangles)
			{
				meshData.Triangles.Add(vertexIndex);
				meshData.Triangles.Add(vertexIndex + 1);
				meshData.Triangles.Add(vertexIndex + 2);
				meshData.Triangles.Add(vertexIndex);
				meshData.Triangles.Add(vertexIndex + 2);
				meshData.Triangles.Add(vertexIndex + 3);
			}
			else
			{
				meshData.Triangles.Add(vertexIndex);
				meshData.Triangles.Add(vertexIndex + 1);
				meshData.Triangles.Add(vertexIndex + 3);
				meshData.Triangles.Add(vertexIndex + 1);
				meshData.Triangles.Add(vertexIndex + 2);
				meshData.Triangles.Add(vertexIndex + 3);
			}
		}

		private void MeshSide(ref Voxel voxel1, int x, int y1, int z, int dx, int dz, VoxelFace face1, VoxelFace face2)
		{
			// A neighbour column below −32 gets no shared side faces from this column.
			var neighborHeight = GetHeight(x + dx, z + dz);
			if (neighborHeight < -32)
				return;

			var xyz = new Xyz(x + dx, neighborHeight, z + dz);
			var voxel = Manager<WorldManager>.Current.GetVoxel(xyz, preview: true);
			// A liquid top counts half a unit lower: liquid at y1 = 3 gives ownTop 2.5.
			var ownTop = y1 - (1f - GetVoxelHeight(ref voxel1, topmost: true));
			var neighborTop = neighborHeight - (1f - GetVoxelHeight(ref voxel, topmost: true));
			// The taller column gets the faces. With a solid own top at 3 and a neighbour at 5,
			// neighbour faces are emitted at 4 and 5. With a liquid own top at 2.5, the loop
			// starts at 3, so the exposed half of level 3 is also covered.
			if (ownTop < neighborTop)
			{
				for (var i = Mathf.FloorToInt(ownTop) + 1; i <= neighborHeight; i++)
				{
					var xyz2 = new Xyz(x + dx, i, z + dz);
					var voxel2 = Manager<WorldManager>.Current.GetVoxel(xyz2, preview: true);
					MeshFace(ref voxel2, x + dx, i, z + dz, face1, GetVoxelHeight(ref voxel2, i == neighborHeight));
				}
			}
			else if (ownTop > neighborTop)
			{
				// Going down from y1 to just above the floored neighbour top, this column's face2
				// faces are emitted. When both tops are equal, neither branch runs.
				for (var i = y1; i > Mathf.FloorToInt(neighborTop); i--)
				{
					var xyz2 = new Xyz(x, i, z);
					var voxel2 = Manager<WorldManager>.Current.GetVoxel(xyz2, preview: true);
					MeshFace(ref voxel2, x, i, z, face2, GetVoxelHeight(ref voxel2, i == y1));
				}
			}
		}
	}
}
